// Stands in for the document model of the Catalyst NLP library (no registry serves it), shaped as the
// generated MessagePack formatters in src/MessagePack read and write it, with the spans and tokens that
// tokenizers add.
using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Interfaces
{
    /// <summary>
    /// A text with its tokens; stored through the union formatter with the tag below.
    /// </summary>
    [Union(0, typeof(Document))]
    public interface IDocument
    {
        /// <summary>
        /// The number of characters of the text.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// The spans (sentences) of the text, in order.
        /// </summary>
        IEnumerable<Span> Spans { get; }

        /// <summary>
        /// Adds a span from character <paramref name="begin"/> to <paramref name="end"/> (inclusive).
        /// </summary>
        Span AddSpan(int begin, int end);
    }
}

namespace IxvoNo.Catalyst.Base
{
    /// <summary>
    /// A text in a language with its tokens (one list a span), span bounds, labels, entities and metadata.
    /// </summary>
    public class Document : Interfaces.IDocument
    {
        public Document(Language language, string value, List<List<TokenData>> tokensData, List<int[]> spanBounds,
            Dictionary<string, string> metadata, UID128 uid, List<string> labels,
            Dictionary<long, List<EntityType>> entityData, Dictionary<long, Dictionary<string, string>> tokenMetadata)
        {
            Language = language;
            Value = value;
            TokensData = tokensData;
            SpanBounds = spanBounds;
            Metadata = metadata;
            UID = uid;
            Labels = labels;
            EntityData = entityData;
            TokenMetadata = tokenMetadata;
        }

        public Language Language { get; }
        public string Value { get; }
        /// <summary>
        /// The tokens of each span, in span order.
        /// </summary>
        public List<List<TokenData>> TokensData { get; }
        /// <summary>
        /// The first and last character index of each span.
        /// </summary>
        public List<int[]> SpanBounds { get; }
        public Dictionary<string, string> Metadata { get; }
        public UID128 UID { get; }
        public List<string> Labels { get; }
        /// <summary>
        /// Entities keyed by the token they are on.
        /// </summary>
        public Dictionary<long, List<EntityType>> EntityData { get; }
        public Dictionary<long, Dictionary<string, string>> TokenMetadata { get; }

        public int Length => Value.Length;

        public IEnumerable<Span> Spans => Enumerable.Range(0, SpanBounds.Count).Select(i => new Span(this, i));

        public Span AddSpan(int begin, int end)
        {
            SpanBounds.Add([begin, end]);
            TokensData.Add([]);
            return new Span(this, SpanBounds.Count - 1);
        }
    }

    /// <summary>
    /// A span (sentence) of a document: a view on its bounds and tokens there.
    /// </summary>
    public class Span
    {
        private readonly Document _document;
        private readonly int _index;

        internal Span(Document document, int index)
        {
            _document = document;
            _index = index;
        }

        /// <summary>
        /// The first and last character index of the span in the document.
        /// </summary>
        private int Begin => _document.SpanBounds[_index][0];
        private int End => _document.SpanBounds[_index][1];

        public string Value => _document.Value.Substring(Begin, End - Begin + 1);

        public int TokensCount => _document.TokensData[_index].Count;

        /// <summary>
        /// Adds a token from character <paramref name="begin"/> to <paramref name="end"/> (inclusive) of
        /// <see cref="Value"/>; the document keeps its bounds in the document's text.
        /// </summary>
        public void AddToken(int begin, int end)
        {
            _document.TokensData[_index].Add(new TokenData([Begin + begin, Begin + end], PartOfSpeech.NONE, 0, 0, -1, 0, null, null));
        }
    }

    /// <summary>
    /// The stored data of one token.
    /// </summary>
    public readonly struct TokenData
    {
        public TokenData(int[] bounds, PartOfSpeech tag, int hash, int ignoreCaseHash, int head, float frequency, string dependencyType, string replacement)
        {
            Bounds = bounds;
            Tag = tag;
            Hash = hash;
            IgnoreCaseHash = ignoreCaseHash;
            Head = head;
            Frequency = frequency;
            DependencyType = dependencyType;
            Replacement = replacement;
        }

        /// <summary>
        /// The first and last character index of the token.
        /// </summary>
        public int[] Bounds { get; }
        public PartOfSpeech Tag { get; }
        public int Hash { get; }
        public int IgnoreCaseHash { get; }
        public int Head { get; }
        public float Frequency { get; }
        public string DependencyType { get; }
        public string Replacement { get; }
    }

    /// <summary>
    /// An entity a token belongs to.
    /// </summary>
    public readonly struct EntityType
    {
        public EntityType(string type, EntityTag tag, Dictionary<string, string> metadata, UID128 targetUID)
        {
            Type = type;
            Tag = tag;
            Metadata = metadata;
            TargetUID = targetUID;
        }

        public string Type { get; }
        public EntityTag Tag { get; }
        public Dictionary<string, string> Metadata { get; }
        public UID128 TargetUID { get; }
    }

    /// <summary>
    /// Where a token stands in its entity; stored by number.
    /// </summary>
    public enum EntityTag
    {
    }

    /// <summary>
    /// A token kept on its own, outside a document.
    /// </summary>
    public class SingleToken
    {
        public string Value { get; set; }
        public int Hash { get; set; }
        public int IgnoreCaseHash { get; set; }
        public Dictionary<string, string> Metadata { get; set; }
        public IReadOnlyList<EntityType> EntityTypes { get; set; }
        public int Length => Value.Length;
        public PartOfSpeech POS { get; set; }
        public Language Language { get; set; }
        public string Lemma { get; set; }
    }

    /// <summary>
    /// The stored processes of a pipeline.
    /// </summary>
    public class PipelineData : StorableObjectData<PipelineData>
    {
        public List<StoredObjectInfo> Processes { get; set; }
    }

    /// <summary>
    /// The replacement tokens a tokenizer gives a special text.
    /// </summary>
    public readonly struct TokenizationException
    {
        public TokenizationException(string[] replacements)
        {
            Replacements = replacements;
        }

        public string[] Replacements { get; }
    }
}
