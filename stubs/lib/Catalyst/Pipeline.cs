// Stands in for the pipeline and tokenizer parts of the Catalyst NLP library (no registry serves it):
// a pipeline runs its processes over a document; the rule tokenizer splits text by character classes.
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst
{
    /// <summary>
    /// Processes run in order over a document.
    /// </summary>
    public class Pipeline
    {
        private readonly List<ITokenizer> _processes = [];

        public void Add(ITokenizer process) => _processes.Add(process);

        /// <summary>
        /// A pipeline with the trained tagger and chunker of <paramref name="language"/>; this stand-in has
        /// no trained models nor the runtime that evaluates them, so it always throws.
        /// </summary>
        public static Pipeline For(Language language, bool useTagger, bool useChunker)
        {
            throw new NotSupportedException($"No trained Catalyst models for {language} in this stand-in");
        }

        /// <summary>
        /// A pipeline that only tokenizes: jieba words for Chinese, the rule tokenizer for other languages.
        /// </summary>
        public static Pipeline TokenizerFor(Language language)
        {
            var pipeline = new Pipeline();
            pipeline.Add(language == Language.Chinese ? new ChineseTokenizer() : new FastTokenizer(language));
            return pipeline;
        }
    }
}

namespace IxvoNo.Catalyst.Interfaces
{
    /// <summary>
    /// A process that adds tokens to the spans of a document.
    /// </summary>
    public interface ITokenizer : IModel
    {
        void Process(IDocument document, CancellationToken cancellationToken = default);

        void Parse(IDocument document, CancellationToken cancellationToken = default);

        void Parse(Span span, CancellationToken cancellationToken = default);
    }
}

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// A rule tokenizer: each run of letters and digits is a token, and so is each other character that
    /// is not white space.
    /// </summary>
    public class FastTokenizer : ITokenizer
    {
        public FastTokenizer(Language language)
        {
            Language = language;
        }

        public Language Language { get; }
        public string Type => GetType().FullName;
        public string Tag => "";
        public int Version => 0;

        public void Process(IDocument document, CancellationToken cancellationToken = default) => Parse(document, cancellationToken);

        /// <summary>
        /// A document with no spans is taken as one span.
        /// </summary>
        public void Parse(IDocument document, CancellationToken cancellationToken = default)
        {
            if (!document.Spans.Any())
            {
                document.AddSpan(0, document.Length - 1);
            }
            foreach (var span in document.Spans)
            {
                Parse(span, cancellationToken);
            }
        }

        public virtual void Parse(Span span, CancellationToken cancellationToken = default)
        {
            var text = span.Value;
            for (var i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    continue;
                }
                var begin = i;
                while (char.IsLetterOrDigit(text[i]) && i + 1 < text.Length && char.IsLetterOrDigit(text[i + 1]))
                {
                    i++;
                }
                span.AddToken(begin, i);
            }
        }
    }
}
