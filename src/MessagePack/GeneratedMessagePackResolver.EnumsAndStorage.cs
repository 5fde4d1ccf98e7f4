/*
 * Converts Catalyst types to and from MessagePack. The formatters sit in nested classes that
 * mirror the source namespaces. Enums go out as plain integers, and TrainingHistory goes out as a
 * map keyed by property name. TrainingUpdate, StoredObjectInfo and the two UID structs go out as
 * positional arrays, where the element index is the key. The IDocument and StorableObjectData
 * formatters write a two-element array: an integer type key, then the concrete object, which is
 * handled by the concrete type's formatter fetched from options.Resolver. Readers that walk a map,
 * array or union call options.Security.DepthStep after the header and decrement reader.Depth
 * before returning, so the depth count stays balanced.
 */
using System;
using System.Runtime.CompilerServices;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Internal;
using System.Collections.Generic;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1309 // Field names should not begin with underscore
#pragma warning disable SA1312 // Variable names should begin with lower-case letter
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack
{
    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Base
                {
                    /// <summary>
                    /// PatternMatchingMode is stored as its underlying int, and those numbers come
                    /// from declaration order: Capture 0, CaptureIgnoresCase 1, CaptureAll 2.
                    /// Reordering or inserting members changes what previously written data reads
                    /// back as.
                    /// </summary>
                    internal sealed class PatternMatchingModeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.PatternMatchingMode>
                    {
                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Base.PatternMatchingMode value, MessagePackSerializerOptions options)
                        {

                            // There is no nil branch because an enum is a value type; CaptureAll,
                            // for example, is written as the integer 2.
                            writer.Write((int)value);
                        }

                        public global::IxvoNo.Catalyst.Base.PatternMatchingMode Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // ReadInt32 accepts any MessagePack integer that fits in an int, and
                            // the cast maps it straight back to the enum without comparing it to
                            // the declared members.
                            return (global::IxvoNo.Catalyst.Base.PatternMatchingMode)reader.ReadInt32();
                        }
                    }


                    /// <summary>
                    /// PatternUnitType uses the same int scheme, with Normal 0, WildCard 1 and
                    /// Regex 2 taken from declaration order.
                    /// </summary>
                    internal sealed class PatternUnitTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.PatternUnitType>
                    {
                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Base.PatternUnitType value, MessagePackSerializerOptions options)
                        {

                            // Writes the member's integer value, for example Regex as 2.
                            writer.Write((int)value);
                        }

                        public global::IxvoNo.Catalyst.Base.PatternUnitType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // Reverses the write at 529: the integer read is cast back to
                            // PatternUnitType.
                            return (global::IxvoNo.Catalyst.Base.PatternUnitType)reader.ReadInt32();
                        }
                    }


                    /// <summary>
                    /// QuantizationType follows the same scheme, from None 0 up to ThirtyTwoBit 5;
                    /// a stored 3, for example, reads back as SixteenBit.
                    /// </summary>
                    internal sealed class QuantizationTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Base.QuantizationType>
                    {
                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Base.QuantizationType value, MessagePackSerializerOptions options)
                        {

                            // Writes the member's integer value only.
                            writer.Write((int)value);
                        }

                        public global::IxvoNo.Catalyst.Base.QuantizationType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // Reads an integer and casts it, so the numbering must stay aligned
                            // with the declaration order.
                            return (global::IxvoNo.Catalyst.Base.QuantizationType)reader.ReadInt32();
                        }
                    }

                }

                internal class External
                {

                    /// <summary>
                    /// DateTimeRecognizerModel declares no serializable members of its own, so this
                    /// formatter stores only an empty marker for a non-null instance.
                    /// </summary>
                    internal sealed class DateTimeRecognizerModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.External.DateTimeRecognizerModel>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.External.DateTimeRecognizerModel value, MessagePackSerializerOptions options)
                        {
                            // Null is written as nil so that the nil check at 574 can hand null
                            // back.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            // An empty map is written, so nothing on the instance, including
                            // anything declared on StorableObjectData, reaches the stream.
                            writer.WriteMapHeader(0);
                        }

                        public global::IxvoNo.Catalyst.External.DateTimeRecognizerModel Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // Skip consumes the whole value, whatever its size or type, and leaves
                            // the reader after it. Any stored content is discarded, and a fresh
                            // instance with constructor defaults is returned.
                            reader.Skip();
                            return new global::IxvoNo.Catalyst.External.DateTimeRecognizerModel();
                        }

                    }
                }

                internal class Interfaces
                {

                    /// <summary>
                    /// TrainingHistory is marked keyAsPropertyName, so it is written as a map whose
                    /// keys are the property names, with History first and then ElapsedTime.
                    /// </summary>
                    internal sealed class TrainingHistoryFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Interfaces.TrainingHistory>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Interfaces.TrainingHistory value, MessagePackSerializerOptions options)
                        {
                            // A null history becomes nil, which Deserialize turns back into null
                            // at 610.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            // The resolver is read once and reused for both nested properties.
                            var formatterResolver = options.Resolver;
                            // The count 2 must equal the number of key/value pairs written below.
                            // Adding a property without changing it would make readers misalign on
                            // the extra pair.
                            writer.WriteMapHeader(2);
                            // WriteRaw copies an already encoded key, header included, straight
                            // into the output, so the key string is not encoded again on every
                            // call.
                            writer.WriteRaw(GetSpan_History());
                            // The list is handed to the List<TrainingUpdate> formatter obtained
                            // from the resolver; GetFormatterWithVerify throws if the resolver has
                            // none.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Interfaces.TrainingUpdate>>().Serialize(ref writer, value.History, options);
                            writer.WriteRaw(GetSpan_ElapsedTime());
                            // TimeSpan has no direct writer call, so it also goes through its
                            // resolver-supplied formatter.
                            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.ElapsedTime, options);
                        }

                        public global::IxvoNo.Catalyst.Interfaces.TrainingHistory Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // Nil in the stream maps back to a null TrainingHistory.
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // DepthStep raises reader.Depth and throws once the configured maximum
                            // depth is passed; the matching decrement is at 644.
                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            // The entry count comes from the stream, not from the class, so maps
                            // with fewer, more or reordered entries are all walked.
                            var length = reader.ReadMapHeader();
                            // The instance is created before any key is read, so absent keys keep
                            // their initializers: History stays the empty list set in
                            // TrainingHistory, and ElapsedTime stays TimeSpan.Zero.
                            var ____result = new global::IxvoNo.Catalyst.Interfaces.TrainingHistory();

                            for (int i = 0; i < length; i++)
                            {
                                // ReadStringSpan returns the key's UTF-8 payload bytes without the
                                // MessagePack string header.
                                var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                // The key length acts as a cheap first filter; only lengths 7 and
                                // 11 can name a known property, and any other key goes straight to
                                // Skip.
                                switch (stringKey.Length)
                                {
                                    case 7:
                                        // AutomataKeyGen.GetKey packs up to eight bytes of the key
                                        // into a ulong. A 7-byte key is therefore matched by a
                                        // single integer comparison against a fixed constant, not
                                        // by a byte loop.
                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 34184295202646344UL)
                                        {
                                            ____result.History = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::IxvoNo.Catalyst.Interfaces.TrainingUpdate>>().Deserialize(ref reader, options);
                                            // continue bypasses the Skip at 641, because the
                                            // History value has already been consumed.
                                            continue;
                                        }
                                        // A 7-byte key that does not match falls out of the
                                        // switch, and its value is skipped.
                                        break;
                                    case 11:
                                        // The prepared span is one byte longer than the key
                                        // payload (12 bytes against 11), and Slice(1) drops that
                                        // leading byte so length and content line up for the
                                        // byte-by-byte comparison.
                                        if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ElapsedTime().Slice(1)))
                                        {
                                            ____result.ElapsedTime = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                                            continue;
                                        }
                                        break;
                                }

                                // An unknown key, or a known length with different bytes, has its
                                // value skipped so that the next iteration starts on a key; stored
                                // properties this class lacks are ignored.
                                reader.Skip();
                            }

                            // Balances the DepthStep at 615; leaving it out would make each nested
                            // history count toward the depth limit for the rest of the read.
                            reader.Depth--;
                            return ____result;
                        }

                        /// <summary>
                        /// This span is used only when writing, at 602, while reading matches the
                        /// key through the integer constant at 626. Changing the key name therefore
                        /// means updating both places.
                        /// </summary>
                        private static global::System.ReadOnlySpan<byte> GetSpan_History() { return new byte[]{167, 72, 105, 115, 116, 111, 114, 121}; }
                        /// <summary>
                        /// This span serves both the write at 604 and, without its first byte, the
                        /// comparison at 633, so one edit keeps both sides in step.
                        /// </summary>
                        private static global::System.ReadOnlySpan<byte> GetSpan_ElapsedTime() { return new byte[]{171, 69, 108, 97, 112, 115, 101, 100, 84, 105, 109, 101}; }
                    }


                    /// <summary>
                    /// TrainingUpdate declares Key(0) to Key(4), so it is stored as a positional
                    /// array where an element's index is its key.
                    /// </summary>
                    internal sealed class TrainingUpdateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Interfaces.TrainingUpdate>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Interfaces.TrainingUpdate value, MessagePackSerializerOptions options)
                        {
                            // A null update is written as nil, and the reader turns it back into
                            // null at 675.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // Five elements are written in key order: Progress, Epoch, Loss,
                            // ItemsPerSecond, ElapsedTime. The reader at 688 depends on that exact
                            // order.
                            writer.WriteArrayHeader(5);
                            // The four float properties use Write(float), which stores them as
                            // 32-bit floats that ReadSingle reads back.
                            writer.Write(value.Progress);
                            writer.Write(value.Epoch);
                            writer.Write(value.Loss);
                            writer.Write(value.ItemsPerSecond);
                            // Only ElapsedTime needs a resolver formatter, which is why the
                            // resolver is fetched at 664.
                            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.ElapsedTime, options);
                        }

                        public global::IxvoNo.Catalyst.Interfaces.TrainingUpdate Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // Starts the depth accounting that the decrement at 711 closes.
                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            // The element count comes from the stream and may differ from five.
                            var length = reader.ReadArrayHeader();
                            // Defaults stay for positions that are absent. A 3-element array, for
                            // example, sets Progress, Epoch and Loss, and leaves ItemsPerSecond at
                            // 0 and ElapsedTime at TimeSpan.Zero.
                            var ____result = new global::IxvoNo.Catalyst.Interfaces.TrainingUpdate();


                            for (int i = 0; i < length; i++)
                            {
                                // The loop index is the key number, so position i is always read
                                // into the property declared with Key(i).
                                switch (i)
                                {
                                    case 0:
                                        // Position 0 is Progress, which is expected in the 0 to 1
                                        // range, but nothing here checks it.
                                        ____result.Progress = reader.ReadSingle();
                                        break;
                                    case 1:
                                        ____result.Epoch = reader.ReadSingle();
                                        break;
                                    case 2:
                                        ____result.Loss = reader.ReadSingle();
                                        break;
                                    case 3:
                                        ____result.ItemsPerSecond = reader.ReadSingle();
                                        break;
                                    case 4:
                                        // Position 4 goes through the TimeSpan formatter from the
                                        // resolver, mirroring the write at 670.
                                        ____result.ElapsedTime = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                                        break;
                                    // Elements past index 4 are skipped, so arrays longer than
                                    // five still read, and the extras are discarded.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // Balances the DepthStep at 680.
                            reader.Depth--;
                            return ____result;
                        }
                    }


                    /// <summary>
                    /// Polymorphic formatter for IDocument that writes [typeKey, payload]. Only
                    /// Document is registered, under key 0.
                    /// </summary>
                    internal sealed class IDocumentFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Interfaces.IDocument>
                    {
                        /// <summary>
                        /// Maps an exact runtime type handle to a pair of union key and jump index.
                        /// The union key is what gets stored; the jump index picks the switch
                        /// branch.
                        /// </summary>
                        private readonly global::System.Collections.Generic.Dictionary<global::System.RuntimeTypeHandle, global::System.Collections.Generic.KeyValuePair<int, int>> typeToKeyAndJumpMap;
                        /// <summary>
                        /// Maps a stored union key to its jump index for reading; here both numbers
                        /// are 0.
                        /// </summary>
                        private readonly global::System.Collections.Generic.Dictionary<int, int> keyToJumpMap;

                        public IDocumentFormatter()
                        {
                            // RuntimeTypeHandleEqualityComparer compares type handles directly,
                            // and the capacity of 1 matches the single registered type.
                            this.typeToKeyAndJumpMap = new global::System.Collections.Generic.Dictionary<global::System.RuntimeTypeHandle, global::System.Collections.Generic.KeyValuePair<int, int>>(1, global::MessagePack.Internal.RuntimeTypeHandleEqualityComparer.Default)
                            {
                                { typeof(global::IxvoNo.Catalyst.Base.Document).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(0, 0) },
                            };

                            this.keyToJumpMap = new global::System.Collections.Generic.Dictionary<int, int>(1)
                            {
                                { 0, 0 },
                            };
                        }

                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Interfaces.IDocument value, MessagePackSerializerOptions options)
                        {
                            global::System.Collections.Generic.KeyValuePair<int, int> keyValuePair;
                            // The lookup uses the exact runtime type, so null, or any IDocument
                            // type not listed in the map, including a subclass of Document, skips
                            // this branch and becomes nil at 755.
                            if (value != null && this.typeToKeyAndJumpMap.TryGetValue(value.GetType().TypeHandle, out keyValuePair))
                            {
                                // The two-element header holds the union key and then the payload;
                                // the reader rejects any other size at 765.
                                writer.WriteArrayHeader(2);
                                // Writes the union key, which Deserialize reads back with
                                // ReadInt32 at 771.
                                writer.WriteInt32(keyValuePair.Key);

                                switch (keyValuePair.Value)
                                {
                                    case 0:
                                        // The cast cannot fail, because the lookup at 738 matched
                                        // the exact Document type handle.
                                        options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.Document>().Serialize(ref writer, (global::IxvoNo.Catalyst.Base.Document)value, options);
                                        break;
                                    default:
                                        break;
                                }

                                return;
                            }

                            // Null and unregistered types share this path, and both read back as
                            // null.
                            writer.WriteNil();
                        }

                        public global::IxvoNo.Catalyst.Interfaces.IDocument Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // After nil is ruled out, the value must be a 2-element array;
                            // anything else throws InvalidOperationException, not a partial read.
                            if (reader.ReadArrayHeader() != 2)
                            {
                                throw new global::System.InvalidOperationException("Invalid Union data was detected. Type:global::IxvoNo.Catalyst.Interfaces.IDocument");
                            }

                            // Depth is counted only after the shape has been checked; the
                            // decrement is at 788.
                            options.Security.DepthStep(ref reader);
                            int key = reader.ReadInt32();
                            // key serves as both input and out variable. On a miss, TryGetValue
                            // sets it to 0, so the reset at 774 is needed, or an unknown key such
                            // as 5 would be dispatched as a Document.
                            if (!this.keyToJumpMap.TryGetValue(key, out key))
                            {
                                key = -1;
                            }

                            global::IxvoNo.Catalyst.Interfaces.IDocument result = null;
                            switch (key)
                            {
                                case 0:
                                    result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.Document>().Deserialize(ref reader, options);
                                    break;
                                default:
                                    // An unknown key's payload is skipped, so the reader ends
                                    // after the union, and null is returned.
                                    reader.Skip();
                                    break;
                            }

                            // Balances the DepthStep at 770, whether or not the key was
                            // recognized.
                            reader.Depth--;
                            return result;
                        }
                    }

                }

                internal class Mosaik
                {
                    internal class Core
                    {

                        /// <summary>
                        /// StoredObjectInfo is stored as a 4-element positional array: ModelType,
                        /// Language, Version, Tag.
                        /// </summary>
                        internal sealed class StoredObjectInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo value, MessagePackSerializerOptions options)
                            {
                                // Null is written as nil and comes back as null at 821.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The count 4 must match the four writes below and the indexes 0
                                // to 3 handled at 836.
                                writer.WriteArrayHeader(4);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ModelType, options);
                                // Language goes through the resolver, which for this enum means
                                // the LanguageFormatter int encoding.
                                formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Serialize(ref writer, value.Language, options);
                                // Version is written directly as an int and read back with
                                // ReadInt32 at 845.
                                writer.Write(value.Version);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Tag, options);
                            }

                            public global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The element count is read from the stream, so shorter or longer
                                // arrays are tolerated.
                                var length = reader.ReadArrayHeader();
                                // The values are collected in locals because the object is built
                                // through its constructor at 856, not through property setters.
                                var __modelType__ = default(string);
                                var __language__ = default(global::IxvoNo.Catalyst.Mosaik.Core.Language);
                                var __version__ = default(int);
                                var __tag__ = default(string);

                                // Each index fills one local, and unmatched indexes fall to Skip
                                // at 851.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __modelType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __language__ = formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Mosaik.Core.Language>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __version__ = reader.ReadInt32();
                                            break;
                                        case 3:
                                            __tag__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Elements past index 3 are discarded so that the
                                            // reader still finishes at the end of the array.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Absent positions reach the constructor as defaults; a 2-element
                                // array, for example, yields Version 0 and a null Tag. The !
                                // operator only silences nullable warnings and checks nothing.
                                var ____result = new global::IxvoNo.Catalyst.Mosaik.Core.StoredObjectInfo(__modelType__!, __language__, __version__, __tag__!);
                                // Balances the DepthStep at 826.
                                reader.Depth--;
                                return ____result;
                            }
                        }


                        /// <summary>
                        /// Language is stored as its underlying int, the same as the other enum
                        /// formatters.
                        /// </summary>
                        internal sealed class LanguageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Mosaik.Core.Language>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Mosaik.Core.Language value, MessagePackSerializerOptions options)
                            {

                                // Writes the enum's integer value with no nil branch, since an
                                // enum cannot be null.
                                writer.Write((int)value);
                            }

                            public global::IxvoNo.Catalyst.Mosaik.Core.Language Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // Casts the integer straight back, so Language's member numbering
                                // must stay fixed for stored data to keep its meaning.
                                return (global::IxvoNo.Catalyst.Mosaik.Core.Language)reader.ReadInt32();
                            }
                        }

                        /// <summary>
                        /// Polymorphic formatter for StorableObjectData, covering 17 concrete model
                        /// types with union keys 0 to 16, each written as [key, payload].
                        /// </summary>
                        internal sealed class StorableObjectDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData>
                        {
                            private readonly global::System.Collections.Generic.Dictionary<global::System.RuntimeTypeHandle, global::System.Collections.Generic.KeyValuePair<int, int>> typeToKeyAndJumpMap;
                            private readonly global::System.Collections.Generic.Dictionary<int, int> keyToJumpMap;

                            public StorableObjectDataFormatter()
                            {
                                // Each entry uses the same number as key and jump index. The keys
                                // end up in stored files, so renumbering an entry makes existing
                                // data decode as a different type. Lookup is by exact type, so
                                // PatternSpotterModel, although it derives from SpotterModel, is
                                // written under its own key 13, not 12.
                                this.typeToKeyAndJumpMap = new global::System.Collections.Generic.Dictionary<global::System.RuntimeTypeHandle, global::System.Collections.Generic.KeyValuePair<int, int>>(17, global::MessagePack.Internal.RuntimeTypeHandleEqualityComparer.Default)
                                {
                                    { typeof(global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(0, 0) },
                                    { typeof(global::IxvoNo.Catalyst.Base.PipelineData).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(1, 1) },
                                    { typeof(global::IxvoNo.Catalyst.External.DateTimeRecognizerModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(2, 2) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(3, 3) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(4, 4) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(5, 5) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(6, 6) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(7, 7) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Embeddings.FastTextData).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(8, 8) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(9, 9) },
                                    { typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(10, 10) },
                                    { typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(11, 11) },
                                    { typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(12, 12) },
                                    { typeof(global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(13, 13) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(14, 14) },
                                    { typeof(global::IxvoNo.Catalyst.Models.Special.TFIDFModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(15, 15) },
                                    { typeof(global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel).TypeHandle, new global::System.Collections.Generic.KeyValuePair<int, int>(16, 16) },
                                };

                                // The inverse of the key half of the map above. A stored key
                                // missing here is treated as unknown at 1015.
                                this.keyToJumpMap = new global::System.Collections.Generic.Dictionary<int, int>(17)
                                {
                                    { 0, 0 },
                                    { 1, 1 },
                                    { 2, 2 },
                                    { 3, 3 },
                                    { 4, 4 },
                                    { 5, 5 },
                                    { 6, 6 },
                                    { 7, 7 },
                                    { 8, 8 },
                                    { 9, 9 },
                                    { 10, 10 },
                                    { 11, 11 },
                                    { 12, 12 },
                                    { 13, 13 },
                                    { 14, 14 },
                                    { 15, 15 },
                                    { 16, 16 },
                                };
                            }

                            public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData value, MessagePackSerializerOptions options)
                            {
                                global::System.Collections.Generic.KeyValuePair<int, int> keyValuePair;
                                // Null, or a type absent from the map, falls through to nil at
                                // 996. An unlisted subclass of a listed model is not written under
                                // its base type's key.
                                if (value != null && this.typeToKeyAndJumpMap.TryGetValue(value.GetType().TypeHandle, out keyValuePair))
                                {
                                    // A FastTextData instance, for example, produces a 2-element
                                    // array whose first element is 8.
                                    writer.WriteArrayHeader(2);
                                    writer.WriteInt32(keyValuePair.Key);
                                    // The resolver is fetched only after a registered type is
                                    // found, because only that path needs it.
                                    var formatterResolver = options.Resolver;

                                    // Switches on the jump index, not on the stored key, although
                                    // the two currently coincide.
                                    switch (keyValuePair.Value)
                                    {
                                        case 0:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel)value, options);
                                            break;
                                        case 1:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PipelineData>().Serialize(ref writer, (global::IxvoNo.Catalyst.Base.PipelineData)value, options);
                                            break;
                                        case 2:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.External.DateTimeRecognizerModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.External.DateTimeRecognizerModel)value, options);
                                            break;
                                        case 3:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel)value, options);
                                            break;
                                        case 4:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel)value, options);
                                            break;
                                        case 5:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel)value, options);
                                            break;
                                        case 6:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData)value, options);
                                            break;
                                        case 7:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel)value, options);
                                            break;
                                        case 8:
                                            // The cast matches the exact type found at 930, and
                                            // the payload is written by FastTextData's own
                                            // formatter.
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastTextData>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Embeddings.FastTextData)value, options);
                                            break;
                                        case 9:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel)value, options);
                                            break;
                                        case 10:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel)value, options);
                                            break;
                                        case 11:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel)value, options);
                                            break;
                                        case 12:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel)value, options);
                                            break;
                                        case 13:
                                            // PatternSpotterModel gets its own branch, so its
                                            // Patterns list goes through its own formatter rather
                                            // than SpotterModel's.
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel)value, options);
                                            break;
                                        case 14:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData)value, options);
                                            break;
                                        case 15:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.TFIDFModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.Special.TFIDFModel)value, options);
                                            break;
                                        case 16:
                                            formatterResolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel>().Serialize(ref writer, (global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel)value, options);
                                            break;
                                        // Every jump index 0 to 16 in the map has a case above, so
                                        // this branch is reached only if the map gains an entry
                                        // without a matching case.
                                        default:
                                            break;
                                    }

                                    return;
                                }

                                // Null and unregistered types both become nil and deserialize as
                                // null.
                                writer.WriteNil();
                            }

                            public global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // A non-nil union must be exactly a 2-element array; any other
                                // shape throws, not guessing at a type.
                                if (reader.ReadArrayHeader() != 2)
                                {
                                    throw new global::System.InvalidOperationException("Invalid Union data was detected. Type:global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData");
                                }

                                // Depth counting starts after the shape check and is balanced at
                                // 1077.
                                options.Security.DepthStep(ref reader);
                                int key = reader.ReadInt32();
                                // As in the IDocument reader, a failed TryGetValue leaves key at
                                // 0, so the reset at 1015 keeps an unknown key such as 40 from
                                // being read as a LanguageDetectorModel.
                                if (!this.keyToJumpMap.TryGetValue(key, out key))
                                {
                                    // -1 matches no case and sends the payload to Skip at 1073.
                                    key = -1;
                                }

                                global::IxvoNo.Catalyst.Mosaik.Core.StorableObjectData result = null;
                                switch (key)
                                {
                                    case 0:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.LanguageDetectorModel>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.PipelineData>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.External.DateTimeRecognizerModel>().Deserialize(ref reader, options);
                                        break;
                                    case 3:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronDependencyParserModel>().Deserialize(ref reader, options);
                                        break;
                                    case 4:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.AveragePerceptronTaggerModel>().Deserialize(ref reader, options);
                                        break;
                                    case 5:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.NeuralyzerModel>().Deserialize(ref reader, options);
                                        break;
                                    case 6:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.VectorizerTrainingData>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Base.SentenceDetectorModel>().Deserialize(ref reader, options);
                                        break;
                                    case 8:
                                        // Key 8 is read back as FastTextData, mirroring the write
                                        // at 963.
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastTextData>().Deserialize(ref reader, options);
                                        break;
                                    case 9:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel>().Deserialize(ref reader, options);
                                        break;
                                    case 10:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.AveragePerceptronEntityRecognizerModel>().Deserialize(ref reader, options);
                                        break;
                                    case 11:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.LinkedSpotterModel>().Deserialize(ref reader, options);
                                        break;
                                    case 12:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.SpotterModel>().Deserialize(ref reader, options);
                                        break;
                                    case 13:
                                        // Key 13 yields a PatternSpotterModel, not a plain
                                        // SpotterModel.
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.EntityRecognition.PatternSpotterModel>().Deserialize(ref reader, options);
                                        break;
                                    case 14:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.FastTextLanguageDetectorData>().Deserialize(ref reader, options);
                                        break;
                                    case 15:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Special.TFIDFModel>().Deserialize(ref reader, options);
                                        break;
                                    case 16:
                                        result = options.Resolver.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.TopicModeling.LDAModel>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        // The payload of an unknown key is consumed, and the
                                        // method returns null, not a partial object.
                                        reader.Skip();
                                        break;
                                }

                                // Balances the DepthStep at 1011 on every path that gets past the
                                // shape check.
                                reader.Depth--;
                                return result;
                            }
                        }

                    }
                }

                internal partial class UID
                {

                    /// <summary>
                    /// UID128 is stored as a 2-element positional array of its two ulong halves,
                    /// High then Low.
                    /// </summary>
                    internal sealed class UID128Formatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.UID.UID128>
                    {

                        /// <summary>
                        /// No nil branch is needed, since a struct value always exists.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.UID.UID128 value, MessagePackSerializerOptions options)
                        {

                            // The reader below assigns index 0 to High and index 1 to Low, so the
                            // write order is part of the format.
                            writer.WriteArrayHeader(2);
                            writer.Write(value.High);
                            writer.Write(value.Low);
                        }

                        public global::IxvoNo.Catalyst.UID.UID128 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // Nil cannot become a UID128, so it throws and does not return a
                            // default identifier.
                            if (reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            // The length comes from the stream; extra elements are skipped and
                            // missing ones stay 0.
                            var length = reader.ReadArrayHeader();
                            var __High__ = default(ulong);
                            var __Low__ = default(ulong);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __High__ = reader.ReadUInt64();
                                        break;
                                    case 1:
                                        __Low__ = reader.ReadUInt64();
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // Values missing from the array default to 0; a one-element array [5],
                            // for example, gives High 5 and Low 0.
                            var ____result = new global::IxvoNo.Catalyst.UID.UID128(__High__, __Low__);
                            // Balances the DepthStep at 1106.
                            reader.Depth--;
                            return ____result;
                        }
                    }


                    /// <summary>
                    /// Identifier stored as a one-element positional array holding its value.
                    /// </summary>
                    internal sealed class UID64Formatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.UID.UID64>
                    {

                        /// <summary>
                        /// Writes a one-element array holding the single ulong value.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::IxvoNo.Catalyst.UID.UID64 value, MessagePackSerializerOptions options)
                        {

                            writer.WriteArrayHeader(1);
                            writer.Write(value.Value);
                        }

                        /// <summary>
                        /// Reads the one-element array written by Serialize back into a UID64.
                        /// </summary>
                        public global::IxvoNo.Catalyst.UID.UID64 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                // Nil is rejected with an exception because the struct has no null
                                // form.
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            // Any element count is accepted: index 0 fills Value and the rest are
                            // skipped.
                            var length = reader.ReadArrayHeader();
                            var __Value__ = default(ulong);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __Value__ = reader.ReadUInt64();
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // An empty array leaves Value at 0, so the identifier is built from 0.
                            var ____result = new global::IxvoNo.Catalyst.UID.UID64(__Value__);
                            reader.Depth--;
                            return ____result;
                        }
                    }

                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612

#pragma warning restore SA1129 // Do not use default value type constructor
#pragma warning restore SA1309 // Field names should not begin with underscore
#pragma warning restore SA1312 // Variable names should begin with lower-case letter
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1649 // File name should match first type name
