/*
 * Converts the entity recognition and special model objects to and from MessagePack maps keyed by
 * property name, with a nested formatter class per model and the pre-encoded key bytes it needs.
 * On write, a null model becomes nil; otherwise a map header with the pair count is written, then
 * each key as raw bytes followed by its value, with strings and collections handed to formatters
 * from options.Resolver and numbers and booleans written directly. On read, nil becomes null;
 * otherwise a new model is filled key by key, each key matched first by its byte length and then
 * by packed-integer or byte comparison, and the value of an unmatched key is skipped. The read
 * side therefore accepts maps with missing, extra or reordered keys, while the write side emits a
 * fixed set of keys in a fixed order. DepthStep at the start of a read and Depth-- at its end must
 * stay paired so nesting depth stays correct across nested formatters.
 */
using System;
using MessagePack;

#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1309 // Field should not begin with underscore
#pragma warning disable SA1312 // Variable should begin with lower-case letter
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack
{
    using System;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Models
                {
                    internal partial class EntityRecognition
                    {
                        internal sealed partial class SpotterModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel>
                        {

                            /// <summary>
                            /// Writes six pairs in a fixed order: the four reference-typed
                            /// properties through resolver formatters, then the two booleans
                            /// directly. A null collection or string is handed to its formatter
                            /// unchanged rather than being replaced by an empty value here.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null model is written as a single nil rather than as a map,
                                // and Deserialize turns that nil back into null, so null survives
                                // a round trip.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // GetFormatterWithVerify throws when the resolver has no formatter
                                // for the requested type, so every property type serialized below
                                // must be resolvable through these options.
                                var formatterResolver = options.Resolver;
                                // The count must equal the number of key/value pairs written after
                                // it; adding or removing a property without changing it leaves the
                                // reader misaligned on the following bytes.
                                writer.WriteMapHeader(6);
                                // WriteRaw copies the key bytes exactly as stored, string header
                                // included, so no string encoding is done for keys at write time.
                                writer.WriteRaw(GetSpan_Hashes());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<ulong>>().Serialize(ref writer, value.Hashes, options);
                                writer.WriteRaw(GetSpan_MultiGramHashes());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<ulong>>>().Serialize(ref writer, value.MultiGramHashes, options);
                                writer.WriteRaw(GetSpan_CaptureTag());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CaptureTag, options);
                                writer.WriteRaw(GetSpan_TokenizerExceptions());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.TokenizationException>>().Serialize(ref writer, value.TokenizerExceptions, options);
                                writer.WriteRaw(GetSpan_IgnoreOnlyNumeric());
                                // Booleans skip the resolver and are written as single MessagePack
                                // values; the reader takes them back with ReadBoolean.
                                writer.Write(value.IgnoreOnlyNumeric);
                                writer.WriteRaw(GetSpan_IgnoreCase());
                                writer.Write(value.IgnoreCase);
                            }

                            /// <summary>
                            /// Rebuilds a SpotterModel from a map whose entries may come in any
                            /// order; properties whose keys never appear keep the values of a
                            /// freshly constructed instance.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil where the map should be yields null, not an empty model.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises the reader's depth and throws once the depth
                                // limit in the options' security settings is passed, which bounds
                                // how deeply nested data can recurse through these formatters.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The header gives the number of pairs, so the loop reads exactly
                                // that many keys and values. For example, a map stored with only
                                // two keys gives 2, sets just those two properties and leaves the
                                // other four at their defaults.
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel();

                                for (int i = 0; i < length; i++)
                                {
                                    // The key is taken as its raw UTF-8 bytes without building a
                                    // string; its byte length drives the first selection step
                                    // below.
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Switching on key length narrows each key to at most two
                                    // candidates, which are then confirmed by content. A key whose
                                    // length matches no case falls straight through to Skip.
                                    switch (stringKey.Length)
                                    {
                                        case 6:
                                            // GetKey packs up to eight leading bytes of the span
                                            // into an integer and advances the span; a six-byte
                                            // key fits in one packed value, so a single comparison
                                            // decides the match.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 126879381283144UL)
                                            {
                                                // continue bypasses the Skip below, because the
                                                // matched value has just been consumed; a key that
                                                // appears twice is read twice and the later value
                                                // replaces the earlier one.
                                                ____result.Hashes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<ulong>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 15:
                                            // Slice(1) drops the string header byte of the stored
                                            // key so the remaining bytes line up with the key
                                            // bytes just read, and SequenceEqual then compares
                                            // them in full.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MultiGramHashes().Slice(1)))
                                            {
                                                ____result.MultiGramHashes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<ulong>>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 10:
                                            // Ten-byte keys need two packed chunks: this first
                                            // GetKey call consumes the leading eight bytes and
                                            // picks between two candidates, and the inner
                                            // comparison checks the remaining bytes.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 6081392720623984963UL:
                                                    // The second GetKey reads what the first call left
                                                    // in the span, so the two calls must stay in this
                                                    // order.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 26465UL)
                                                    {
                                                        ____result.CaptureTag = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    }

                                                    break;
                                                case 7008556987288807241UL:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 25971UL)
                                                    {
                                                        // ReadBoolean throws when the stored value is not a
                                                        // boolean rather than falling back to false.
                                                        ____result.IgnoreCase = reader.ReadBoolean();
                                                        continue;
                                                    }

                                                    break;
                                            }

                                            // Reached when the first chunk matched neither
                                            // candidate; control falls out of the length switch to
                                            // Skip.
                                            break;
                                        case 19:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_TokenizerExceptions().Slice(1)))
                                            {
                                                ____result.TokenizerExceptions = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.TokenizationException>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 17:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_IgnoreOnlyNumeric().Slice(1)))
                                            {
                                                ____result.IgnoreOnlyNumeric = reader.ReadBoolean();
                                                continue;
                                            }

                                            break;
                                    }

                                    // Reached only when no case matched and continued: the value
                                    // of an unknown key is skipped so the reader stays aligned on
                                    // the next key. For example, an extra key of length 8 matches
                                    // no case and its value, however large, is discarded here.
                                    reader.Skip();
                                }

                                // Pairs with the DepthStep above so that, after this object, the
                                // depth seen by an enclosing formatter is what it was before.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Reads and writes Word2SenseTrainingData as a seven-pair map; the
                        /// pre-encoded keys it writes and compares against are at the bottom of the
                        /// class.
                        /// </summary>
                        internal sealed class Word2SenseTrainingDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingData>
                        {

                            /// <summary>
                            /// The five dictionaries go through resolver formatters and the two
                            /// long counters are written directly; the order here fixes the key
                            /// order in the stored map but not the order the reader accepts.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingData value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Seven must equal the number of pairs written below.
                                writer.WriteMapHeader(7);
                                writer.WriteRaw(GetSpan_HashCount());
                                // Dictionary formatters from the resolver write each entry as a
                                // nested key/value pair, so the element types ulong, int, string
                                // and arrays must all be resolvable.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, int>>().Serialize(ref writer, value.HashCount, options);
                                writer.WriteRaw(GetSpan_Senses());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, ulong[]>>().Serialize(ref writer, value.Senses, options);
                                writer.WriteRaw(GetSpan_Words());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, string>>().Serialize(ref writer, value.Words, options);
                                writer.WriteRaw(GetSpan_Shapes());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, ulong>>().Serialize(ref writer, value.Shapes, options);
                                writer.WriteRaw(GetSpan_ShapeExamples());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string[]>>().Serialize(ref writer, value.ShapeExamples, options);
                                writer.WriteRaw(GetSpan_SeenDocuments());
                                // The writer picks the smallest MessagePack integer form that
                                // holds the value, so small counts take few bytes; ReadInt64 on
                                // the read side accepts any of those forms.
                                writer.Write(value.SeenDocuments);
                                writer.WriteRaw(GetSpan_SeenTokens());
                                writer.Write(value.SeenTokens);
                            }

                            /// <summary>
                            /// Fills a new Word2SenseTrainingData from the stored map; absent keys
                            /// leave their properties null or zero.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingData Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Nested dictionaries read below go one level deeper than this
                                // map, counted against the same depth limit.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.EntityRecognition.Word2SenseTrainingData();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Key lengths 6 and 13 each have two candidates, told apart by
                                    // packed chunks; lengths 9, 5 and 10 have one candidate,
                                    // confirmed by full byte comparison.
                                    switch (stringKey.Length)
                                    {
                                        case 9:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_HashCount().Slice(1)))
                                            {
                                                ____result.HashCount = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, int>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 6:
                                            // A six-byte key fits in a single packed value, so the
                                            // switch alone decides between the two properties with
                                            // no further check.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 126879565505875UL:
                                                    ____result.Senses = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, ulong[]>>().Deserialize(ref reader, options);
                                                    continue;
                                                case 126879514323027UL:
                                                    ____result.Shapes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, ulong>>().Deserialize(ref reader, options);
                                                    continue;
                                            }

                                            break;
                                        case 5:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Words().Slice(1)))
                                            {
                                                ____result.Words = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, string>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 13:
                                            // The two thirteen-byte keys differ within their first
                                            // eight bytes, so the first chunk picks the candidate
                                            // and a second GetKey over the remaining bytes
                                            // confirms it.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 7023439920863733843UL:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495622844525UL)
                                                    {
                                                        ____result.ShapeExamples = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string[]>>().Deserialize(ref reader, options);
                                                        continue;
                                                    }

                                                    break;
                                                case 8458726864832521555UL:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495874631021UL)
                                                    {
                                                        // Counters are read back as 64-bit integers to match
                                                        // the long properties; a stored value outside the
                                                        // long range makes ReadInt64 throw.
                                                        ____result.SeenDocuments = reader.ReadInt64();
                                                        continue;
                                                    }

                                                    break;
                                            }

                                            break;
                                        case 10:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_SeenTokens().Slice(1)))
                                            {
                                                ____result.SeenTokens = reader.ReadInt64();
                                                continue;
                                            }

                                            break;
                                    }

                                    reader.Skip();
                                }

                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Each span holds a one-byte MessagePack string header followed by the
                            /// key's UTF-8 bytes; Serialize writes it whole and Deserialize
                            /// compares against it after Slice(1). Editing a key here changes the
                            /// name the property is stored under, so maps written with the old key
                            /// would load that property as its default.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_HashCount() { return new byte[] { 169, 72, 97, 115, 104, 67, 111, 117, 110, 116 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Senses() { return new byte[] { 166, 83, 101, 110, 115, 101, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Words() { return new byte[] { 165, 87, 111, 114, 100, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Shapes() { return new byte[] { 166, 83, 104, 97, 112, 101, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_ShapeExamples() { return new byte[] { 173, 83, 104, 97, 112, 101, 69, 120, 97, 109, 112, 108, 101, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_SeenDocuments() { return new byte[] { 173, 83, 101, 101, 110, 68, 111, 99, 117, 109, 101, 110, 116, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_SeenTokens() { return new byte[] { 170, 83, 101, 101, 110, 84, 111, 107, 101, 110, 115 }; }
                        }
                    }

                    /// <summary>
                    /// Groups the formatters for the models in the Special namespace, mirroring the
                    /// model namespace nesting used by the resolver.
                    /// </summary>
                    internal class Special
                    {
                        /// <summary>
                        /// Reads and writes AbbreviationCandidate as a three-pair map of two
                        /// strings and a read-only list of strings.
                        /// </summary>
                        internal sealed class AbbreviationCandidateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Special.AbbreviationCandidate>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Special.AbbreviationCandidate value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Three must equal the number of pairs written below.
                                writer.WriteMapHeader(3);
                                writer.WriteRaw(GetSpan_Abbreviation());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Abbreviation, options);
                                writer.WriteRaw(GetSpan_Description());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Description, options);
                                writer.WriteRaw(GetSpan_Context());
                                // Context is declared as IReadOnlyList<string>, so the resolver
                                // must supply a formatter for that interface type, and that
                                // formatter decides which concrete list comes back on read.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Context, options);
                            }

                            /// <summary>
                            /// Fills a new AbbreviationCandidate from the stored map; missing keys
                            /// leave the strings and the list null.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Special.AbbreviationCandidate Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.Special.AbbreviationCandidate();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // The three keys have distinct lengths, so the length alone
                                    // selects a single candidate and one comparison confirms it.
                                    switch (stringKey.Length)
                                    {
                                        case 12:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Abbreviation().Slice(1)))
                                            {
                                                ____result.Abbreviation = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 11:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Description().Slice(1)))
                                            {
                                                ____result.Description = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 7:
                                            // A seven-byte key fits in one packed chunk, so one
                                            // integer comparison replaces a byte-by-byte check.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 32783474438860611UL)
                                            {
                                                ____result.Context = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                    }

                                    // Keys of any other length, or of a matching length but
                                    // different content, have their values skipped here.
                                    reader.Skip();
                                }

                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Pre-encoded keys for this formatter, each a string header byte
                            /// followed by the key bytes, used raw on write and after Slice(1) on
                            /// read.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_Abbreviation() { return new byte[] { 172, 65, 98, 98, 114, 101, 118, 105, 97, 116, 105, 111, 110 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Description() { return new byte[] { 171, 68, 101, 115, 99, 114, 105, 112, 116, 105, 111, 110 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Context() { return new byte[] { 167, 67, 111, 110, 116, 101, 120, 116 }; }
                        }

                        /// <summary>
                        /// Handles a model with no stored properties: it writes an empty map and
                        /// reads back a fresh instance.
                        /// </summary>
                        internal sealed class FastTextLanguageDetectorDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }


                                // An empty map rather than nil keeps a non-null model distinct
                                // from a null one when it is read back.
                                writer.WriteMapHeader(0);
                            }

                            /// <summary>
                            /// Returns null for nil and a new instance for anything else.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }


                                // Skip consumes the whole stored value, including any entries it
                                // might contain, without looking at them, so the result never
                                // depends on the map's content and no depth tracking is done here.
                                reader.Skip();
                                return new global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData();
                            }
                        }

                        /// <summary>
                        /// Reads and writes LanguageDetectorModel as a two-pair map.
                        /// </summary>
                        internal sealed class LanguageDetectorModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel>
                        {

                            /// <summary>
                            /// Writes only WordLanguageProbabilities and Languages;
                            /// LanguageFrequency and AvailableStopWords are not written here, and
                            /// Deserialize never sets them.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Two must equal the number of pairs written below.
                                writer.WriteMapHeader(2);
                                writer.WriteRaw(GetSpan_WordLanguageProbabilities());
                                // The inner dictionaries are keyed by Language, so the resolver
                                // must also provide a formatter for Language for both the
                                // dictionary keys and the Languages list.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>>>().Serialize(ref writer, value.WordLanguageProbabilities, options);
                                writer.WriteRaw(GetSpan_Languages());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.Language>>().Serialize(ref writer, value.Languages, options);
                            }

                            public global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // The nested dictionary of dictionaries adds two more levels below
                                // this map, all counted against the same depth limit.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        // Key lengths 25 and 9 are distinct, so each selects a
                                        // single candidate confirmed by a full byte comparison.
                                        case 25:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_WordLanguageProbabilities().Slice(1)))
                                            {
                                                ____result.WordLanguageProbabilities = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::IxvoNo.Catalyst.Mosaik.Core.Language, double>>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                        case 9:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Languages().Slice(1)))
                                            {
                                                ____result.Languages = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.Language>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                    }

                                    // Unmatched keys, including any a stored map might hold for
                                    // the properties this formatter does not write, are skipped
                                    // here.
                                    reader.Skip();
                                }

                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Pre-encoded keys, each a string header byte followed by the key
                            /// bytes, used raw on write and after Slice(1) on read.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_WordLanguageProbabilities() { return new byte[] { 185, 87, 111, 114, 100, 76, 97, 110, 103, 117, 97, 103, 101, 80, 114, 111, 98, 97, 98, 105, 108, 105, 116, 105, 101, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Languages() { return new byte[] { 169, 76, 97, 110, 103, 117, 97, 103, 101, 115 }; }
                        }

                        /// <summary>
                        /// Reads and writes TFIDFModel as a two-pair map.
                        /// </summary>
                        internal sealed class TFIDFModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Special.TFIDFModel>
                        {

                            /// <summary>
                            /// Only DocumentCount and Word_DF are written; Embeddings and
                            /// WordCounts are not written here, and Deserialize never sets them.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Special.TFIDFModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Two must equal the number of pairs written below.
                                writer.WriteMapHeader(2);
                                writer.WriteRaw(GetSpan_DocumentCount());
                                // The int is written directly in its most compact MessagePack
                                // integer form and read back with ReadInt32, which throws if the
                                // stored value does not fit in an int.
                                writer.Write(value.DocumentCount);
                                writer.WriteRaw(GetSpan_Word_DF());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref writer, value.Word_DF, options);
                            }

                            /// <summary>
                            /// Fills a new TFIDFModel from the stored map; without a DocumentCount
                            /// key the count stays 0 and without Word_DF the dictionary stays null.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Special.TFIDFModel Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.Special.TFIDFModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        // DocumentCount has the only thirteen-byte key, so one
                                        // full byte comparison confirms it.
                                        case 13:
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_DocumentCount().Slice(1)))
                                            {
                                                ____result.DocumentCount = reader.ReadInt32();
                                                continue;
                                            }

                                            break;
                                        case 7:
                                            // The seven-byte Word_DF key fits in a single packed
                                            // chunk, so one integer comparison confirms it.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 19778424867549015UL)
                                            {
                                                ____result.Word_DF = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(ref reader, options);
                                                continue;
                                            }

                                            break;
                                    }

                                    // Keys of other lengths, or of length 13 or 7 with different
                                    // content, have their values skipped so the next key is read
                                    // in step.
                                    reader.Skip();
                                }

                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Pre-encoded keys for the two stored properties, each a string header
                            /// byte followed by the key bytes.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_DocumentCount() { return new byte[] { 173, 68, 111, 99, 117, 109, 101, 110, 116, 67, 111, 117, 110, 116 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Word_DF() { return new byte[] { 167, 87, 111, 114, 100, 95, 68, 70 }; }
                        }
                    }

                    internal partial class TopicModeling
                    {
                        internal sealed partial class LDAModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel>
                        {
                            /// <summary>
                            /// Pre-encoded keys for the LDAModel map, one per stored setting and
                            /// collection, each a string header byte followed by the key bytes,
                            /// written raw on serialize and compared after Slice(1) on read.
                            /// Changing one of these arrays changes the key its property is stored
                            /// under, so maps written earlier would not match it and that property
                            /// would load as its default.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_TrainedTime() { return new byte[] { 171, 84, 114, 97, 105, 110, 101, 100, 84, 105, 109, 101 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_VocabularyBuckets() { return new byte[] { 177, 86, 111, 99, 97, 98, 117, 108, 97, 114, 121, 66, 117, 99, 107, 101, 116, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_NumberOfTopics() { return new byte[] { 174, 78, 117, 109, 98, 101, 114, 79, 102, 84, 111, 112, 105, 99, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_AlphaSum() { return new byte[] { 168, 65, 108, 112, 104, 97, 83, 117, 109 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Beta() { return new byte[] { 164, 66, 101, 116, 97 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_SamplingStepCount() { return new byte[] { 177, 83, 97, 109, 112, 108, 105, 110, 103, 83, 116, 101, 112, 67, 111, 117, 110, 116 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_MaximumNumberOfIterations() { return new byte[] { 185, 77, 97, 120, 105, 109, 117, 109, 78, 117, 109, 98, 101, 114, 79, 102, 73, 116, 101, 114, 97, 116, 105, 111, 110, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_LikelihoodInterval() { return new byte[] { 178, 76, 105, 107, 101, 108, 105, 104, 111, 111, 100, 73, 110, 116, 101, 114, 118, 97, 108 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_MaximumTokenCountPerDocument() { return new byte[] { 188, 77, 97, 120, 105, 109, 117, 109, 84, 111, 107, 101, 110, 67, 111, 117, 110, 116, 80, 101, 114, 68, 111, 99, 117, 109, 101, 110, 116 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_MinimumTokenCountPerDocument() { return new byte[] { 188, 77, 105, 110, 105, 109, 117, 109, 84, 111, 107, 101, 110, 67, 111, 117, 110, 116, 80, 101, 114, 68, 111, 99, 117, 109, 101, 110, 116 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_NumberOfSummaryTermsPerTopic() { return new byte[] { 188, 78, 117, 109, 98, 101, 114, 79, 102, 83, 117, 109, 109, 97, 114, 121, 84, 101, 114, 109, 115, 80, 101, 114, 84, 111, 112, 105, 99 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_NumberOfBurninIterations() { return new byte[] { 184, 78, 117, 109, 98, 101, 114, 79, 102, 66, 117, 114, 110, 105, 110, 73, 116, 101, 114, 97, 116, 105, 111, 110, 115 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_MemBlockSize() { return new byte[] { 172, 77, 101, 109, 66, 108, 111, 99, 107, 83, 105, 122, 101 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_AliasMemBlockSize() { return new byte[] { 177, 65, 108, 105, 97, 115, 77, 101, 109, 66, 108, 111, 99, 107, 83, 105, 122, 101 }; }
                            /// <summary>
                            /// Key for the jagged array of integer pairs; like the others it must
                            /// stay in step with the length cases and comparisons the reader uses
                            /// for it.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_LDA_Data() { return new byte[] { 168, 76, 68, 65, 95, 68, 97, 116, 97 }; }
                            static global::System.ReadOnlySpan<byte> GetSpan_Vocabulary() { return new byte[] { 170, 86, 111, 99, 97, 98, 117, 108, 97, 114, 121 }; }
                            /// <summary>
                            /// Key for the StopWords set, stored separately from the Vocabulary
                            /// dictionary under its own name.
                            /// </summary>
                            static global::System.ReadOnlySpan<byte> GetSpan_StopWords() { return new byte[] { 169, 83, 116, 111, 112, 87, 111, 114, 100, 115 }; }
                        }
                    }
                }
            }
        }
    }
}
