namespace IxvoNo.Catalyst.Models.Adapters;

using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Internal.File;
using IxvoNo.OpenNlp.Tokenize;

/// <summary>
/// Builds the Light pipeline of a language from its OpenNLP models.
/// </summary>
public class OpenNlpPipelineFactory
{
    private readonly IFileStore _fileStore;
    private readonly OpenNlpModelRegistry _registry;

    public OpenNlpPipelineFactory(IFileStore fileStore, OpenNlpModelRegistry registry)
    {
        _fileStore = fileStore;
        _registry = registry;
    }

    /// <summary>
    /// A pipeline tokenizing with the OpenNLP tokenizer of <paramref name="language"/>, whose models the
    /// registry must have.
    /// </summary>
    public Pipeline ForLanguage(Language language)
    {
        var pipeline = new Pipeline();
        pipeline.Add(new OpenNlpTokenizer(language, new TokenizerME(_fileStore, _registry.GetModelPath(language))));
        return pipeline;
    }

    /// <summary>
    /// Adds the tokens of an OpenNLP tokenizer to a document's spans (a document with no spans taken as
    /// one span, as the rule tokenizer does).
    /// </summary>
    private sealed class OpenNlpTokenizer : FastTokenizer
    {
        private readonly TokenizerME _tokenizer;

        public OpenNlpTokenizer(Language language, TokenizerME tokenizer)
            : base(language)
        {
            _tokenizer = tokenizer;
        }

        public override void Parse(Span sentence, CancellationToken cancellationToken = default)
        {
            foreach (var (start, end) in _tokenizer.TokenizePos(sentence.Value))
            {
                sentence.AddToken(start, end - 1);
            }
        }
    }
}
