// Stands in for the model data classes of the Catalyst NLP library that src lacks (no registry serves
// the library), shaped as the generated MessagePack formatters in src/MessagePack read and write them.
using System.Collections.Concurrent;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// A named look-up table: entries keyed by hash, each pointing into a cached text.
    /// </summary>
    public class Lookups
    {
        public Lookups(string name, Language language, string cache, Dictionary<ulong, Entry> entries)
        {
            Name = name;
            Language = language;
            Cache = cache;
            Entries = entries;
        }

        public string Name { get; }
        public Language Language { get; }
        public string Cache { get; }
        public Dictionary<ulong, Entry> Entries { get; }

        /// <summary>
        /// A slice of the cache: its start and length.
        /// </summary>
        public readonly struct Entry
        {
            public Entry(byte length, uint begin)
            {
                Length = length;
                Begin = begin;
            }

            public byte Length { get; }
            public uint Begin { get; }
        }
    }

    /// <summary>
    /// Patterns per entity type that add or remove entities, exactly or approximately.
    /// </summary>
    public class NeuralyzerModel : StorableObjectData<NeuralyzerModel>
    {
        public List<string> UncaptureTags { get; set; }
        public Dictionary<string, EntityRecognition.MatchingPattern> RemovePatternPerEntityType { get; set; }
        public Dictionary<string, EntityRecognition.MatchingPattern> AddPatternPerEntityType { get; set; }
        public Dictionary<string, EntityRecognition.MatchingPattern> ApproximateRemovePatternPerEntityType { get; set; }
        public Dictionary<string, EntityRecognition.MatchingPattern> ApproximateAddPatternPerEntityType { get; set; }
    }

    /// <summary>
    /// One stage of the dependency parser.
    /// </summary>
    public class PerceptronModel
    {
    }
}

namespace IxvoNo.Catalyst.Models.Embeddings.FastText
{
    /// <summary>
    /// A vocabulary entry of a FastText model.
    /// </summary>
    public readonly struct Entry
    {
        public Entry(string word, long count, EntryType type, PartOfSpeech pos, Language language)
        {
            Word = word;
            Count = count;
            Type = type;
            POS = pos;
            Language = language;
        }

        public string Word { get; }
        public long Count { get; }
        public EntryType Type { get; }
        public PartOfSpeech POS { get; }
        public Language Language { get; }
    }

    /// <summary>
    /// A training line: the indexes of its entries and its labels.
    /// </summary>
    public readonly struct Line
    {
        public Line(int[] entryIndexes, int[] labels)
        {
            EntryIndexes = entryIndexes;
            Labels = labels;
        }

        public int[] EntryIndexes { get; }
        public int[] Labels { get; }
    }

    public enum EntryType
    {
    }

    public enum LossType
    {
    }

    public enum ModelType
    {
    }

    public enum TrainingType
    {
    }
}

namespace IxvoNo.Catalyst.Models.Embeddings.StarSpace
{
    public enum InputType
    {
    }

    public enum LossType
    {
    }

    public enum ModelType
    {
    }

    public enum SimilarityType
    {
    }
}

namespace IxvoNo.Catalyst.Models.Embeddings
{
    /// <summary>
    /// The settings and vocabulary of a StarSpace embedding model.
    /// </summary>
    public class StarSpaceModel : StorableObjectData<StarSpaceModel>
    {
        public StarSpace.ModelType Type { get; set; }
        public int ContextWindow { get; set; }
        public bool InvariantCase { get; set; }
        public int Epoch { get; set; }
        public bool IsTrained { get; set; }
        public ThreadPriority ThreadPriority { get; set; }
        public Dictionary<uint, int> EntryHashToIndex { get; set; }
        public Dictionary<int, FastText.Entry> Entries { get; set; }
        public int MinimumCount { get; set; }
        public int EntryCount { get; set; }
        public int ThreadCount { get; set; }
        public bool TrainWordEmbeddings { get; set; }
        public int BatchSize { get; set; }
        public StarSpace.LossType LossType { get; set; }
        public int NegativeSamplingSearchLimit { get; set; }
    }
}

namespace IxvoNo.Catalyst.Models.EntityRecognition
{
    /// <summary>
    /// The weights, tags and gazetteers of the averaged-perceptron entity recognizer.
    /// </summary>
    public class AveragePerceptronEntityRecognizerModel : StorableObjectData<AveragePerceptronEntityRecognizerModel>
    {
        public DateTime TrainedTime { get; set; }
        public ConcurrentDictionary<int, float[]> Weights { get; set; }
        public string[] Tags { get; set; }
        public string[] EntityTypes { get; set; }
        public bool IgnoreCase { get; set; }
        public int[] TagHashes { get; set; }
        public List<HashSet<int>> Gazeteers { get; set; }
        public int[][] TagTagHashes { get; set; }
        public Dictionary<int, EntityTag> IndexToEntityTag { get; set; }
        public Dictionary<int, string> IndexToEntityType { get; set; }
    }

    /// <summary>
    /// A spotter whose hashes link each spotted entry to a target identifier.
    /// </summary>
    public class LinkedSpotterModel : StorableObjectData<LinkedSpotterModel>
    {
        public Dictionary<ulong, UID128> Hashes { get; set; }
        public List<HashSet<ulong>> MultiGramHashes { get; set; }
        public string CaptureTag { get; set; }
        public HashSet<int> TokenizerExceptionsSet { get; set; }
        public bool IgnoreOnlyNumeric { get; set; }
        public bool IgnoreCase { get; set; }
    }

    /// <summary>
    /// A named pattern: alternatives, each a sequence of units.
    /// </summary>
    public class MatchingPattern
    {
        public MatchingPattern(List<PatternUnit[]> patterns, string name)
        {
            Patterns = patterns;
            Name = name;
        }

        public List<PatternUnit[]> Patterns { get; }
        public string Name { get; }
    }

    /// <summary>
    /// The stored form of a pattern spotter: its model info, capture tag and patterns.
    /// </summary>
    public class PatternSpotterData
    {
        public StoredObjectInfo Model { get; set; }
        public string CaptureTag { get; set; }
        public MatchingPattern[] Patterns { get; set; }
    }

    /// <summary>
    /// One unit of a pattern: what a token must be or have to match.
    /// </summary>
    public class PatternUnit
    {
        public PatternMatchingMode Mode { get; set; }
        public bool Optional { get; set; }
        public bool CaseSensitive { get; set; }
        public PatternUnitType? Type { get; set; }
        public PartOfSpeech[] POS { get; set; }
        public string Suffix { get; set; }
        public string Prefix { get; set; }
        public string Shape { get; set; }
        public string Token { get; set; }
        public string[] Set { get; set; }
        public string EntityType { get; set; }
        public PatternUnit LeftSide { get; set; }
        public PatternUnit RightSide { get; set; }
        public HashSet<char> ValidChars { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public int MaxMatches { get; set; }
    }
}

namespace IxvoNo.Catalyst.Interfaces
{
    /// <summary>
    /// A model that holds word vectors.
    /// </summary>
    public interface IVectorModel
    {
    }
}

namespace IxvoNo.Catalyst.Utilities.VectorMath
{
    /// <summary>
    /// A vector of <typeparamref name="T"/> values.
    /// </summary>
    public class Vector<T>
    {
    }
}

namespace IxvoNo.Catalyst.Internal
{
    /// <summary>
    /// A trie of words looked up without regard to case.
    /// </summary>
    public class CaseInsensitiveTrie
    {
    }
}

namespace IxvoNo.Catalyst.Models.Registry
{
    /// <summary>
    /// Names the remote model a class stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RemoteAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
