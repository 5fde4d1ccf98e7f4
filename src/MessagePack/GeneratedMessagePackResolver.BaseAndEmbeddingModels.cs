/*
 * Converts Catalyst model objects and FastText embedding types to and from MessagePack, with one
 * formatter class per type nested under the resolver along a path that mirrors the target type's
 * namespace. Most model classes are written as maps keyed by property name. On write, each key
 * comes from a precomputed byte span. On read, a key is matched first by its length and then by a
 * byte comparison or packed-integer comparison. Lookups, Entry and Line are instead written as
 * fixed-order arrays and rebuilt through a constructor, and the three enum formatters write the
 * enum as a plain int. Each nested value is handled by the formatter that options.Resolver
 * supplies, and each map or array reader pairs DepthStep with a matching Depth decrement.
 */
#pragma warning disable 219, 612, 618
#nullable enable

namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Models
                {
                    internal partial class Base
                    {
                        internal sealed partial class AveragePerceptronDependencyParserModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel>
                        {

                            /// <summary>
                            /// Builds the model from a map by creating it empty and then assigning
                            /// each property whose key it recognizes. A key is recognized by
                            /// dispatching on its byte length and then comparing the key's bytes.
                            /// Property values are decoded by the resolver's formatter for the
                            /// property type, so nested types follow their own formatter rules.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token stands for a null reference, so the reader consumes
                                // it and the method returns null without touching depth.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep increments the reader's nesting depth and enforces the
                                // depth limit from options.Security, which stops deeply nested
                                // input before it recurses further; the decrement before the
                                // return undoes it.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The header gives the number of key/value pairs. Each loop pass
                                // must consume exactly one key and one value, or the reader falls
                                // out of step with the stream.
                                var length = reader.ReadMapHeader();
                                // The object is created before any key is read. Keys that never
                                // appear keep whatever the parameterless constructor set, and a
                                // key that appears twice is assigned twice, so the later value
                                // wins.
                                var ____result = new global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel();

                                for (int i = 0; i < length; i++)
                                {
                                    // The key is taken as its raw UTF-8 bytes rather than as a
                                    // string, so matching it allocates nothing.
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);

                                    // Switching on the byte length first means only keys of a
                                    // plausible length get a content comparison; every other
                                    // length drops straight to the skip below.
                                    switch (stringKey.Length)
                                    {
                                        case 11:
                                        {
                                            // GetKey packs up to eight bytes of the span into a
                                            // ulong and advances the span past them. An 11-byte
                                            // key is therefore checked as an 8-byte chunk here and
                                            // a 3-byte chunk in the second call.
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            // The && means the second GetKey runs only when the
                                            // first chunk matched. Because of this, the span is
                                            // still advanced by only eight bytes when the next
                                            // comparison checks its own first chunk.
                                            if (key == 6081096921745814100UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 6647145UL)
                                            {
                                                ____result.TrainedTime = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                                                // The continue skips the reader.Skip at the end of
                                                // the loop body; without it, the value just read
                                                // would be followed by skipping the next key, which
                                                // would desynchronise the map.
                                                continue;
                                            }
                                            if (key == 7011034212587564617UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7103842UL)
                                            {
                                                ____result.Index2Label = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, string>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            // A key of the right length but the wrong content
                                            // breaks out of the switch, so its value is skipped
                                            // like that of any unknown key.
                                            break;
                                        }

                                        case 7:
                                        {
                                            // A 7-byte key fits inside a single GetKey chunk, so
                                            // one packed comparison decides each candidate.
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            if (key == 32491047111385921UL)
                                            {
                                                ____result.Actions = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, string>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            if (key == 32497614082106711UL)
                                            {
                                                // Weights is read here as a ConcurrentDictionary,
                                                // whereas the tagger and sentence formatters read
                                                // their Weights as a Dictionary.
                                                ____result.Weights = formatterResolver.GetFormatterWithVerify<global::System.Collections.Concurrent.ConcurrentDictionary<int, float[]>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        }

                                        case 12:
                                            // Slice(1) drops the span's first byte, so the
                                            // comparison covers only the key's own bytes, which
                                            // are what ReadStringSpan returned; the full span is
                                            // the form that WriteRaw would emit.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Action2Index().Slice(1)))
                                            {
                                                ____result.Action2Index = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, int>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 10:
                                            // Same byte-comparison scheme as the 12-byte case,
                                            // applied to the one 10-byte key this reader knows.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Index2Move().Slice(1)))
                                            {
                                                ____result.Index2Move = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                    }

                                    // The value of any unrecognized key is skipped whole,
                                    // including nested maps or arrays, so extra fields in the
                                    // input do not stop the read.
                                    reader.Skip();
                                }

                                // Restores the depth raised by DepthStep; returning without this
                                // would count this object against the limit for the rest of the
                                // read.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes and reads the tagger model as a two-entry map keyed by property
                        /// name, using the same key-matching scheme as the other map formatters.
                        /// </summary>
                        internal sealed class AveragePerceptronTaggerModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel>
                        {

                            /// <summary>
                            /// A null model is written as nil, which the matching Deserialize turns
                            /// back into null.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The header count must equal the number of key/value pairs
                                // written below; adding or removing a property means changing this
                                // number too, or readers will misparse what follows.
                                writer.WriteMapHeader(2);

                                // WriteRaw copies the span verbatim, so the span holds the key
                                // already encoded. Deserialize compares the same span after
                                // Slice(1).
                                writer.WriteRaw(GetSpan_Weights());
                                // Weights is written through the resolver's Dictionary<int,
                                // float[]> formatter; the value must directly follow its key for
                                // the map to stay paired.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, float[]>>().Serialize(ref writer, value.Weights, options);

                                writer.WriteRaw(GetSpan_TokenToSingleTag());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Serialize(ref writer, value.TokenToSingleTag, options);
                            }

                            /// <summary>
                            /// Mirrors Serialize. It reads the map, fills a new model by key, and
                            /// skips unknown keys and their values, so input with extra or missing
                            /// keys still loads.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);

                                    switch (stringKey.Length)
                                    {
                                        case 7:
                                            // A 7-byte key fits in one GetKey chunk; the constant
                                            // is the same one the other Weights readers test
                                            // against.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 32497614082106711UL)
                                            {
                                                ____result.Weights = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, float[]>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;

                                        case 16:
                                            // The span is 17 bytes long, so Slice(1) leaves 16,
                                            // which is why this comparison sits under the 16-byte
                                            // case.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_TokenToSingleTag().Slice(1)))
                                            {
                                                ____result.TokenToSingleTag = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, int>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                    }

                                    // Reached on an unknown length or a failed comparison; the
                                    // skipped value keeps the loop aligned on the next key.
                                    reader.Skip();
                                }

                                // Undoes the DepthStep taken at the start of this read.
                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Private copy of the Weights key bytes, used whole by WriteRaw and
                            /// from index 1 in the comparison.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_Weights() => new byte[8] { 167, 87, 101, 105, 103, 104, 116, 115 };

                            /// <summary>
                            /// Key bytes for TokenToSingleTag, shared by the writer and the reader
                            /// in the same way as the Weights span.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_TokenToSingleTag() => new byte[17] { 176, 84, 111, 107, 101, 110, 84, 111, 83, 105, 110, 103, 108, 101, 84, 97, 103 };
                        }

                        /// <summary>
                        /// Stores Lookups as a four-element array ordered by position instead of a
                        /// keyed map. Field order is therefore the contract between Serialize and
                        /// Deserialize.
                        /// </summary>
                        internal sealed class LookupsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.Lookups>
                        {

                            /// <summary>
                            /// Writes nil for a null Lookups; otherwise it writes the four fields
                            /// in a fixed order that the reader's case numbers rely on.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.Lookups value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The element count of 4 and the order Name, Language, Cache,
                                // Entries must line up with cases 0 to 3 in Deserialize;
                                // reordering either side swaps fields on read.
                                writer.WriteArrayHeader(4);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
                                // Language goes through whatever formatter the resolver supplies
                                // for that type, so its encoding is decided outside this class.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Serialize(ref writer, value.Language, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Cache, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>>().Serialize(ref writer, value.Entries, options);
                            }

                            /// <summary>
                            /// Reads the array into locals and only then calls the Lookups
                            /// constructor, because the values are passed as constructor arguments.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.Base.Lookups Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The array may hold fewer than four elements, in which case the
                                // unread fields stay at their defaults, or more, in which case the
                                // extras are skipped.
                                var length = reader.ReadArrayHeader();

                                // The locals start at default values so that a short array still
                                // yields constructor arguments; for example, a two-element array
                                // leaves Cache and Entries null.
                                var __Name__ = default(string);
                                var __Language__ = default(global::IxvoNo.Catalyst.Mosaik.Core.Language);
                                var __Cache__ = default(string);
                                var __Entries__ = default(global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Language__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Cache__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Entries__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.Models.Base.Lookups.Entry>>().Deserialize(ref reader, options);
                                            break;
                                        // Elements beyond index 3 are skipped one by one, so
                                        // longer arrays still parse.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }
                                // The constructor runs after the loop, so every argument it
                                // receives is either a decoded value or the default set above.
                                var ____result = new global::IxvoNo.Catalyst.Models.Base.Lookups(__Name__, __Language__, __Cache__, __Entries__);
                                // Balances the DepthStep at the start of this read.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Handles NeuralyzerModel as a five-entry map of pattern dictionaries and
                        /// a tag list, keyed by property name.
                        /// </summary>
                        internal sealed class NeuralyzerModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel>
                        {

                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Five pairs follow; this count has to stay in step with the
                                // WriteRaw and Serialize pairs below.
                                writer.WriteMapHeader(5);

                                writer.WriteRaw(GetSpan_UncaptureTags());
                                // Each key's raw span is written immediately before its value,
                                // which keeps the map's key/value pairing in order.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref writer, value.UncaptureTags, options);

                                writer.WriteRaw(GetSpan_RemovePatternPerEntityType());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Serialize(ref writer, value.RemovePatternPerEntityType, options);

                                writer.WriteRaw(GetSpan_AddPatternPerEntityType());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Serialize(ref writer, value.AddPatternPerEntityType, options);

                                writer.WriteRaw(GetSpan_ApproximateRemovePatternPerEntityType());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Serialize(ref writer, value.ApproximateRemovePatternPerEntityType, options);

                                writer.WriteRaw(GetSpan_ApproximateAddPatternPerEntityType());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Serialize(ref writer, value.ApproximateAddPatternPerEntityType, options);
                            }

                            public global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }
                                // Depth is raised only after the nil check, so a null model costs
                                // no depth.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                // Properties absent from the input keep the values set by the
                                // parameterless constructor.
                                var ____result = new global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Each of the five keys has a distinct length here, so the
                                    // length alone picks a single candidate, and one byte
                                    // comparison confirms it.
                                    switch (stringKey.Length)
                                    {
                                        case 13:
                                            // The UncaptureTags span is 14 bytes; Slice(1) leaves
                                            // 13, matching this case.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_UncaptureTags().Slice(1)))
                                            {
                                                ____result.UncaptureTags = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 26:
                                            // The span is 27 bytes; Slice(1) leaves 26.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RemovePatternPerEntityType().Slice(1)))
                                            {
                                                ____result.RemovePatternPerEntityType = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 23:
                                            // The span is 24 bytes; Slice(1) leaves 23.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AddPatternPerEntityType().Slice(1)))
                                            {
                                                ____result.AddPatternPerEntityType = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 37:
                                            // This span has two leading bytes before the key, so
                                            // Slice(2) is used: 39 - 2 = 37, matching the case.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ApproximateRemovePatternPerEntityType().Slice(2)))
                                            {
                                                ____result.ApproximateRemovePatternPerEntityType = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 34:
                                            // As with the other long key, the span has two leading
                                            // bytes, and 36 - 2 = 34.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ApproximateAddPatternPerEntityType().Slice(2)))
                                            {
                                                ____result.ApproximateAddPatternPerEntityType = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                    }

                                    // Unmatched keys and their values are dropped here, which
                                    // keeps later pairs aligned.
                                    reader.Skip();
                                }

                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Each span is used whole by WriteRaw and, minus its leading bytes, by
                            /// the length-matched comparison in Deserialize; its length and the
                            /// Slice offset together fix which case it belongs to.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_UncaptureTags() => new byte[14] { 173, 85, 110, 99, 97, 112, 116, 117, 114, 101, 84, 97, 103, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_RemovePatternPerEntityType() => new byte[27] { 186, 82, 101, 109, 111, 118, 101, 80, 97, 116, 116, 101, 114, 110, 80, 101, 114, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_AddPatternPerEntityType() => new byte[24] { 183, 65, 100, 100, 80, 97, 116, 116, 101, 114, 110, 80, 101, 114, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ApproximateRemovePatternPerEntityType() => new byte[39] { 217, 37, 65, 112, 112, 114, 111, 120, 105, 109, 97, 116, 101, 82, 101, 109, 111, 118, 101, 80, 97, 116, 116, 101, 114, 110, 80, 101, 114, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ApproximateAddPatternPerEntityType() => new byte[36] { 217, 34, 65, 112, 112, 114, 111, 120, 105, 109, 97, 116, 101, 65, 100, 100, 80, 97, 116, 116, 101, 114, 110, 80, 101, 114, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 };
                        }

                        /// <summary>
                        /// Handles SentenceDetectorModel as a two-entry map holding a training time
                        /// and a weight table.
                        /// </summary>
                        internal sealed class SentenceDetectorModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel>
                        {

                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The count of 2 covers the TrainedTime and Weights pairs below;
                                // it must change with them.
                                writer.WriteMapHeader(2);

                                writer.WriteRaw(GetSpan_TrainedTime());
                                // TrainedTime is encoded by the resolver's DateTime formatter, and
                                // Deserialize reads it back with the same formatter type.
                                formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.TrainedTime, options);

                                writer.WriteRaw(GetSpan_Weights());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, float[]>>().Serialize(ref writer, value.Weights, options);
                            }

                            public global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                // Built empty and then filled by key, so a map missing either key
                                // yields a model with that property at its constructed value.
                                var ____result = new global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);

                                    switch (stringKey.Length)
                                    {
                                        case 11:
                                            // The TrainedTime span is 12 bytes; Slice(1) leaves
                                            // 11, which is why this sits under case 11.
                                            if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_TrainedTime().Slice(1)))
                                            {
                                                ____result.TrainedTime = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                        case 7:
                                            // The single-chunk packed comparison for the 7-byte
                                            // Weights key, with the same constant as the tagger's
                                            // reader.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 32497614082106711UL)
                                            {
                                                ____result.Weights = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, float[]>>().Deserialize(ref reader, options);
                                                continue;
                                            }
                                            break;
                                    }

                                    reader.Skip();
                                }

                                // Undoes this read's DepthStep before handing back the model.
                                reader.Depth--;
                                return ____result;
                            }

                            private static global::System.ReadOnlySpan<byte> GetSpan_TrainedTime() => new byte[12] { 171, 84, 114, 97, 105, 110, 101, 100, 84, 105, 109, 101 };

                            /// <summary>
                            /// Private copy of the same Weights key bytes the tagger formatter
                            /// holds, used both for writing and for comparison from index 1.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_Weights() => new byte[8] { 167, 87, 101, 105, 103, 104, 116, 115 };
                        }
                    }

                    internal partial class Embeddings
                    {

                        public Embeddings()
                        {
                        }

                        internal partial class FastText
                        {
                            public FastText()
                            {
                            }

                            /// <summary>
                            /// Stores VectorizerTrainingData as a one-entry map whose only known
                            /// key holds the list of lines.
                            /// </summary>
                            internal sealed class VectorizerTrainingDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData>
                            {

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var formatterResolver = options.Resolver;
                                    // Exactly one pair is written, so the header count is 1.
                                    writer.WriteMapHeader(1);

                                    writer.WriteRaw(GetSpan_Lines());
                                    // The list's elements are written by the resolver's formatter
                                    // for Line, which is the LineFormatter below when that
                                    // resolver supplies it.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line>>().Serialize(ref writer, value.Lines, options);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // Although only one key is written, the reader loops over
                                    // however many pairs the header declares, so extra pairs are
                                    // tolerated.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // With a single known key, no switch is needed: the length
                                        // test runs first, and the && ensures GetKey only sees
                                        // 5-byte keys, which fit in one chunk.
                                        if (stringKey.Length == 5 && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495622973772UL)
                                        {
                                            ____result.Lines = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line>>().Deserialize(ref reader, options);
                                            continue;
                                        }

                                        // Any other key has its value skipped so the next
                                        // iteration starts on a key.
                                        reader.Skip();
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }

                                /// <summary>
                                /// 6 bytes in all; the comparison in Deserialize is made on the
                                /// packed form of the 5 key bytes.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Lines() => new byte[6] { 165, 76, 105, 110, 101, 115 };
                            }

                            /// <summary>
                            /// Handles Entry as a five-element positional array whose values are
                            /// passed to Entry's constructor on read.
                            /// </summary>
                            internal sealed class EntryFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>
                            {

                                /// <summary>
                                /// There is no null branch: the fields are written directly, so the
                                /// array always has five elements.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry value, global::MessagePack.MessagePackSerializerOptions options)
                                {

                                    var formatterResolver = options.Resolver;
                                    // Position order Word, Count, Type, POS, Language must match
                                    // cases 0 to 4 in Deserialize.
                                    writer.WriteArrayHeader(5);
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Word, options);
                                    // Count is written as an integer without going through the
                                    // resolver, and read back with ReadInt64.
                                    writer.Write(value.Count);
                                    formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType>().Serialize(ref writer, value.Type, options);
                                    formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Serialize(ref writer, value.POS, options);
                                    formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Serialize(ref writer, value.Language, options);
                                }

                                /// <summary>
                                /// Mirrors the array layout of Serialize; missing trailing
                                /// positions keep their defaults, and extra positions are skipped.
                                /// </summary>
                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // Nil has no meaning for this type, so instead of returning a
                                    // value the read fails with InvalidOperationException.
                                    if (reader.TryReadNil())
                                        throw new global::System.InvalidOperationException("typecode is null, struct not supported");

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();

                                    var __Word__ = default(string);
                                    // Count defaults to 0 if the array stops before position 1.
                                    var __Count__ = default(long);
                                    var __Type__ = default(global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType);
                                    var __Pos__ = default(global::IxvoNo.Catalyst.Base.PartOfSpeech);
                                    var __Language__ = default(global::IxvoNo.Catalyst.Mosaik.Core.Language);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                __Word__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // ReadInt64 accepts any MessagePack integer that
                                                // fits in a long, whatever width the writer chose.
                                                __Count__ = reader.ReadInt64();
                                                break;
                                            case 2:
                                                __Type__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                __Pos__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Deserialize(ref reader, options);
                                                break;
                                            case 4:
                                                __Language__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Deserialize(ref reader, options);
                                                break;
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }
                                    // The constructor is called once all positions have been read,
                                    // with defaults for any that were missing; for example, a
                                    // one-element array gives Count 0 and default Type, POS and
                                    // Language.
                                    var ____result = new global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry(__Word__, __Count__, __Type__, __Pos__, __Language__);
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Handles Line as a two-element array of int arrays that is passed to
                            /// Line's constructor on read.
                            /// </summary>
                            internal sealed class LineFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line>
                            {

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line value, global::MessagePack.MessagePackSerializerOptions options)
                                {

                                    var formatterResolver = options.Resolver;
                                    // Position 0 is EntryIndexes and position 1 is Labels;
                                    // Deserialize reads them back in that order.
                                    writer.WriteArrayHeader(2);
                                    formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref writer, value.EntryIndexes, options);
                                    formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref writer, value.Labels, options);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // As with Entry, a nil token is rejected with
                                    // InvalidOperationException rather than returned.
                                    if (reader.TryReadNil())
                                        throw new global::System.InvalidOperationException("typecode is null, struct not supported");

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();

                                    // Both arrays stay null if the input array is too short to
                                    // reach them.
                                    var __EntryIndexes__ = default(int[]);
                                    var __Labels__ = default(int[]);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                __EntryIndexes__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                __Labels__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(ref reader, options);
                                                break;
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }
                                    // Both arrays are passed in the order the constructor takes
                                    // them, with null for any position the input lacked.
                                    var ____result = new global::IxvoNo.Catalyst.Models.Embeddings.FastText.Line(__EntryIndexes__, __Labels__);
                                    // Balances this read's DepthStep.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Writes EntryType as its value cast to int and reads it back by
                            /// casting the int.
                            /// </summary>
                            internal sealed class EntryTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType>
                            {

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // No range check is made: any int read is cast back, including
                                    // values that are not named members of EntryType.
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.FastText.EntryType)reader.ReadInt32();
                                }
                            }

                            /// <summary>
                            /// Writes and reads LossType as a plain int, with the same unchecked
                            /// cast on read as EntryType.
                            /// </summary>
                            internal sealed class LossTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType>
                            {

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType)reader.ReadInt32();
                                }
                            }

                            internal sealed partial class ModelTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType>
                            {

                                /// <summary>
                                /// Writes ModelType as its value cast to int, with no map, array or
                                /// nil wrapper.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                /// <summary>
                                /// Casts whatever int is read straight to ModelType, so unnamed
                                /// values pass through unchanged.
                                /// </summary>
                                public global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType)reader.ReadInt32();
                                }
                            }
                        }

                    }

                }

            }

        }

    }

}

#pragma warning restore 168, 219, 414, 618, 612, 863
