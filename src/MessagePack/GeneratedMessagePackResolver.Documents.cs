/*
 * Converts several text-analysis types to and from MessagePack and back: an LDA topic model,
 * documents, pipeline data, tokens, entity records, a tokenization exception and two enums. The
 * model and pipeline data are written as maps keyed by raw string names, so readers look fields up
 * by key and skip unknown ones. The other records are written as fixed-position arrays, so readers
 * fill fields by index and must keep the exact element order used by the writer. The enums travel
 * as plain 32-bit integers. Nested values of other types are handed to formatters found through
 * options.Resolver, so those formatters must be resolvable at run time. Every record reader
 * brackets its work with options.Security.DepthStep and a matching Depth decrement, which limits
 * how deeply nested input can recurse.
 */
using MessagePack;
using MessagePack.Internal;
using System;
using System.Buffers;

namespace MessagePack
{
    using global::System;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Models
                {
                    internal partial class TopicModeling
                    {
                        internal sealed partial class LDAModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel>
                        {
                            /// <summary>
                            /// Writes the model as a 17-entry map in which each key is emitted as a
                            /// prebuilt byte span and followed at once by its value, so each key
                            /// must be directly followed by exactly one value.
                            /// </summary>
                            public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null model becomes a single nil token, and the matching reader
                                // turns that nil back into null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies formatters for the DateTime, jagged-array,
                                // dictionary and set fields; primitive fields skip it and go
                                // straight to the writer.
                                var formatterResolver = options.Resolver;

                                // This count must equal the number of key/value pairs written
                                // below (17). If a field is added or removed without changing it,
                                // readers will misalign and treat values as keys.
                                writer.WriteMapHeader(17);
                                // WriteRaw copies the stored key bytes unchanged, so each span
                                // must already hold a complete encoded string: a header byte
                                // followed by the name, which is why the reader compares against
                                // Slice(1).
                                writer.WriteRaw(GetSpan_TrainedTime());
                                formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.TrainedTime, options);
                                writer.WriteRaw(GetSpan_VocabularyBuckets());
                                // Integers are written in MessagePack's compact integer form, and
                                // the reader's ReadInt32 accepts any integer encoding whose value
                                // fits in an int.
                                writer.Write(value.VocabularyBuckets);
                                writer.WriteRaw(GetSpan_NumberOfTopics());
                                writer.Write(value.NumberOfTopics);
                                writer.WriteRaw(GetSpan_AlphaSum());
                                writer.Write(value.AlphaSum);
                                writer.WriteRaw(GetSpan_Beta());
                                writer.Write(value.Beta);
                                writer.WriteRaw(GetSpan_SamplingStepCount());
                                writer.Write(value.SamplingStepCount);
                                writer.WriteRaw(GetSpan_MaximumNumberOfIterations());
                                writer.Write(value.MaximumNumberOfIterations);
                                writer.WriteRaw(GetSpan_LikelihoodInterval());
                                writer.Write(value.LikelihoodInterval);
                                writer.WriteRaw(GetSpan_MaximumTokenCountPerDocument());
                                writer.Write(value.MaximumTokenCountPerDocument);
                                writer.WriteRaw(GetSpan_MinimumTokenCountPerDocument());
                                writer.Write(value.MinimumTokenCountPerDocument);
                                writer.WriteRaw(GetSpan_NumberOfSummaryTermsPerTopic());
                                writer.Write(value.NumberOfSummaryTermsPerTopic);
                                writer.WriteRaw(GetSpan_NumberOfBurninIterations());
                                writer.Write(value.NumberOfBurninIterations);
                                // MemBlockSize and AliasMemBlockSize are written as 64-bit values
                                // and read back with ReadInt64; changing either property's type
                                // means changing both sides.
                                writer.WriteRaw(GetSpan_MemBlockSize());
                                writer.Write(value.MemBlockSize);
                                writer.WriteRaw(GetSpan_AliasMemBlockSize());
                                writer.Write(value.AliasMemBlockSize);
                                writer.WriteRaw(GetSpan_LDA_Data());
                                // The jagged array of key/value pairs goes through a resolver
                                // formatter; a null LDA_Data becomes whatever that formatter
                                // writes for null.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.KeyValuePair<int, int>[][]>().Serialize(ref writer, value.LDA_Data, options);
                                writer.WriteRaw(GetSpan_Vocabulary());
                                // The vocabulary is a concurrent dictionary from int id to string,
                                // serialized by the resolver's formatter for that exact type.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Concurrent.ConcurrentDictionary<int, string>>().Serialize(ref writer, value.Vocabulary, options);
                                writer.WriteRaw(GetSpan_StopWords());
                                // Stop words are kept as a set of unsigned ints rather than
                                // strings.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<uint>>().Serialize(ref writer, value.StopWords, options);
                            }

                            /// <summary>
                            /// Builds an LDAModel with its parameterless constructor, then sets
                            /// properties as their keys turn up. Key order in the stream does not
                            /// matter, unknown keys are skipped, absent keys keep the constructor's
                            /// defaults, and a key that appears twice ends with the later value.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token in place of the map returns null, which mirrors the
                                // null branch of Serialize.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises the reader's nesting depth and throws once the
                                // configured maximum is passed; the Depth decrement before return
                                // must pair with it on every normal exit.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The map header gives the number of key/value pairs, and the loop
                                // below reads exactly that many keys, whatever the writer's count
                                // was.
                                var length = reader.ReadMapHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel();

                                // Each pass reads one key, then either reads its value into a
                                // property or skips the value, so the stream stays aligned on the
                                // next key.
                                for (int i = 0; i < length; i++)
                                {
                                    // The key is read as a span over its raw string bytes without
                                    // building a string; its length drives the first dispatch
                                    // step.
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    var keyLength = stringKey.Length;
                                    // Dispatch runs in two stages: first by byte length, then by
                                    // comparing contents. Lengths held by only one known key go
                                    // straight to a full comparison; lengths shared by several
                                    // keys first switch on an 8-byte prefix value.
                                    switch (keyLength)
                                    {
                                        // Unknown lengths land here, and every failed comparison
                                        // jumps here through goto FAIL. Skip moves past the whole
                                        // value, nested structures included, so an unrecognized
                                        // key never desynchronizes the reader.
                                        default:
                                        FAIL:
                                            reader.Skip();
                                            continue;
                                        case 11:
                                            // Slice(1) drops the stored span's leading header
                                            // byte, leaving only the name bytes to compare with
                                            // the key read from the stream.
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_TrainedTime().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            // TrainedTime is read back with the same resolver
                                            // formatter used by Serialize, so both sides agree on
                                            // the DateTime encoding.
                                            ____result.TrainedTime = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                                            continue;
                                        // Three known keys share a length of 17, so the first
                                        // eight bytes are turned into a ulong to tell them apart
                                        // before the rest is checked.
                                        case 17:
                                            // GetKey reads up to eight bytes as a little-endian
                                            // ulong and advances stringKey past them, so
                                            // afterwards stringKey holds only the remaining bytes.
                                            var stringKey_17 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (stringKey_17)
                                            {
                                                default: goto FAIL;
                                                case 7020114984564911958UL:
                                                    // Slice(9) skips the header byte plus the eight
                                                    // bytes GetKey has already matched, so only the last
                                                    // 9 bytes of a 17-byte name are compared. A key that
                                                    // shares the prefix but differs later still falls to
                                                    // FAIL.
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_VocabularyBuckets().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    // A stored value that does not fit in an int makes
                                                    // ReadInt32 throw instead of truncating.
                                                    ____result.VocabularyBuckets = reader.ReadInt32();
                                                    continue;
                                                case 7453010347808350547UL:
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_SamplingStepCount().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    ____result.SamplingStepCount = reader.ReadInt32();
                                                    continue;
                                                case 7882791880732798017UL:
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AliasMemBlockSize().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    // AliasMemBlockSize is read as a 64-bit integer,
                                                    // which matches the long written by Serialize.
                                                    ____result.AliasMemBlockSize = reader.ReadInt64();
                                                    continue;
                                            }

                                        case 14:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_NumberOfTopics().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            ____result.NumberOfTopics = reader.ReadInt32();
                                            continue;
                                        // Two known keys are 8 bytes long. GetKey consumes all
                                        // eight bytes, so the ulong alone identifies the key and
                                        // no further comparison with a span is needed.
                                        case 8:
                                            var stringKey_8 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (stringKey_8)
                                            {
                                                default: goto FAIL;
                                                case 7022344665261229132UL:
                                                    // LDA_Data uses the resolver's formatter for a
                                                    // jagged array of int pairs, the same one Serialize
                                                    // uses.
                                                    ____result.LDA_Data = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.KeyValuePair<int, int>[][]>().Deserialize(ref reader, options);
                                                    continue;
                                                case 7887302000238423105UL:
                                                    // AlphaSum and Beta are single-precision floats,
                                                    // read with ReadSingle to match writer.Write(float).
                                                    ____result.AlphaSum = reader.ReadSingle();
                                                    continue;
                                            }

                                        // The 4-byte key fits wholly inside one GetKey value, so a
                                        // single ulong equality check replaces the span
                                        // comparison.
                                        case 4:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1635018050UL)
                                            {
                                                goto FAIL;
                                            }

                                            ____result.Beta = reader.ReadSingle();
                                            continue;
                                        case 25:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MaximumNumberOfIterations().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            ____result.MaximumNumberOfIterations = reader.ReadInt32();
                                            continue;
                                        case 18:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_LikelihoodInterval().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            ____result.LikelihoodInterval = reader.ReadInt32();
                                            continue;
                                        case 28:
                                            // Three 28-byte keys share this length. Their 8-byte
                                            // prefixes differ, so the ulong picks one candidate
                                            // and Slice(9) then checks the remaining 20 bytes.
                                            var stringKey_28 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (stringKey_28)
                                            {
                                                default: goto FAIL;
                                                case 6083647784428790093UL:
                                                    // After GetKey, stringKey is 20 bytes long, and the
                                                    // slice is 28 + 1 − 9 = 20 bytes, so SequenceEqual
                                                    // compares spans of equal length.
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MaximumTokenCountPerDocument().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    ____result.MaximumTokenCountPerDocument = reader.ReadInt32();
                                                    continue;
                                                case 6083647784428136781UL:
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MinimumTokenCountPerDocument().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    ____result.MinimumTokenCountPerDocument = reader.ReadInt32();
                                                    continue;
                                                case 7372236894797395278UL:
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_NumberOfSummaryTermsPerTopic().Slice(9)))
                                                    {
                                                        goto FAIL;
                                                    }

                                                    ____result.NumberOfSummaryTermsPerTopic = reader.ReadInt32();
                                                    continue;
                                            }

                                        // A 24-byte key has only one candidate, so it skips GetKey
                                        // and compares the full name after the header byte.
                                        case 24:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_NumberOfBurninIterations().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            ____result.NumberOfBurninIterations = reader.ReadInt32();
                                            continue;
                                        // MemBlockSize is the one 12-byte key; its value is a long
                                        // and so is read with ReadInt64.
                                        case 12:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MemBlockSize().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            ____result.MemBlockSize = reader.ReadInt64();
                                            continue;
                                        case 10:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Vocabulary().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            // The vocabulary dictionary is rebuilt by the
                                            // resolver's formatter and replaces the property
                                            // wholesale rather than merging into an existing
                                            // instance.
                                            ____result.Vocabulary = formatterResolver.GetFormatterWithVerify<global::System.Collections.Concurrent.ConcurrentDictionary<int, string>>().Deserialize(ref reader, options);
                                            continue;
                                        case 9:
                                            if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_StopWords().Slice(1)))
                                            {
                                                goto FAIL;
                                            }

                                            // Stop words are restored as a HashSet of uint through
                                            // the resolver, matching Serialize.
                                            ____result.StopWords = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<uint>>().Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Depth goes back down only on normal completion; if a read
                                // throws, the exception propagates with depth still raised.
                                reader.Depth--;
                                return ____result;
                            }
                        }
                    }
                }

                internal partial class Base
                {
                    /// <summary>
                    /// Stores Document as a 9-element array whose positions are fixed, so the order
                    /// in Serialize and the indices in Deserialize must always match.
                    /// </summary>
                    internal sealed class DocumentFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.Document>
                    {
                        /// <summary>
                        /// Writes Language, Value, TokensData, SpanBounds, Metadata, UID, Labels,
                        /// EntityData and TokenMetadata in that order, each through its resolver
                        /// formatter.
                        /// </summary>
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.Document value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // A null document is written as nil and read back as null.
                            if (value == null) 
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // The header count of 9 must match the number of values written after
                            // it; a mismatch shifts every later element for the reader.
                            writer.WriteArrayHeader(9);
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Serialize(ref writer, value.Language, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Value, options);
                            // Token data is a list of lists, an outer list per span whose inner
                            // list holds TokenData entries, serialized by TokenDataFormatter via
                            // the resolver.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>>>().Serialize(ref writer, value.TokensData, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int[]>>().Serialize(ref writer, value.SpanBounds, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.Metadata, options);
                            // UID128 has its own resolver formatter and is written at position 5.
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.UID.UID128>().Serialize(ref writer, value.UID, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref writer, value.Labels, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>>>().Serialize(ref writer, value.EntityData, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.Dictionary<string, string>>>().Serialize(ref writer, value.TokenMetadata, options);
                        }

                        /// <summary>
                        /// Reads into local variables first and calls the Document constructor at
                        /// the end, because the values are passed as constructor arguments rather
                        /// than set afterwards.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.Document Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }
                            // Raises nesting depth before reading any elements; the decrement
                            // after construction balances it.
                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            // The array length from the stream, not the constant 9, bounds the
                            // loop. For example, with 7 elements, indices 0 to 6 fill Language
                            // through Labels, and EntityData and TokenMetadata reach the
                            // constructor as null.
                            var length = reader.ReadArrayHeader();
                            // Every local starts at its type's default, so any element absent from
                            // a shorter array is passed on as null or zero.
                            var __TokensData__ = default(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>>);
                            var __SpanBounds__ = default(global::System.Collections.Generic.List<int[]>);
                            var __EntityData__ = default(global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>>);
                            var __TokenMetadata__ = default(global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.Dictionary<string, string>>);
                            var __Language__ = default(global::IxvoNo.Catalyst.Mosaik.Core.Language);
                            var __Value__ = default(string);
                            var __Metadata__ = default(global::System.Collections.Generic.Dictionary<string, string>);
                            var __UID__ = default(global::IxvoNo.Catalyst.UID.UID128);
                            var __Labels__ = default(global::System.Collections.Generic.List<string>);

                            // The loop index picks the field, so element i must always mean the
                            // same field the writer put at position i.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __Language__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        __Value__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        __TokensData__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.TokenData>>>().Deserialize(ref reader, options);
                                        break;
                                    case 3:
                                        __SpanBounds__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int[]>>().Deserialize(ref reader, options);
                                        break;
                                    case 4:
                                        __Metadata__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                        break;
                                    case 5:
                                        __UID__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.UID.UID128>().Deserialize(ref reader, options);
                                        break;
                                    case 6:
                                        __Labels__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        __EntityData__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Base.EntityType>>>().Deserialize(ref reader, options);
                                        break;
                                    case 8:
                                        __TokenMetadata__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.Dictionary<string, string>>>().Deserialize(ref reader, options);
                                        break;
                                    // Indices 9 and higher are skipped, so an 11-element array
                                    // still yields a document, with elements 9 and 10 ignored.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The constructor takes the arguments in this order, which differs
                            // from the order in which the locals are declared above.
                            var ____result = new global::IxvoNo.Catalyst.Base.Document(__Language__, __Value__, __TokensData__, __SpanBounds__, __Metadata__, __UID__, __Labels__, __EntityData__, __TokenMetadata__);
                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Stores PipelineData as a one-entry string-keyed map, so new keys can be
                    /// added without breaking readers that skip unknown ones.
                    /// </summary>
                    internal sealed class PipelineDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.PipelineData>
                    {
                        /// <summary>
                        /// Holds the raw encoded key: a leading header byte followed by 9 name
                        /// bytes, giving the 1 + 9 array size. Serialize writes it as-is, and
                        /// Deserialize compares against Slice(1).
                        /// </summary>
                        static global::System.ReadOnlySpan<byte> GetSpan_Processes() => new byte[1 + 9] { 169, 80, 114, 111, 99, 101, 115, 115, 101, 115 };

                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.PipelineData value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null) 
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // The map holds one pair, the Processes key and its list.
                            writer.WriteMapHeader(1);
                            writer.WriteRaw(GetSpan_Processes());
                            // Processes is a list of StoredObjectInfo, serialized by whatever
                            // formatter the resolver returns for that list type.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>>().Serialize(ref writer, value.Processes, options);
                        }

                        /// <summary>
                        /// Creates PipelineData with its parameterless constructor, then sets
                        /// Processes only if the matching key is found; otherwise Processes keeps
                        /// its constructor default.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.PipelineData Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadMapHeader();
                            var ____result = new global::IxvoNo.Catalyst.Base.PipelineData();

                            for (int i = 0; i < length; i++)
                            {
                                var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                // Only a 9-byte key can match, so every other length jumps
                                // straight to the skip branch.
                                switch (stringKey.Length)
                                {
                                    // Unknown or mismatched keys have their values skipped so the
                                    // next pass starts at a key.
                                    default:
                                    FAIL:
                                        reader.Skip();
                                        continue;
                                    case 9:
                                        // Slice(1) drops the stored header byte so that only the 9
                                        // name bytes are compared with the key read.
                                        if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Processes().Slice(1)))
                                        {
                                            goto FAIL;
                                        }

                                        // A repeated Processes key replaces the earlier list, so
                                        // the last one in the stream wins.
                                        ____result.Processes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>>().Deserialize(ref reader, options);
                                        continue;
                                }
                            }

                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Stores SingleToken as a 9-element positional array, filled in with property
                    /// setters after a parameterless construction.
                    /// </summary>
                    internal sealed class SingleTokenFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.SingleToken>
                    {
                        /// <summary>
                        /// The element order here is Value, Hash, IgnoreCaseHash, Metadata,
                        /// EntityTypes, Length, POS, Language, Lemma, and Deserialize's indices
                        /// follow the same order.
                        /// </summary>
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.SingleToken value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // A null token is written as nil, and the reader returns null for it.
                            if (value == null) 
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(9);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Value, options);
                            // Hash and IgnoreCaseHash are written as integers, and the reader
                            // takes them back with ReadInt32.
                            writer.Write(value.Hash);
                            writer.Write(value.IgnoreCaseHash);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.Metadata, options);
                            // EntityTypes is declared as IReadOnlyList, so the resolver must
                            // supply a formatter for that interface type, and the reader gets back
                            // whatever concrete list that formatter builds.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::IxvoNo.Catalyst.Base.EntityType>>().Serialize(ref writer, value.EntityTypes, options);
                            // Length is written at position 5 so later positions keep their
                            // indices, but the reader skips this element.
                            writer.Write(value.Length);
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Serialize(ref writer, value.POS, options);
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Serialize(ref writer, value.Language, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Lemma, options);
                        }

                        /// <summary>
                        /// Builds the token with its parameterless constructor and sets each
                        /// property by array index; properties whose elements are absent keep their
                        /// constructor defaults.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.SingleToken Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }
                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            // The stream's array length bounds the loop, so shorter arrays leave
                            // later properties untouched and longer ones have their extra elements
                            // skipped.
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::IxvoNo.Catalyst.Base.SingleToken();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.Value = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        ____result.Hash = reader.ReadInt32();
                                        break;
                                    case 2:
                                        ____result.IgnoreCaseHash = reader.ReadInt32();
                                        break;
                                    case 3:
                                        ____result.Metadata = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                        break;
                                    case 4:
                                        ____result.EntityTypes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::IxvoNo.Catalyst.Base.EntityType>>().Deserialize(ref reader, options);
                                        break;
                                    case 5:
                                        // Element 5 holds Length; the value is consumed with Skip
                                        // so that positions 6 to 8 stay aligned, but it is not
                                        // assigned, so Length is whatever the object supplies
                                        // itself.
                                        reader.Skip();
                                        break;
                                    case 6:
                                        // POS is read through PartOfSpeechFormatter, which casts
                                        // the stored integer back to the enum.
                                        ____result.POS = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        ____result.Language = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Deserialize(ref reader, options);
                                        break;
                                    case 8:
                                        ____result.Lemma = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Stores EntityType as a 4-element positional array of Type, Tag, Metadata and
                    /// TargetUID, rebuilt through its constructor.
                    /// </summary>
                    internal sealed class EntityTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.EntityType>
                    {
                        /// <summary>
                        /// Serialize has no null check, and the reader rejects nil, so this type is
                        /// handled as a value that always has content.
                        /// </summary>
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.EntityType value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            var formatterResolver = options.Resolver;
                            // The count of 4 must match the four values written below and the four
                            // indices Deserialize handles.
                            writer.WriteArrayHeader(4);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Type, options);
                            // Tag goes through the resolver to EntityTagFormatter, which writes it
                            // as an Int32.
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.EntityTag>().Serialize(ref writer, value.Tag, options);
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.Metadata, options);
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.UID.UID128>().Serialize(ref writer, value.TargetUID, options);
                        }

                        /// <summary>
                        /// Reads the four elements into locals and passes them to the EntityType
                        /// constructor in writing order.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.EntityType Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // A nil in this position is an error, not null: the method throws
                            // InvalidOperationException before touching depth, so no depth needs
                            // restoring.
                            if(reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            // With fewer than 4 elements the trailing locals keep their defaults;
                            // for example, a 2-element array gives null Metadata and a default
                            // TargetUID.
                            var length = reader.ReadArrayHeader();
                            var __Type__ = default(string);
                            var __Tag__ = default(global::IxvoNo.Catalyst.Base.EntityTag);
                            var __Metadata__ = default(global::System.Collections.Generic.Dictionary<string, string>);
                            var __TargetUID__ = default(global::IxvoNo.Catalyst.UID.UID128);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        __Tag__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.EntityTag>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        __Metadata__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                        break;
                                    case 3:
                                        __TargetUID__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.UID.UID128>().Deserialize(ref reader, options);
                                        break;
                                    // Elements past index 3 are skipped so that a longer array can
                                    // still be read.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The constructor receives the four values even when some are still
                            // defaults because they were absent from the stream.
                            var ____result = new global::IxvoNo.Catalyst.Base.EntityType(__Type__, __Tag__, __Metadata__, __TargetUID__);
                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Stores TokenData as an 8-element positional array and rebuilds it through an
                    /// eight-argument constructor.
                    /// </summary>
                    internal sealed class TokenDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.TokenData>
                    {
                        /// <summary>
                        /// Like EntityType, this writer has no null branch and its reader throws on
                        /// nil, so every stored TokenData is a full array.
                        /// </summary>
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.TokenData value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            var formatterResolver = options.Resolver;
                            // The 8 here must match the eight values written below: Bounds, Tag,
                            // Hash, IgnoreCaseHash, Head, Frequency, DependencyType and
                            // Replacement.
                            writer.WriteArrayHeader(8);
                            // Bounds is an int array handled by the resolver's int[] formatter.
                            formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref writer, value.Bounds, options);
                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Serialize(ref writer, value.Tag, options);
                            // Hash, IgnoreCaseHash and Head are ints, written compactly and read
                            // back with ReadInt32.
                            writer.Write(value.Hash);
                            writer.Write(value.IgnoreCaseHash);
                            writer.Write(value.Head);
                            // Frequency is a float, so the reader's index 5 uses ReadSingle.
                            writer.Write(value.Frequency);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DependencyType, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Replacement, options);
                        }

                        /// <summary>
                        /// Collects all eight values into locals before calling the constructor, so
                        /// the constructor sees every value together, with defaults for any that
                        /// are absent.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.TokenData Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Nil is refused with InvalidOperationException rather than turned
                            // into a default TokenData.
                            if(reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var __Bounds__ = default(int[]);
                            var __Tag__ = default(global::IxvoNo.Catalyst.Base.PartOfSpeech);
                            var __Hash__ = default(int);
                            var __IgnoreCaseHash__ = default(int);
                            var __Head__ = default(int);
                            // Frequency starts at 0.0f, which is what an array of 5 or fewer
                            // elements passes to the constructor.
                            var __Frequency__ = default(float);
                            var __DependencyType__ = default(string);
                            var __Replacement__ = default(string);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __Bounds__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        __Tag__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        __Hash__ = reader.ReadInt32();
                                        break;
                                    case 3:
                                        __IgnoreCaseHash__ = reader.ReadInt32();
                                        break;
                                    case 4:
                                        __Head__ = reader.ReadInt32();
                                        break;
                                    case 5:
                                        __Frequency__ = reader.ReadSingle();
                                        break;
                                    case 6:
                                        __DependencyType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        __Replacement__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The argument order matches the array order, so element i lands in
                            // constructor parameter i.
                            var ____result = new global::IxvoNo.Catalyst.Base.TokenData(__Bounds__, __Tag__, __Hash__, __IgnoreCaseHash__, __Head__, __Frequency__, __DependencyType__, __Replacement__);
                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Stores TokenizationException as a one-element array that holds only its
                    /// Replacements string array.
                    /// </summary>
                    internal sealed class TokenizationExceptionFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.TokenizationException>
                    {
                        /// <summary>
                        /// Only Replacements is written, so no other state of the exception
                        /// survives a round trip.
                        /// </summary>
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.TokenizationException value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            var formatterResolver = options.Resolver;
                            // The single element is a string array, serialized by the resolver's
                            // string[] formatter.
                            writer.WriteArrayHeader(1);
                            formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.Replacements, options);
                        }

                        /// <summary>
                        /// Rebuilds the exception by passing the stored Replacements to its
                        /// constructor; an empty array passes null.
                        /// </summary>
                        public global::IxvoNo.Catalyst.Base.TokenizationException Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Nil raises InvalidOperationException instead of yielding null.
                            if(reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var __Replacements__ = default(string[]);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __Replacements__ = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The constructor receives whatever was read at index 0, or null if
                            // the array was empty.
                            var ____result = new global::IxvoNo.Catalyst.Base.TokenizationException(__Replacements__);
                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Writes EntityTag as its underlying 32-bit integer with no array or map
                    /// wrapper, so it takes no nesting depth.
                    /// </summary>
                    internal sealed class EntityTagFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.EntityTag>
                    {
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.EntityTag value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // The enum is cast to Int32, so its stored form is the numeric value
                            // and renaming members leaves stored data readable.
                            writer.Write((Int32)value);
                        }

                        public global::IxvoNo.Catalyst.Base.EntityTag Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Any stored integer is cast straight to EntityTag without a range
                            // check, so values outside the declared members come back as
                            // undeclared enum values.
                            return (global::IxvoNo.Catalyst.Base.EntityTag)reader.ReadInt32();
                        }
                    }

                    /// <summary>
                    /// Writes PartOfSpeech as its underlying integer, the same way EntityTag is
                    /// written.
                    /// </summary>
                    internal sealed class PartOfSpeechFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.PartOfSpeech>
                    {
                        public void Serialize(ref MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Base.PartOfSpeech value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Only the numeric value is stored, so renumbering the enum's members
                            // changes how old data is read back.
                            writer.Write((Int32)value);
                        }

                        public global::IxvoNo.Catalyst.Base.PartOfSpeech Deserialize(ref MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // The cast accepts any int, so an unexpected number gives an
                            // undeclared PartOfSpeech value rather than an error.
                            return (global::IxvoNo.Catalyst.Base.PartOfSpeech)reader.ReadInt32();
                        }
                    }

                }
            }
        }
    }
}
