/*
 * Converts the entity-recognition model types to and from MessagePack. Each formatter turns one
 * model into either a string-keyed map or a position-indexed array, and back again. Map formatters
 * write each value after a pre-encoded key span. When reading, they pick a branch by the key's
 * byte length and then compare its bytes, so unknown or reordered keys are tolerated and their
 * values skipped. Array formatters write members at fixed positions and read them back by index.
 * Each Deserialize method wraps its body in options.Security.DepthStep and reader.Depth--, and
 * nested non-primitive values are handled through the resolver taken from the options.
 */
using System;
using MessagePack;
namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : IFormatterResolver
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
                            /// Key spans for SpotterModel's map entries. They have the same form as
                            /// the key spans of the formatters below, and the CaptureTag and
                            /// IgnoreCase spans are byte-for-byte identical to theirs.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Hashes() { return new byte[] {166, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_MultiGramHashes() { return new byte[] {175, 77, 117, 108, 116, 105, 71, 114, 97, 109, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_CaptureTag() { return new byte[] {170, 67, 97, 112, 116, 117, 114, 101, 84, 97, 103}; }
                            private static System.ReadOnlySpan<byte> GetSpan_TokenizerExceptions() { return new byte[] {179, 84, 111, 107, 101, 110, 105, 122, 101, 114, 69, 120, 99, 101, 112, 116, 105, 111, 110, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IgnoreOnlyNumeric() { return new byte[] {177, 73, 103, 110, 111, 114, 101, 79, 110, 108, 121, 78, 117, 109, 101, 114, 105, 99}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IgnoreCase() { return new byte[] {170, 73, 103, 110, 111, 114, 101, 67, 97, 115, 101}; }
                        }

                        internal sealed partial class AveragePerceptronEntityRecognizerModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel>
                        {
                            /// <summary>
                            /// Each span is written verbatim by WriteRaw just before its member's
                            /// value. Deserialize compares incoming keys against each span with its
                            /// first byte dropped (Slice(1)), so the bytes after that first one
                            /// must stay exactly the key text that other writers emit.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_TrainedTime() { return new byte[] {171, 84, 114, 97, 105, 110, 101, 100, 84, 105, 109, 101}; }
                            private static System.ReadOnlySpan<byte> GetSpan_Weights() { return new byte[] {167, 87, 101, 105, 103, 104, 116, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_Tags() { return new byte[] {164, 84, 97, 103, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_EntityTypes() { return new byte[] {171, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IgnoreCase() { return new byte[] {170, 73, 103, 110, 111, 114, 101, 67, 97, 115, 101}; }
                            private static System.ReadOnlySpan<byte> GetSpan_TagHashes() { return new byte[] {169, 84, 97, 103, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_Gazeteers() { return new byte[] {169, 71, 97, 122, 101, 116, 101, 101, 114, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_TagTagHashes() { return new byte[] {172, 84, 97, 103, 84, 97, 103, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IndexToEntityTag() { return new byte[] {176, 73, 110, 100, 101, 120, 84, 111, 69, 110, 116, 105, 116, 121, 84, 97, 103}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IndexToEntityType() { return new byte[] {177, 73, 110, 100, 101, 120, 84, 111, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101}; }

                            /// <summary>
                            /// Writes the model as a map of exactly ten named entries, in the order of
                            /// the spans above.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel value, MessagePackSerializerOptions options)
                            {
                                // A null model becomes a single nil token, and Deserialize turns
                                // that token back into null through TryReadNil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver is read once and reused for every member, so all
                                // nested values follow the same resolver configuration.
                                var formatterResolver = options.Resolver;
                                // The header count must equal the number of key/value pairs
                                // written below; if a member is added here, bump this count and
                                // add a matching case to Deserialize.
                                writer.WriteMapHeader(10);
                                writer.WriteRaw(GetSpan_TrainedTime());
                                // The DateTime encoding is whatever the resolver's DateTime
                                // formatter produces, so changing the resolver changes how
                                // TrainedTime is stored.
                                formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.TrainedTime, options);
                                writer.WriteRaw(GetSpan_Weights());
                                // Weights is a concurrent dictionary from int to float arrays; its
                                // entries are written by the resolver's formatter for that exact
                                // generic type.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Concurrent.ConcurrentDictionary<int, float[]>>().Serialize(ref writer, value.Weights, options);
                                writer.WriteRaw(GetSpan_Tags());
                                formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.Tags, options);
                                writer.WriteRaw(GetSpan_EntityTypes());
                                formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.EntityTypes, options);
                                writer.WriteRaw(GetSpan_IgnoreCase());
                                // Booleans are written directly instead of through a formatter,
                                // matching the ReadBoolean call used when reading.
                                writer.Write(value.IgnoreCase);
                                writer.WriteRaw(GetSpan_TagHashes());
                                formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref writer, value.TagHashes, options);
                                writer.WriteRaw(GetSpan_Gazeteers());
                                // Each HashSet<int> in the list is serialized in turn by the
                                // resolver's list and set formatters.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<int>>>().Serialize(ref writer, value.Gazeteers, options);
                                writer.WriteRaw(GetSpan_TagTagHashes());
                                // The jagged array keeps its inner array lengths, so rows of
                                // different sizes round-trip unchanged.
                                formatterResolver.GetFormatterWithVerify<int[][]>().Serialize(ref writer, value.TagTagHashes, options);
                                writer.WriteRaw(GetSpan_IndexToEntityTag());
                                // EntityTag values are encoded by whatever formatter the resolver
                                // returns for that type.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.EntityTag>>().Serialize(ref writer, value.IndexToEntityTag, options);
                                writer.WriteRaw(GetSpan_IndexToEntityType());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, string>>().Serialize(ref writer, value.IndexToEntityType, options);
                            }

                            /// <summary>
                            /// Rebuilds the model from a map, tolerating missing, extra and
                            /// reordered keys. Members whose keys never appear keep the values set
                            /// by the parameterless constructor, and a repeated key overwrites the
                            /// earlier value.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // A nil token stands for a null model; it is consumed here and
                                // nothing else is read.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises the reader's nesting depth and enforces the
                                // security options' depth limit; reader.Depth-- at the end undoes
                                // it.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The entry count comes from the data, not from the ten entries
                                // Serialize writes, so shorter or longer maps are accepted.
                                var length = reader.ReadMapHeader();
                                // The result exists before any key is read, so each matching entry
                                // is assigned straight onto it.
                                var result = new global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel();

                                for (int i = 0; i < length; i++)
                                {
                                    // ReadStringSpan yields the raw key bytes and advances the
                                    // reader to the entry's value, which each branch must then
                                    // either read or skip.
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Branching on key length first narrows the candidates before
                                    // any byte comparison.
                                    switch (stringKey.Length)
                                    {
                                        // Any key length not used by this model has its value
                                        // skipped, which keeps the reader aligned on the next key.
                                        default:
                                            reader.Skip();
                                            continue;
                                        case 4:
                                            // A 4-byte key fits in the single chunk one GetKey
                                            // call returns, so one comparison identifies it.
                                            if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1936154964UL) { reader.Skip(); continue; }

                                            result.Tags = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                            continue;
                                        case 11:
                                            // Both 11-byte keys are told apart by their first
                                            // chunk; GetKey advances stringKey, so the inner call
                                            // reads the remaining bytes.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 6081096921745814100UL: 
                                                    // A key whose first chunk matches but whose tail
                                                    // differs is still an unknown key, so its value is
                                                    // skipped.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 6647145UL) { reader.Skip(); continue; }

                                                    result.TrainedTime = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                                                    continue;
                                                case 8742746317525380677UL: 
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7562608UL) { reader.Skip(); continue; }

                                                    result.EntityTypes = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                    continue;
                                                // An 11-byte key matching neither known first chunk
                                                // is skipped like any other unknown key.
                                                default: reader.Skip(); continue;
                                            }

                                        case 10:
                                            // Slice(1) drops the span's leading byte, leaving only
                                            // the key bytes to compare with what ReadStringSpan
                                            // returned.
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IgnoreCase().Slice(1))) { reader.Skip(); continue; }

                                            // ReadBoolean expects a boolean token at this
                                            // position, so a value of another type here fails the
                                            // read.
                                            result.IgnoreCase = reader.ReadBoolean();
                                            continue;
                                        case 7:
                                            // The 7-byte key is checked with one GetKey
                                            // comparison, like the 4-byte case.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 32497614082106711UL) { reader.Skip(); continue; }

                                            result.Weights = formatterResolver.GetFormatterWithVerify<global::System.Collections.Concurrent.ConcurrentDictionary<int, float[]>>().Deserialize(ref reader, options);
                                            continue;
                                        case 9:
                                            // TagHashes and Gazeteers both have 9-byte keys; the
                                            // first 8 bytes choose between them.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 7307217257072386388UL: 
                                                    // After GetKey takes 8 bytes, stringKey holds one
                                                    // byte, so index 0 is the final byte of the key.
                                                    if (stringKey[0] != (byte)115) { reader.Skip(); continue; }

                                                    result.TagHashes = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(ref reader, options);
                                                    continue;
                                                case 8243106243564691783UL: 
                                                    // Same final-byte check as the branch above, applied
                                                    // to the other 9-byte key.
                                                    if (stringKey[0] != (byte)115) { reader.Skip(); continue; }

                                                    result.Gazeteers = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<int>>>().Deserialize(ref reader, options);
                                                    continue;
                                                default: reader.Skip(); continue;
                                            }

                                        case 12:
                                            // Longer keys are matched by a direct byte comparison
                                            // against the stored span instead of chunked GetKey
                                            // values.
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_TagTagHashes().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.TagTagHashes = formatterResolver.GetFormatterWithVerify<int[][]>().Deserialize(ref reader, options);
                                            continue;
                                        case 16:
                                            // The 16-byte key is matched against its span minus
                                            // the leading byte, as in the 12-byte case.
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IndexToEntityTag().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.IndexToEntityTag = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Base.EntityTag>>().Deserialize(ref reader, options);
                                            continue;
                                        case 17:
                                            // Only one known key has 17 bytes, so a single
                                            // comparison decides whether to read IndexToEntityType
                                            // or skip.
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IndexToEntityType().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.IndexToEntityType = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, string>>().Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Restores the depth raised by DepthStep so sibling values are
                                // measured from the right level; an exception thrown above leaves
                                // this line unreached.
                                reader.Depth--;
                                return result;
                            }
                        }

                        /// <summary>
                        /// Converts LinkedSpotterModel to and from a six-entry string-keyed map,
                        /// using the same key-span and length-dispatch scheme as the formatter
                        /// above.
                        /// </summary>
                        internal sealed class LinkedSpotterModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel>
                        {
                            /// <summary>
                            /// Key spans written before each member's value; Deserialize compares
                            /// several of them with their first byte dropped.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Hashes() { return new byte[] {166, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_MultiGramHashes() { return new byte[] {175, 77, 117, 108, 116, 105, 71, 114, 97, 109, 72, 97, 115, 104, 101, 115}; }
                            private static System.ReadOnlySpan<byte> GetSpan_CaptureTag() { return new byte[] {170, 67, 97, 112, 116, 117, 114, 101, 84, 97, 103}; }
                            private static System.ReadOnlySpan<byte> GetSpan_TokenizerExceptionsSet() { return new byte[] {182, 84, 111, 107, 101, 110, 105, 122, 101, 114, 69, 120, 99, 101, 112, 116, 105, 111, 110, 115, 83, 101, 116}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IgnoreOnlyNumeric() { return new byte[] {177, 73, 103, 110, 111, 114, 101, 79, 110, 108, 121, 78, 117, 109, 101, 114, 105, 99}; }
                            private static System.ReadOnlySpan<byte> GetSpan_IgnoreCase() { return new byte[] {170, 73, 103, 110, 111, 114, 101, 67, 97, 115, 101}; }

                            /// <summary>
                            /// Writes six key/value pairs in a fixed order: the four collection or
                            /// string members, then the two booleans.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Must equal the six pairs written below; Deserialize does not
                                // depend on this count or on the order.
                                writer.WriteMapHeader(6);
                                writer.WriteRaw(GetSpan_Hashes());
                                // Hashes maps ulong to UID128; both the dictionary and UID128
                                // values are encoded by the resolver's formatters.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.UID.UID128>>().Serialize(ref writer, value.Hashes, options);
                                writer.WriteRaw(GetSpan_MultiGramHashes());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<ulong>>>().Serialize(ref writer, value.MultiGramHashes, options);
                                writer.WriteRaw(GetSpan_CaptureTag());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CaptureTag, options);
                                writer.WriteRaw(GetSpan_TokenizerExceptionsSet());
                                // TokenizerExceptionsSet is written as a HashSet<int> under its
                                // own key span.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<int>>().Serialize(ref writer, value.TokenizerExceptionsSet, options);
                                writer.WriteRaw(GetSpan_IgnoreOnlyNumeric());
                                // Both flags are written as raw booleans and read back with
                                // ReadBoolean.
                                writer.Write(value.IgnoreOnlyNumeric);
                                writer.WriteRaw(GetSpan_IgnoreCase());
                                writer.Write(value.IgnoreCase);
                            }

                            /// <summary>
                            /// Reads the map entry by entry. Keys may come in any order, unknown
                            /// keys are skipped, and members whose keys are absent keep their
                            /// constructor defaults.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep and the closing reader.Depth-- must stay paired, or
                                // later nesting checks will be off by one level.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The loop runs for however many entries the map header reports,
                                // not a fixed six.
                                var length = reader.ReadMapHeader();
                                var result = new global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Key lengths used by this model are 6, 10, 15, 17 and 22; any
                                    // other length is skipped.
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        case 6:
                                            // The 6-byte key fits in one GetKey chunk and is
                                            // matched with a single comparison.
                                            if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 126879381283144UL) { reader.Skip(); continue; }

                                            result.Hashes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<ulong, global::IxvoNo.Catalyst.UID.UID128>>().Deserialize(ref reader, options);
                                            continue;
                                        case 10:
                                            // CaptureTag and IgnoreCase both have 10-byte keys;
                                            // the first 8-byte chunk tells them apart, and the
                                            // inner GetKey call checks the 2 bytes that remain.
                                            switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                            {
                                                case 6081392720623984963UL: 
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 26465UL) { reader.Skip(); continue; }

                                                    result.CaptureTag = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                    continue;
                                                case 7008556987288807241UL: 
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 25971UL) { reader.Skip(); continue; }

                                                    result.IgnoreCase = reader.ReadBoolean();
                                                    continue;
                                                default: reader.Skip(); continue;
                                            }

                                        // The 15-byte key is compared byte for byte with its span
                                        // minus the leading byte.
                                        case 15:
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MultiGramHashes().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.MultiGramHashes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.HashSet<ulong>>>().Deserialize(ref reader, options);
                                            continue;
                                        // The longest key, at 22 bytes, is also checked by direct
                                        // byte comparison against its span.
                                        case 22:
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_TokenizerExceptionsSet().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.TokenizerExceptionsSet = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<int>>().Deserialize(ref reader, options);
                                            continue;
                                        // IgnoreOnlyNumeric is the only 17-byte key here, and its
                                        // value is read as a raw boolean.
                                        case 17:
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IgnoreOnlyNumeric().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.IgnoreOnlyNumeric = reader.ReadBoolean();
                                            continue;
                                    }
                                }

                                // Balances the DepthStep taken at the start before the finished
                                // model is handed back.
                                reader.Depth--;
                                return result;
                            }
                        }

                        /// <summary>
                        /// Converts MatchingPattern to and from a two-element array. Members are
                        /// identified by position, not by name, and the model is built through its
                        /// two-argument constructor.
                        /// </summary>
                        internal sealed class MatchingPatternFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>
                        {
                            /// <summary>
                            /// Writes Patterns at index 0 and Name at index 1; Deserialize relies
                            /// on this order.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The array length is fixed at two; reordering or inserting
                                // members would shift every index that Deserialize reads.
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]>>().Serialize(ref writer, value.Patterns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
                            }

                            /// <summary>
                            /// Reads array elements by position into locals, then constructs the
                            /// model once, after all elements are read.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The element count comes from the data; a shorter array leaves
                                // later members at their defaults.
                                var length = reader.ReadArrayHeader();
                                // Locals are needed because the model is built through its
                                // constructor instead of having members assigned one by one.
                                var __Patterns__ = default(global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]>);
                                var __Name__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    // The loop index is the element position, so case 0 is always
                                    // Patterns and case 1 is always Name.
                                    switch (i)
                                    {
                                        case 0:
                                            __Patterns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit[]>>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        // Elements beyond index 1 are skipped, so arrays with
                                        // extra trailing values are still readable.
                                        default:
                                            reader.Skip();
                                            continue;
                                    }
                                }

                                // Missing elements reach the constructor as null, for example when
                                // the array has one element, Name is null.
                                var ____result = new global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern(__Patterns__, __Name__);
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts PatternSpotterData to and from a three-entry string-keyed map
                        /// holding a StoredObjectInfo, a capture tag and an array of matching
                        /// patterns.
                        /// </summary>
                        internal sealed class PatternSpotterDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterData>
                        {
                            /// <summary>
                            /// Key spans written ahead of each value; CaptureTag is also compared,
                            /// without its first byte, when reading.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Model() { return new byte[] {165, 77, 111, 100, 101, 108}; }
                            private static System.ReadOnlySpan<byte> GetSpan_CaptureTag() { return new byte[] {170, 67, 97, 112, 116, 117, 114, 101, 84, 97, 103}; }
                            private static System.ReadOnlySpan<byte> GetSpan_Patterns() { return new byte[] {168, 80, 97, 116, 116, 101, 114, 110, 115}; }

                            /// <summary>
                            /// Writes Model, CaptureTag and Patterns as three key/value pairs under
                            /// a map header of three.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterData value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteMapHeader(3);
                                writer.WriteRaw(GetSpan_Model());
                                // StoredObjectInfo is encoded by whatever formatter the resolver
                                // supplies for that type.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>().Serialize(ref writer, value.Model, options);
                                writer.WriteRaw(GetSpan_CaptureTag());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CaptureTag, options);
                                writer.WriteRaw(GetSpan_Patterns());
                                // Patterns is an array here, and each MatchingPattern element goes
                                // through the resolver's formatter for that type.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern[]>().Serialize(ref writer, value.Patterns, options);
                            }

                            /// <summary>
                            /// Reads the map entry by entry, assigning known keys onto a new
                            /// instance and skipping the rest.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterData Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Starts the nesting-depth check that reader.Depth-- closes before
                                // the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var result = new global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterData();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Known key lengths are 5, 8 and 10; each length maps to
                                    // exactly one member.
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        case 5:
                                            // The 5-byte key fits in one GetKey chunk.
                                            if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 465557548877UL) { reader.Skip(); continue; }

                                            result.Model = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>().Deserialize(ref reader, options);
                                            continue;
                                        case 10:
                                            // The 10-byte CaptureTag key is compared directly with
                                            // its span, leading byte dropped.
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_CaptureTag().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.CaptureTag = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 8:
                                            // An 8-byte key fills exactly one GetKey chunk, so one
                                            // comparison covers the whole key.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 8317711341870932304UL) { reader.Skip(); continue; }

                                            result.Patterns = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern[]>().Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Undoes the DepthStep from the start of this method.
                                reader.Depth--;
                                return result;
                            }
                        }

                        /// <summary>
                        /// Converts PatternSpotterModel to and from a two-entry map. It uses the
                        /// same CaptureTag and Patterns keys as PatternSpotterData, but Patterns is
                        /// a List instead of an array.
                        /// </summary>
                        internal sealed class PatternSpotterModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel>
                        {
                            private static System.ReadOnlySpan<byte> GetSpan_CaptureTag() { return new byte[] {170, 67, 97, 112, 116, 117, 114, 101, 84, 97, 103}; }
                            private static System.ReadOnlySpan<byte> GetSpan_Patterns() { return new byte[] {168, 80, 97, 116, 116, 101, 114, 110, 115}; }

                            /// <summary>
                            /// Writes CaptureTag and then Patterns under a map header of two.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The count of two must match the pairs written below.
                                writer.WriteMapHeader(2);
                                writer.WriteRaw(GetSpan_CaptureTag());
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CaptureTag, options);
                                writer.WriteRaw(GetSpan_Patterns());
                                // Patterns is written with the List formatter; data written by the
                                // array-typed PatternSpotterData formatter uses the same key.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Serialize(ref writer, value.Patterns, options);
                            }

                            /// <summary>
                            /// Reads up to as many entries as the header reports, keeping
                            /// constructor defaults for any absent member.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var result = new global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        case 10:
                                            // CaptureTag is the only 10-byte key, matched by
                                            // direct byte comparison.
                                            if(global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_CaptureTag().Slice(1)) == false) { reader.Skip(); continue; }

                                            result.CaptureTag = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 8:
                                            // Patterns is the only 8-byte key, and one GetKey
                                            // comparison covers it.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 8317711341870932304UL) { reader.Skip(); continue; }

                                            result.Patterns = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Models.EntityRecognition.MatchingPattern>>().Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Balances DepthStep so the caller's depth accounting stays
                                // correct.
                                reader.Depth--;
                                return result;
                            }
                        }

                        /// <summary>
                        /// Converts PatternUnit to and from a 19-element array whose positions fix
                        /// each member's meaning. Two of those positions carry no data, and
                        /// LeftSide and RightSide nest further PatternUnits.
                        /// </summary>
                        internal sealed class PatternUnitFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>
                        {
                            /// <summary>
                            /// Writes all 19 positions in a fixed order, using raw writes for
                            /// booleans and ints and the resolver for everything else.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The header must stay at 19 even though positions 11 and 12 carry
                                // no data, so that later members keep their indices.
                                writer.WriteArrayHeader(19);
                                // Mode is encoded by the resolver's formatter for
                                // PatternMatchingMode.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PatternMatchingMode>().Serialize(ref writer, value.Mode, options);
                                writer.Write(value.Optional);
                                writer.Write(value.CaseSensitive);
                                // Type is nullable, so its formatter can write nil when the value
                                // has none.
                                formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::IxvoNo.Catalyst.Base.PatternUnitType>>().Serialize(ref writer, value.Type, options);
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech[]>().Serialize(ref writer, value.POS, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Suffix, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Prefix, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Shape, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Token, options);
                                formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.Set, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.EntityType, options);
                                // Positions 11 and 12 are written as nil; Deserialize has no case
                                // for them and skips whatever is there.
                                writer.WriteNil();
                                writer.WriteNil();
                                // LeftSide and RightSide are nested PatternUnits written through
                                // the resolver, so each may hold its own sides; Deserialize's
                                // depth checks limit how deep such chains can go.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>().Serialize(ref writer, value.LeftSide, options);
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>().Serialize(ref writer, value.RightSide, options);
                                // ValidChars is a HashSet<char>, encoded by the resolver's set
                                // formatter.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<char>>().Serialize(ref writer, value.ValidChars, options);
                                // The three limits are written as raw integers at positions 16, 17
                                // and 18 and read back with ReadInt32.
                                writer.Write(value.MinLength);
                                writer.Write(value.MaxLength);
                                writer.Write(value.MaxMatches);
                            }

                            /// <summary>
                            /// Reads elements by position onto a new PatternUnit; positions missing
                            /// from a shorter array keep their constructor defaults.
                            /// </summary>
                            public global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the nesting depth before reading, so the recursive
                                // LeftSide and RightSide reads each count one level deeper.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The array length comes from the data; for example, a 16-element
                                // array sets every member up to ValidChars and leaves the three
                                // limits at their defaults.
                                var length = reader.ReadArrayHeader();
                                var ____result = new global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit();

                                for (int i = 0; i < length; i++)
                                {
                                    // The element position selects the member, mirroring the write
                                    // order in Serialize.
                                    switch (i)
                                    {
                                        case 0:
                                            ____result.Mode = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PatternMatchingMode>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            ____result.Optional = reader.ReadBoolean();
                                            continue;
                                        case 2:
                                            ____result.CaseSensitive = reader.ReadBoolean();
                                            continue;
                                        case 3:
                                            ____result.Type = formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::IxvoNo.Catalyst.Base.PatternUnitType>>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            ____result.POS = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PartOfSpeech[]>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            ____result.Suffix = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 6:
                                            ____result.Prefix = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 7:
                                            ____result.Shape = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 8:
                                            ____result.Token = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 9:
                                            ____result.Set = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                            continue;
                                        case 10:
                                            ____result.EntityType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 13:
                                            // Index 13 follows the two skipped positions; reading
                                            // a side recurses through the resolver's PatternUnit
                                            // formatter.
                                            ____result.LeftSide = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>().Deserialize(ref reader, options);
                                            continue;
                                        case 14:
                                            ____result.RightSide = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternUnit>().Deserialize(ref reader, options);
                                            continue;
                                        case 15:
                                            ____result.ValidChars = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<char>>().Deserialize(ref reader, options);
                                            continue;
                                        case 16:
                                            // ReadInt32 expects an integer token that fits in an
                                            // int at this position.
                                            ____result.MinLength = reader.ReadInt32();
                                            continue;
                                        case 17:
                                            ____result.MaxLength = reader.ReadInt32();
                                            continue;
                                        case 18:
                                            ____result.MaxMatches = reader.ReadInt32();
                                            continue;
                                        // Positions 11 and 12, and any position past 18, land here
                                        // and are skipped.
                                        default:
                                            reader.Skip();
                                            continue;
                                    }
                                }

                                // Restores the depth raised by DepthStep after all elements,
                                // including nested sides, have been read.
                                reader.Depth--;
                                return ____result;
                            }
                        }
                    }
                }
            }
        }
    }
}
#pragma warning restore 168, 219, 414
