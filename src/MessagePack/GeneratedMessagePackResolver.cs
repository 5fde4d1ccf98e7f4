/*
 * Maps each supported runtime type to a MessagePack formatter and supplies formatter classes for a
 * set of model types. A caller asks the singleton Instance for a formatter of T. A per-type
 * generic cache then looks T up once in a table from Type to integer, and a switch on that integer
 * builds the matching library or nested formatter. That formatter is reused for every later
 * request for T. Types missing from the table yield null, so another resolver can supply them. The
 * nested formatters write and read their values through MessagePackWriter and MessagePackReader,
 * and they resolve member formatters through the options' resolver each time they run.
 */
using MessagePack;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MessagePack
{
    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// This is the one shared instance, and the private constructor keeps other code from
        /// creating more. All the resolver's state lives in static caches, so a single instance
        /// serves every caller.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        private GeneratedMessagePackResolver()
        {
        }

        /// <summary>
        /// Returns the cached formatter for T, or null when T has no entry in the lookup table.
        /// Under the IFormatterResolver convention, null means this resolver does not handle T.
        /// After the first call for a given T, nothing is computed here.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            // Reading this static field runs FormatterCache<T>'s static constructor on the first
            // access for each distinct T. The table lookup and the formatter construction
            // therefore happen once per type argument. The runtime runs a type initializer only
            // once, even when several threads make that first access together.
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// Each T gets its own closed class, so its static field acts as a per-type cache that
        /// needs no dictionary or lock of its own. For example, FormatterCache&lt;int[][]&gt; and
        /// FormatterCache&lt;HashSet&lt;int&gt;&gt; hold separate formatters.
        /// </summary>
        private static class FormatterCache<T>
        {
            /// <summary>
            /// Stays null when the helper finds no formatter. Because the field is static readonly,
            /// it cannot change after the type initializer finishes.
            /// </summary>
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            static FormatterCache() {
                // typeof(T) is matched exactly against the table keys. A subclass, or an interface
                // that T implements, finds nothing unless that type is listed itself. For example,
                // typeof(int[][]) maps to 0 and yields an ArrayFormatter<int[]>.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (f != null) {
                    // This cast works only when the switch case for T's key builds a formatter of
                    // exactly T, so the table and the switch must stay in step. If a number points
                    // at a formatter for another type, the cast throws inside the type
                    // initializer. The runtime then raises a TypeInitializationException on every
                    // later access for that T.
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        /// <summary>
        /// Holds a table from type to case number and a switch that turns a case number into a new
        /// formatter. The two halves are linked only through the shared integers 0 through 100.
        /// </summary>
        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Filled once in the static constructor and only read afterwards. A Dictionary
            /// supports concurrent readers as long as nothing writes to it.
            /// </summary>
            private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> lookup;

            static GeneratedMessagePackResolverGetFormatterHelper()
            {
                // The initial capacity of 101 matches the 101 entries, keys 0 through 100, so
                // filling the table never forces a resize. To add a type, add an entry here and a
                // case with the same number in GetFormatter.
                lookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(101)
                {
                    {typeof(int[][]), 0 },
                    {typeof(global::System.Collections.Generic.KeyValuePair<int, int>[][]), 1 },
                    {typeof(global::IxvoNo.Catalyst.Base.PartOfSpeech[]), 2 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern[]), 3 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]), 4 },
                    {typeof(global::System.Collections.Generic.KeyValuePair<int, int>[]), 5 },
                    {typeof(global::System.Nullable<global::IxvoNo.Catalyst.Base.PatternUnitType>), 6 },
                    {typeof(global::System.Collections.Concurrent.ConcurrentDictionary<int, float[]>), 7 },
                    {typeof(global::System.Collections.Concurrent.ConcurrentDictionary<int, string>), 8 },
                    {typeof(global::System.Collections.Generic.Dictionary<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>), 9 },
                    {typeof(global::System.Collections.Generic.Dictionary<string, string[]>), 10 },
                    {typeof(global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>), 11 },
                    {typeof(global::System.Collections.Generic.Dictionary<string, string>), 12 },
                    {typeof(global::System.Collections.Generic.Dictionary<string, int>), 13 },
                    {typeof(global::System.Collections.Generic.Dictionary<string, ulong>), 14 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, float[]>), 15 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>), 16 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.EntityTag>), 17 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.TokenizationException>), 18 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, string>), 19 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, int>), 20 },
                    {typeof(global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>>), 21 },
                    {typeof(global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.Dictionary<string, string>>), 22 },
                    {typeof(global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>>), 23 },
                    {typeof(global::System.Collections.Generic.Dictionary<uint, int>), 24 },
                    {typeof(global::System.Collections.Generic.Dictionary<ulong, ulong[]>), 25 },
                    {typeof(global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>), 26 },
                    {typeof(global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.UID.UID128>), 27 },
                    {typeof(global::System.Collections.Generic.Dictionary<ulong, string>), 28 },
                    {typeof(global::System.Collections.Generic.Dictionary<ulong, int>), 29 },
                    {typeof(global::System.Collections.Generic.HashSet<char>), 30 },
                    {typeof(global::System.Collections.Generic.HashSet<int>), 31 },
                    {typeof(global::System.Collections.Generic.HashSet<uint>), 32 },
                    {typeof(global::System.Collections.Generic.HashSet<ulong>), 33 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]>), 34 },
                    {typeof(global::System.Collections.Generic.List<int[]>), 35 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line>), 36 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>), 37 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>), 38 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Interfaces.TrainingUpdate>), 39 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>), 40 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>), 41 },
                    {typeof(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.Language>), 42 },
                    {typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<int>>), 43 },
                    {typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<ulong>>), 44 },
                    {typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>>), 45 },
                    {typeof(global::System.Collections.Generic.IReadOnlyList<global::IxvoNo.Catalyst.Base.EntityType>), 46 },
                    {typeof(global::System.Collections.Generic.IReadOnlyList<string>), 47 },
                    {typeof(global::System.Collections.Generic.KeyValuePair<int, int>), 48 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType), 49 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType), 50 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType), 51 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputType), 52 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType), 53 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType), 54 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityType), 55 },
                    {typeof(global::IxvoNo.Catalyst.Base.EntityTag), 56 },
                    {typeof(global::IxvoNo.Catalyst.Base.PartOfSpeech), 57 },
                    {typeof(global::IxvoNo.Catalyst.Base.PatternMatchingMode), 58 },
                    {typeof(global::IxvoNo.Catalyst.Base.PatternUnitType), 59 },
                    {typeof(global::IxvoNo.Catalyst.Base.QuantizationType), 60 },
                    {typeof(global::IxvoNo.Catalyst.Mosaik.Core.Language), 61 },
                    {typeof(global::System.Threading.ThreadPriority), 62 },
                    {typeof(global::IxvoNo.Catalyst.Interfaces.IDocument), 63 },
                    {typeof(global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData), 64 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.Lookups.Entry), 65 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData), 66 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry), 67 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line), 68 },
                    {typeof(global::IxvoNo.Catalyst.Base.Document), 69 },
                    {typeof(global::IxvoNo.Catalyst.Base.PipelineData), 70 },
                    {typeof(global::IxvoNo.Catalyst.Base.SingleToken), 71 },
                    {typeof(global::IxvoNo.Catalyst.Base.EntityType), 72 },
                    {typeof(global::IxvoNo.Catalyst.Base.TokenData), 73 },
                    {typeof(global::IxvoNo.Catalyst.Base.TokenizationException), 74 },
                    {typeof(global::IxvoNo.Catalyst.External.DateTimeRecognizerModel), 75 },
                    {typeof(global::IxvoNo.Catalyst.Interfaces.TrainingHistory), 76 },
                    {typeof(global::IxvoNo.Catalyst.Interfaces.TrainingUpdate), 77 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel), 78 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel), 79 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.Lookups), 80 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel), 81 },
                    {typeof(global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel), 82 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastTextData), 83 },
                    {typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel), 84 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel), 85 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel), 86 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern), 87 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterData), 88 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel), 89 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit), 90 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel), 91 },
                    {typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingData), 92 },
                    {typeof(global::IxvoNo.Catalyst.Models.Special.AbbreviationCandidate), 93 },
                    {typeof(global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData), 94 },
                    {typeof(global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel), 95 },
                    {typeof(global::IxvoNo.Catalyst.Models.Special.TFIDFModel), 96 },
                    {typeof(global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel), 97 },
                    {typeof(global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo), 98 },
                    {typeof(global::IxvoNo.Catalyst.UID.UID128), 99 },
                    {typeof(global::IxvoNo.Catalyst.UID.UID64), 100 },
                };
            }

            /// <summary>
            /// Returns a newly built formatter, boxed as object, or null. The return type is object
            /// because the type is known only at run time, and FormatterCache&lt;T&gt; casts the
            /// result back. Each call builds a fresh instance, so the result should be cached the
            /// way FormatterCache&lt;T&gt; does it.
            /// </summary>
            internal static object? GetFormatter(global::System.Type t)
            {
                int key;
                // An unlisted type returns null here, before the switch. The default branch below
                // is therefore reached only when a number in the table has no matching case.
                if (!lookup.TryGetValue(t, out key)) return null;

                switch (key)
                {
                    // For array types, the library formatter's type argument is the element type.
                    // int[][] is an array of int[], so it gets ArrayFormatter<int[]>, and
                    // PartOfSpeech[] at case 2 gets ArrayFormatter<PartOfSpeech>.
                    case 0: return new global::MessagePack.Formatters.ArrayFormatter<int[]>();
                    case 1: return new global::MessagePack.Formatters.ArrayFormatter<global::System.Collections.Generic.KeyValuePair<int, int>[]>();
                    case 2: return new global::MessagePack.Formatters.ArrayFormatter<global::IxvoNo.Catalyst.Base.PartOfSpeech>();
                    case 3: return new global::MessagePack.Formatters.ArrayFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>();
                    case 4: return new global::MessagePack.Formatters.ArrayFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>();
                    case 5: return new global::MessagePack.Formatters.ArrayFormatter<global::System.Collections.Generic.KeyValuePair<int, int>>();
                    // Nullable<PatternUnitType> uses the library's nullable wrapper. The plain
                    // enum has its own case, 59, so the two cases cover two distinct types.
                    case 6: return new global::MessagePack.Formatters.NullableFormatter<global::IxvoNo.Catalyst.Base.PatternUnitType>();
                    // A concurrent dictionary and a plain dictionary with the same key and value
                    // types, such as cases 7 and 15, need separate entries because lookup is by
                    // exact type.
                    case 7: return new global::MessagePack.Formatters.ConcurrentDictionaryFormatter<int, float[]>();
                    case 8: return new global::MessagePack.Formatters.ConcurrentDictionaryFormatter<int, string>();
                    case 9: return new global::MessagePack.Formatters.DictionaryFormatter<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>();
                    case 10: return new global::MessagePack.Formatters.DictionaryFormatter<string, string[]>();
                    case 11: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>();
                    case 12: return new global::MessagePack.Formatters.DictionaryFormatter<string, string>();
                    case 13: return new global::MessagePack.Formatters.DictionaryFormatter<string, int>();
                    case 14: return new global::MessagePack.Formatters.DictionaryFormatter<string, ulong>();
                    case 15: return new global::MessagePack.Formatters.DictionaryFormatter<int, float[]>();
                    case 16: return new global::MessagePack.Formatters.DictionaryFormatter<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>();
                    case 17: return new global::MessagePack.Formatters.DictionaryFormatter<int, global::IxvoNo.Catalyst.Base.EntityTag>();
                    case 18: return new global::MessagePack.Formatters.DictionaryFormatter<int, global::IxvoNo.Catalyst.Base.TokenizationException>();
                    case 19: return new global::MessagePack.Formatters.DictionaryFormatter<int, string>();
                    case 20: return new global::MessagePack.Formatters.DictionaryFormatter<int, int>();
                    case 21: return new global::MessagePack.Formatters.DictionaryFormatter<int, global::System.Collections.Generic.Dictionary<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>>();
                    case 22: return new global::MessagePack.Formatters.DictionaryFormatter<long, global::System.Collections.Generic.Dictionary<string, string>>();
                    case 23: return new global::MessagePack.Formatters.DictionaryFormatter<long, global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>>();
                    case 24: return new global::MessagePack.Formatters.DictionaryFormatter<uint, int>();
                    case 25: return new global::MessagePack.Formatters.DictionaryFormatter<ulong, ulong[]>();
                    case 26: return new global::MessagePack.Formatters.DictionaryFormatter<ulong, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>();
                    case 27: return new global::MessagePack.Formatters.DictionaryFormatter<ulong, global::IxvoNo.Catalyst.UID.UID128>();
                    case 28: return new global::MessagePack.Formatters.DictionaryFormatter<ulong, string>();
                    case 29: return new global::MessagePack.Formatters.DictionaryFormatter<ulong, int>();
                    // The set, list and dictionary formatters built here do not carry formatters
                    // for their elements. The library collection formatters get those at run time
                    // through the options' resolver, and that request can come back to this class,
                    // for example for a List of HashSet<int>.
                    case 30: return new global::MessagePack.Formatters.HashSetFormatter<char>();
                    case 31: return new global::MessagePack.Formatters.HashSetFormatter<int>();
                    case 32: return new global::MessagePack.Formatters.HashSetFormatter<uint>();
                    case 33: return new global::MessagePack.Formatters.HashSetFormatter<ulong>();
                    case 34: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]>();
                    case 35: return new global::MessagePack.Formatters.ListFormatter<int[]>();
                    case 36: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line>();
                    case 37: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Base.EntityType>();
                    case 38: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Base.TokenData>();
                    case 39: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Interfaces.TrainingUpdate>();
                    case 40: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>();
                    case 41: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>();
                    case 42: return new global::MessagePack.Formatters.ListFormatter<global::IxvoNo.Catalyst.Mosaik.Core.Language>();
                    case 43: return new global::MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.HashSet<int>>();
                    case 44: return new global::MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.HashSet<ulong>>();
                    case 45: return new global::MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>>();
                    // A request for IReadOnlyList<string> is keyed by the interface type itself.
                    // It would not match a List entry, so the interface has its own entry and uses
                    // the library's interface formatter.
                    case 46: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::IxvoNo.Catalyst.Base.EntityType>();
                    case 47: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<string>();
                    case 48: return new global::MessagePack.Formatters.KeyValuePairFormatter<int, int>();
                    // From here on, names without global:: refer to formatter classes nested
                    // inside this resolver. C# looks up a simple name among the enclosing class's
                    // nested types, so the nested IxvoNo is found before the namespace of the same
                    // name. The global:: names in the table and in the earlier cases refer to the
                    // model and library types themselves.
                    case 49: return new IxvoNo.Catalyst.Models.Embeddings.FastText.EntryTypeFormatter();
                    case 50: return new IxvoNo.Catalyst.Models.Embeddings.FastText.LossTypeFormatter();
                    case 51: return new IxvoNo.Catalyst.Models.Embeddings.FastText.ModelTypeFormatter();
                    case 52: return new IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputTypeFormatter();
                    case 53: return new IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossTypeFormatter();
                    case 54: return new IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelTypeFormatter();
                    case 55: return new IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityTypeFormatter();
                    case 56: return new IxvoNo.Catalyst.Base.EntityTagFormatter();
                    case 57: return new IxvoNo.Catalyst.Base.PartOfSpeechFormatter();
                    case 58: return new IxvoNo.Catalyst.Base.PatternMatchingModeFormatter();
                    case 59: return new IxvoNo.Catalyst.Base.PatternUnitTypeFormatter();
                    case 60: return new IxvoNo.Catalyst.Base.QuantizationTypeFormatter();
                    case 61: return new IxvoNo.Catalyst.Mosaik.Core.LanguageFormatter();
                    // ThreadPriority is a framework enum, so it uses the library's generic enum
                    // formatter. The enums listed just before it use nested formatter classes
                    // instead.
                    case 62: return new global::MessagePack.Formatters.GenericEnumFormatter<global::System.Threading.ThreadPriority>();
                    // A request for the IDocument interface type gets its own formatter here. A
                    // concrete type still needs an entry of its own, as Document has at case 69.
                    case 63: return new IxvoNo.Catalyst.Interfaces.IDocumentFormatter();
                    case 64: return new IxvoNo.Catalyst.Mosaik.Core.StorableObjectDataFormatter();
                    case 65: return new IxvoNo.Catalyst.Models.Base.Lookups.EntryFormatter();
                    case 66: return new IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingDataFormatter();
                    case 67: return new IxvoNo.Catalyst.Models.Embeddings.FastText.EntryFormatter();
                    case 68: return new IxvoNo.Catalyst.Models.Embeddings.FastText.LineFormatter();
                    case 69: return new IxvoNo.Catalyst.Base.DocumentFormatter();
                    case 70: return new IxvoNo.Catalyst.Base.PipelineDataFormatter();
                    case 71: return new IxvoNo.Catalyst.Base.SingleTokenFormatter();
                    case 72: return new IxvoNo.Catalyst.Base.EntityTypeFormatter();
                    case 73: return new IxvoNo.Catalyst.Base.TokenDataFormatter();
                    case 74: return new IxvoNo.Catalyst.Base.TokenizationExceptionFormatter();
                    case 75: return new IxvoNo.Catalyst.External.DateTimeRecognizerModelFormatter();
                    case 76: return new IxvoNo.Catalyst.Interfaces.TrainingHistoryFormatter();
                    case 77: return new IxvoNo.Catalyst.Interfaces.TrainingUpdateFormatter();
                    case 78: return new IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModelFormatter();
                    case 79: return new IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModelFormatter();
                    case 80: return new IxvoNo.Catalyst.Models.Base.LookupsFormatter();
                    case 81: return new IxvoNo.Catalyst.Models.Base.NeuralyzerModelFormatter();
                    case 82: return new IxvoNo.Catalyst.Models.Base.SentenceDetectorModelFormatter();
                    case 83: return new IxvoNo.Catalyst.Models.Embeddings.FastTextDataFormatter();
                    case 84: return new IxvoNo.Catalyst.Models.Embeddings.StarSpaceModelFormatter();
                    case 85: return new IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModelFormatter();
                    case 86: return new IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModelFormatter();
                    case 87: return new IxvoNo.Catalyst.Models.EntityRecognition.MatchingPatternFormatter();
                    case 88: return new IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterDataFormatter();
                    case 89: return new IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModelFormatter();
                    case 90: return new IxvoNo.Catalyst.Models.EntityRecognition.PatternUnitFormatter();
                    case 91: return new IxvoNo.Catalyst.Models.EntityRecognition.SpotterModelFormatter();
                    case 92: return new IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingDataFormatter();
                    case 93: return new IxvoNo.Catalyst.Models.Special.AbbreviationCandidateFormatter();
                    case 94: return new IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorDataFormatter();
                    case 95: return new IxvoNo.Catalyst.Models.Special.LanguageDetectorModelFormatter();
                    case 96: return new IxvoNo.Catalyst.Models.Special.TFIDFModelFormatter();
                    case 97: return new IxvoNo.Catalyst.Models.TopicModeling.LDAModelFormatter();
                    case 98: return new IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfoFormatter();
                    case 99: return new IxvoNo.Catalyst.UID.UID128Formatter();
                    case 100: return new IxvoNo.Catalyst.UID.UID64Formatter();
                    // Reached only when a number in the table has no case above.
                    default: return null;
                }
            }
        }

        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Models
                {
                    internal partial class Base
                    {
                        /// <summary>
                        /// This nested class mirrors the Lookups.Entry path, so that the entry
                        /// formatter can be named
                        /// IxvoNo.Catalyst.Models.Base.Lookups.EntryFormatter, as case 65 does.
                        /// </summary>
                        internal class Lookups
                        {
                            /// <inheritdoc />
                            /// <summary>
                            /// MessagePack read/write implementation for the <see cref="T:IxvoNo.Catalyst.Models.Base.Lookups.Entry" /> type.
                            /// </summary>
                            internal sealed class EntryFormatter :
                                global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>,
                                global::MessagePack.Formatters.IMessagePackFormatter
                            {
                                /// <inheritdoc />
                                /// <summary>
                                /// Serialize the supplied <see cref="T:IxvoNo.Catalyst.Models.Base.Lookups.Entry" /> value to the <see cref="T:MessagePack.MessagePackWriter" />.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry value, MessagePackSerializerOptions options)
                                {
                                    // Entry is written as a two-element array with its fields by
                                    // position, not as a map with keys. Deserialize below relies
                                    // on that order, with Length at index 0 and Begin at index 1.
                                    // Changing the order on one side alone breaks reading of data
                                    // written by the other.
                                    writer.WriteArrayHeader(2);
                                    writer.Write(value.Length);
                                    writer.Write(value.Begin);
                                }

                                /// <inheritdoc />
                                /// <summary>
                                /// Deserialize a <see cref="T:IxvoNo.Catalyst.Models.Base.Lookups.Entry" /> value from the <see cref="T:MessagePack.MessagePackReader" />.
                                /// </summary>
                                public global::IxvoNo.Catalyst.Models.Base.Lookups.Entry Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // TryReadNil consumes a nil token and returns true. An Entry
                                    // cannot be null, so a nil in the stream is rejected rather
                                    // than turned into a default value.
                                    if (reader.TryReadNil())
                                    {
                                        throw new InvalidOperationException("typecode is null, struct not supported");
                                    }

                                    // DepthStep raises the reader's nesting depth and throws once
                                    // it passes the limit in the options' security settings. The
                                    // Depth decrement before the return keeps the depth balanced
                                    // for the caller.
                                    options.Security.DepthStep(ref reader);
                                    // The count comes from the data, not from the two fields that
                                    // Serialize writes, so shorter and longer arrays are both
                                    // accepted.
                                    int count = reader.ReadArrayHeader();
                                    // These defaults apply when the array is short. An array with
                                    // one element yields begin 0, and an empty array yields
                                    // Entry(0, 0).
                                    byte length = 0;
                                    uint begin = 0u;

                                    // Each element is either read or skipped according to its
                                    // index, so the reader always ends just past the whole array.
                                    // For example, [5, 300, "x"] sets length to 5 and begin to
                                    // 300, skips the third element, and gives Entry(5, 300).
                                    for (int i = 0; i < count; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // ReadByte accepts any MessagePack integer but
                                                // throws an OverflowException when the stored value
                                                // does not fit in a byte, such as 300 at index 0.
                                                length = reader.ReadByte();
                                                continue;
                                            case 1:
                                                begin = reader.ReadUInt32();
                                                continue;
                                        }

                                        // Only indexes past 1 reach this line, because both cases
                                        // continue the loop. Skip steps over the unknown element,
                                        // including any structure nested inside it.
                                        reader.Skip();
                                    }

                                    // The value is built once, after the loop, through the
                                    // constructor that takes length first and begin second, so the
                                    // argument order must match.
                                    global::IxvoNo.Catalyst.Models.Base.Lookups.Entry result = new global::IxvoNo.Catalyst.Models.Base.Lookups.Entry(length, begin);
                                    // Undoes the DepthStep above before the value is handed back.
                                    reader.Depth--;
                                    return result;
                                }
                            }
                        }

                        /// <inheritdoc />
                        /// <summary>
                        /// MessagePack read/write implementation for the <see cref="T:IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel" /> type.
                        /// </summary>
                        internal sealed partial class AveragePerceptronDependencyParserModelFormatter :
                            global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel>,
                            global::MessagePack.Formatters.IMessagePackFormatter
                        {
                            /// <summary>
                            /// Each GetSpan method returns a fixed byte sequence that Serialize
                            /// writes verbatim as the key of one map entry. WriteRaw copies bytes
                            /// without encoding them, so each sequence must already be a complete
                            /// MessagePack key.
                            /// </summary>
                            private static ReadOnlySpan<byte> GetSpan_TrainedTime() => new byte[12] { 171, 84, 114, 97, 105, 110, 101, 100, 84, 105, 109, 101 };
                            private static ReadOnlySpan<byte> GetSpan_Weights() => new byte[8] { 167, 87, 101, 105, 103, 104, 116, 115 };
                            private static ReadOnlySpan<byte> GetSpan_Actions() => new byte[8] { 167, 65, 99, 116, 105, 111, 110, 115 };
                            private static ReadOnlySpan<byte> GetSpan_Action2Index() => new byte[13] { 172, 65, 99, 116, 105, 111, 110, 50, 73, 110, 100, 101, 120 };
                            private static ReadOnlySpan<byte> GetSpan_Index2Move() => new byte[11] { 170, 73, 110, 100, 101, 120, 50, 77, 111, 118, 101 };
                            private static ReadOnlySpan<byte> GetSpan_Index2Label() => new byte[12] { 171, 73, 110, 100, 101, 120, 50, 76, 97, 98, 101, 108 };

                            /// <inheritdoc />
                            /// <summary>
                            /// Serialize the supplied <see cref="T:IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel" /> value to the <see cref="T:MessagePack.MessagePackWriter" />.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel? value, MessagePackSerializerOptions options)
                            {
                                // A null model is written as a single nil token with no map, so a
                                // reader sees nil rather than an empty map.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // Read once, so all six member formatters come from the same
                                // resolver chain in the options. That chain can include this class
                                // for the collection types.
                                IFormatterResolver resolver = options.Resolver;

                                // The header promises exactly six key and value pairs. The six
                                // pairs of WriteRaw and Serialize calls below must match that
                                // count, because a reader takes the next six pairs as the contents
                                // of this map.
                                writer.WriteMapHeader(6);

                                writer.WriteRaw(GetSpan_TrainedTime());
                                // GetFormatterWithVerify throws rather than returning null when no
                                // resolver in the chain has a formatter. DateTime is not in this
                                // class's table, so its formatter has to come from another
                                // resolver in options.Resolver.
                                FormatterResolverExtensions.GetFormatterWithVerify<DateTime>(resolver).Serialize(ref writer, value.TrainedTime, options);

                                writer.WriteRaw(GetSpan_Weights());
                                // ConcurrentDictionary<int, float[]> is key 7 in the table above.
                                // When this class is in the chain, the request resolves to the
                                // library's ConcurrentDictionaryFormatter. A null Weights value is
                                // passed straight to that formatter.
                                FormatterResolverExtensions.GetFormatterWithVerify<ConcurrentDictionary<int, float[]>?>(resolver).Serialize(ref writer, value.Weights, options);

                                writer.WriteRaw(GetSpan_Actions());
                                // Dictionary<int, string> is key 19 in the table. Index2Label, the
                                // last pair, asks for the same type.
                                FormatterResolverExtensions.GetFormatterWithVerify<Dictionary<int, string>?>(resolver).Serialize(ref writer, value.Actions, options);

                                writer.WriteRaw(GetSpan_Action2Index());
                                FormatterResolverExtensions.GetFormatterWithVerify<Dictionary<string, int>?>(resolver).Serialize(ref writer, value.Action2Index, options);

                                writer.WriteRaw(GetSpan_Index2Move());
                                // Action2Index and Index2Move resolve the same way, through table
                                // keys 13 and 20.
                                FormatterResolverExtensions.GetFormatterWithVerify<Dictionary<int, int>?>(resolver).Serialize(ref writer, value.Index2Move, options);

                                writer.WriteRaw(GetSpan_Index2Label());
                                // This is the sixth and last pair. Adding a member here also means
                                // raising the count passed to WriteMapHeader.
                                FormatterResolverExtensions.GetFormatterWithVerify<Dictionary<int, string>>(resolver).Serialize(ref writer, value.Index2Label, options);
                            }
                        }
                    }
                }
            }
        }
    }
}
