#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591 // document public APIs

#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1309 // Field names should not begin with underscore
#pragma warning disable SA1312 // Parameter names should begin with lower-case letter
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack
{
    using System;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver
    {
        internal partial class IxvoNo
        {
            internal partial class Catalyst
            {
                internal partial class Models
                {
                    internal partial class Embeddings
                    {
                        internal partial class FastText
                        {
                            internal sealed partial class ModelTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType>
                            {
                            }
                        }

                        internal sealed class FastTextDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.FastTextData>
                        {
                            private static global::System.ReadOnlySpan<byte> GetSpan_Dimensions() => new byte[11] { 170, 68, 105, 109, 101, 110, 115, 105, 111, 110, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Buckets() => new byte[8] { 167, 66, 117, 99, 107, 101, 116, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ContextWindow() => new byte[14] { 173, 67, 111, 110, 116, 101, 120, 116, 87, 105, 110, 100, 111, 119 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MinimumCount() => new byte[13] { 172, 77, 105, 110, 105, 109, 117, 109, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MinimumNgrams() => new byte[14] { 173, 77, 105, 110, 105, 109, 117, 109, 78, 103, 114, 97, 109, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MaximumNgrams() => new byte[14] { 173, 77, 97, 120, 105, 109, 117, 109, 78, 103, 114, 97, 109, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MaximumWordNgrams() => new byte[18] { 177, 77, 97, 120, 105, 109, 117, 109, 87, 111, 114, 100, 78, 103, 114, 97, 109, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MinimumWordNgramsCounts() => new byte[24] { 183, 77, 105, 110, 105, 109, 117, 109, 87, 111, 114, 100, 78, 103, 114, 97, 109, 115, 67, 111, 117, 110, 116, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_StoreTrainingData() => new byte[18] { 177, 83, 116, 111, 114, 101, 84, 114, 97, 105, 110, 105, 110, 103, 68, 97, 116, 97 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ReusePreviousCorpusFactor() => new byte[26] { 185, 82, 101, 117, 115, 101, 80, 114, 101, 118, 105, 111, 117, 115, 67, 111, 114, 112, 117, 115, 70, 97, 99, 116, 111, 114 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_CBowUseWordNgrams() => new byte[18] { 177, 67, 66, 111, 119, 85, 115, 101, 87, 111, 114, 100, 78, 103, 114, 97, 109, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Epoch() => new byte[6] { 165, 69, 112, 111, 99, 104 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_LearningRate() => new byte[13] { 172, 76, 101, 97, 114, 110, 105, 110, 103, 82, 97, 116, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_LearningRateUpdateRate() => new byte[23] { 182, 76, 101, 97, 114, 110, 105, 110, 103, 82, 97, 116, 101, 85, 112, 100, 97, 116, 101, 82, 97, 116, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Threads() => new byte[8] { 167, 84, 104, 114, 101, 97, 100, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_NegativeSamplingCount() => new byte[22] { 181, 78, 101, 103, 97, 116, 105, 118, 101, 83, 97, 109, 112, 108, 105, 110, 103, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_SamplingThreshold() => new byte[18] { 177, 83, 97, 109, 112, 108, 105, 110, 103, 84, 104, 114, 101, 115, 104, 111, 108, 100 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Type() => new byte[5] { 164, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Loss() => new byte[5] { 164, 76, 111, 115, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_VectorQuantization() => new byte[19] { 178, 86, 101, 99, 116, 111, 114, 81, 117, 97, 110, 116, 105, 122, 97, 116, 105, 111, 110 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_EntryCount() => new byte[11] { 170, 69, 110, 116, 114, 121, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_LabelCount() => new byte[11] { 170, 76, 97, 98, 101, 108, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_SubwordCount() => new byte[13] { 172, 83, 117, 98, 119, 111, 114, 100, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_IsTrained() => new byte[10] { 169, 73, 115, 84, 114, 97, 105, 110, 101, 100 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Entries() => new byte[8] { 167, 69, 110, 116, 114, 105, 101, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Labels() => new byte[7] { 166, 76, 97, 98, 101, 108, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_EntryHashToIndex() => new byte[17] { 176, 69, 110, 116, 114, 121, 72, 97, 115, 104, 84, 111, 73, 110, 100, 101, 120 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_LabelHashToIndex() => new byte[17] { 176, 76, 97, 98, 101, 108, 72, 97, 115, 104, 84, 111, 73, 110, 100, 101, 120 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_SubwordHashToIndex() => new byte[19] { 178, 83, 117, 98, 119, 111, 114, 100, 72, 97, 115, 104, 84, 111, 73, 110, 100, 101, 120 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ThreadPriority() => new byte[15] { 174, 84, 104, 114, 101, 97, 100, 80, 114, 105, 111, 114, 105, 116, 121 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_TrainingHistory() => new byte[16] { 175, 84, 114, 97, 105, 110, 105, 110, 103, 72, 105, 115, 116, 111, 114, 121 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_IgnoreCase() => new byte[11] { 170, 73, 103, 110, 111, 114, 101, 67, 97, 115, 101 };

                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.FastTextData value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteMapHeader(32);
                                writer.WriteRaw(GetSpan_Dimensions());
                                writer.Write(value.Dimensions);
                                writer.WriteRaw(GetSpan_Buckets());
                                writer.Write(value.Buckets);
                                writer.WriteRaw(GetSpan_ContextWindow());
                                writer.Write(value.ContextWindow);
                                writer.WriteRaw(GetSpan_MinimumCount());
                                writer.Write(value.MinimumCount);
                                writer.WriteRaw(GetSpan_MinimumNgrams());
                                writer.Write(value.MinimumNgrams);
                                writer.WriteRaw(GetSpan_MaximumNgrams());
                                writer.Write(value.MaximumNgrams);
                                writer.WriteRaw(GetSpan_MaximumWordNgrams());
                                writer.Write(value.MaximumWordNgrams);
                                writer.WriteRaw(GetSpan_MinimumWordNgramsCounts());
                                writer.Write(value.MinimumWordNgramsCounts);
                                writer.WriteRaw(GetSpan_StoreTrainingData());
                                writer.Write(value.StoreTrainingData);
                                writer.WriteRaw(GetSpan_ReusePreviousCorpusFactor());
                                writer.Write(value.ReusePreviousCorpusFactor);
                                writer.WriteRaw(GetSpan_CBowUseWordNgrams());
                                writer.Write(value.CBowUseWordNgrams);
                                writer.WriteRaw(GetSpan_Epoch());
                                writer.Write(value.Epoch);
                                writer.WriteRaw(GetSpan_LearningRate());
                                writer.Write(value.LearningRate);
                                writer.WriteRaw(GetSpan_LearningRateUpdateRate());
                                writer.Write(value.LearningRateUpdateRate);
                                writer.WriteRaw(GetSpan_Threads());
                                writer.Write(value.Threads);
                                writer.WriteRaw(GetSpan_NegativeSamplingCount());
                                writer.Write(value.NegativeSamplingCount);
                                writer.WriteRaw(GetSpan_SamplingThreshold());
                                writer.Write(value.SamplingThreshold);
                                writer.WriteRaw(GetSpan_Type());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType>(formatterResolver).Serialize(ref writer, value.Type, options);
                                writer.WriteRaw(GetSpan_Loss());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType>(formatterResolver).Serialize(ref writer, value.Loss, options);
                                writer.WriteRaw(GetSpan_VectorQuantization());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.QuantizationType>(formatterResolver).Serialize(ref writer, value.VectorQuantization, options);
                                writer.WriteRaw(GetSpan_EntryCount());
                                writer.Write(value.EntryCount);
                                writer.WriteRaw(GetSpan_LabelCount());
                                writer.Write(value.LabelCount);
                                writer.WriteRaw(GetSpan_SubwordCount());
                                writer.Write(value.SubwordCount);
                                writer.WriteRaw(GetSpan_IsTrained());
                                writer.Write(value.IsTrained);
                                writer.WriteRaw(GetSpan_Entries());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Serialize(ref writer, value.Entries, options);
                                writer.WriteRaw(GetSpan_Labels());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Serialize(ref writer, value.Labels, options);
                                writer.WriteRaw(GetSpan_EntryHashToIndex());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Serialize(ref writer, value.EntryHashToIndex, options);
                                writer.WriteRaw(GetSpan_LabelHashToIndex());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Serialize(ref writer, value.LabelHashToIndex, options);
                                writer.WriteRaw(GetSpan_SubwordHashToIndex());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Serialize(ref writer, value.SubwordHashToIndex, options);
                                writer.WriteRaw(GetSpan_ThreadPriority());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Threading.ThreadPriority>(formatterResolver).Serialize(ref writer, value.ThreadPriority, options);
                                writer.WriteRaw(GetSpan_TrainingHistory());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Interfaces.TrainingHistory>(formatterResolver).Serialize(ref writer, value.TrainingHistory, options);
                                writer.WriteRaw(GetSpan_IgnoreCase());
                                writer.Write(value.IgnoreCase);
                            }

                            public global::IxvoNo.Catalyst.Models.Embeddings.FastTextData Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil()) return null;

                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                int length = reader.ReadMapHeader();
                                global::IxvoNo.Catalyst.Models.Embeddings.FastTextData result = new global::IxvoNo.Catalyst.Models.Embeddings.FastTextData();

                                for (int i = 0; i < length; i++)
                                {
                                    global::System.ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        case 4:
                                            ulong stringKeyUInt04 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt04)
                                            {
                                                case 1701869908ul:
                                                    result.Type = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.ModelType>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                case 1936944972ul:
                                                    result.Loss = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.FastText.LossType>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                            }

                                            break;

                                        case 5:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 448344846405ul) { break; }

                                            result.Epoch = reader.ReadInt32();
                                            continue;

                                        case 6:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 126909394608460ul) { break; }

                                            result.Labels = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 7:
                                            ulong stringKeyUInt07 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt07)
                                            {
                                                case 32479991798327380ul:
                                                    result.Threads = reader.ReadInt32();
                                                    continue;
                                                case 32481125887929925ul:
                                                    result.Entries = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                case 32497601263924546ul:
                                                    result.Buckets = reader.ReadUInt32();
                                                    continue;
                                            }

                                            break;

                                        case 9:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IsTrained().Slice(1))) { break; }

                                            result.IsTrained = reader.ReadBoolean();
                                            continue;

                                        case 10:
                                            ulong stringKeyUInt010 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt010)
                                            {
                                                case 7008556987288807241ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 25971ul) { break; }

                                                    result.IgnoreCase = reader.ReadBoolean();
                                                    continue;
                                                case 8028074728749885764ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 29550ul) { break; }

                                                    result.Dimensions = reader.ReadInt32();
                                                    continue;
                                                case 8462056357688926540ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 29806ul) { break; }

                                                    result.LabelCount = reader.ReadInt32();
                                                    continue;
                                                case 8462056413742788165ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 29806ul) { break; }

                                                    result.EntryCount = reader.ReadInt32();
                                                    continue;
                                            }

                                            break;

                                        case 12:
                                            ulong stringKeyUInt012 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt012)
                                            {
                                                case 4856132121282114899ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1953396079ul) { break; }

                                                    result.SubwordCount = reader.ReadInt32();
                                                    continue;
                                                case 4858668685783361869ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1953396079ul) { break; }

                                                    result.MinimumCount = reader.ReadInt32();
                                                    continue;
                                                case 7453010356431054156ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1702125906ul) { break; }

                                                    result.LearningRate = reader.ReadSingle();
                                                    continue;
                                            }

                                            break;

                                        case 13:
                                            ulong stringKeyUInt013 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt013)
                                            {
                                                case 5651302220200569165ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 495756341863ul) { break; }

                                                    result.MinimumNgrams = reader.ReadInt32();
                                                    continue;
                                                case 5651302220201222477ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 495756341863ul) { break; }

                                                    result.MaximumNgrams = reader.ReadInt32();
                                                    continue;
                                                case 6301794155738591043ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 512969961065ul) { break; }

                                                    result.ContextWindow = reader.ReadInt32();
                                                    continue;
                                            }

                                            break;

                                        case 14:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ThreadPriority().Slice(1))) { break; }

                                            result.ThreadPriority = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Threading.ThreadPriority>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 15:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_TrainingHistory().Slice(1))) { break; }

                                            result.TrainingHistory = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Interfaces.TrainingHistory>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 16:
                                            ulong stringKeyUInt016 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt016)
                                            {
                                                case 8314006017497260364ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 8675450682040341608ul) { break; }

                                                    result.LabelHashToIndex = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                case 8314006073551121989ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 8675450682040341608ul) { break; }

                                                    result.EntryHashToIndex = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                            }

                                            break;

                                        case 17:
                                            ulong stringKeyUInt017 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt017)
                                            {
                                                case 6297566464860701251ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_CBowUseWordNgrams().Slice(9))) { break; }

                                                    result.CBowUseWordNgrams = reader.ReadBoolean();
                                                    continue;
                                                case 6299820566542573901ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MaximumWordNgrams().Slice(9))) { break; }

                                                    result.MaximumWordNgrams = reader.ReadInt32();
                                                    continue;
                                                case 7021767563712361555ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_StoreTrainingData().Slice(9))) { break; }

                                                    result.StoreTrainingData = reader.ReadBoolean();
                                                    continue;
                                                case 7453010347808350547ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_SamplingThreshold().Slice(9))) { break; }

                                                    result.SamplingThreshold = reader.ReadDouble();
                                                    continue;
                                            }

                                            break;

                                        case 18:
                                            ulong stringKeyUInt018 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt018)
                                            {
                                                case 5216420091471754579ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_SubwordHashToIndex().Slice(9))) { break; }

                                                    result.SubwordHashToIndex = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                case 8453663798570739030ul:
                                                    if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_VectorQuantization().Slice(9))) { break; }

                                                    result.VectorQuantization = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Base.QuantizationType>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                            }

                                            break;

                                        case 21:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_NegativeSamplingCount().Slice(1))) { break; }

                                            result.NegativeSamplingCount = reader.ReadInt32();
                                            continue;

                                        case 22:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_LearningRateUpdateRate().Slice(1))) { break; }

                                            result.LearningRateUpdateRate = reader.ReadInt64();
                                            continue;

                                        case 23:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MinimumWordNgramsCounts().Slice(1))) { break; }

                                            result.MinimumWordNgramsCounts = reader.ReadInt32();
                                            continue;

                                        case 25:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ReusePreviousCorpusFactor().Slice(1))) { break; }

                                            result.ReusePreviousCorpusFactor = reader.ReadDouble();
                                            continue;
                                    }

                                    reader.Skip();
                                }

                                reader.Depth--;
                                return result;
                            }
                        }

                        internal sealed partial class StarSpaceModelFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel>
                        {
                            private static global::System.ReadOnlySpan<byte> GetSpan_Type() => new byte[5] { 164, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ContextWindow() => new byte[14] { 173, 67, 111, 110, 116, 101, 120, 116, 87, 105, 110, 100, 111, 119 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_InvariantCase() => new byte[14] { 173, 73, 110, 118, 97, 114, 105, 97, 110, 116, 67, 97, 115, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Epoch() => new byte[6] { 165, 69, 112, 111, 99, 104 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_IsTrained() => new byte[10] { 169, 73, 115, 84, 114, 97, 105, 110, 101, 100 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ThreadPriority() => new byte[15] { 174, 84, 104, 114, 101, 97, 100, 80, 114, 105, 111, 114, 105, 116, 121 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_EntryHashToIndex() => new byte[17] { 176, 69, 110, 116, 114, 121, 72, 97, 115, 104, 84, 111, 73, 110, 100, 101, 120 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_Entries() => new byte[8] { 167, 69, 110, 116, 114, 105, 101, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_MinimumCount() => new byte[13] { 172, 77, 105, 110, 105, 109, 117, 109, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_EntryCount() => new byte[11] { 170, 69, 110, 116, 114, 121, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_ThreadCount() => new byte[12] { 171, 84, 104, 114, 101, 97, 100, 67, 111, 117, 110, 116 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_TrainWordEmbeddings() => new byte[20] { 179, 84, 114, 97, 105, 110, 87, 111, 114, 100, 69, 109, 98, 101, 100, 100, 105, 110, 103, 115 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_BatchSize() => new byte[10] { 169, 66, 97, 116, 99, 104, 83, 105, 122, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_LossType() => new byte[9] { 168, 76, 111, 115, 115, 84, 121, 112, 101 };

                            private static global::System.ReadOnlySpan<byte> GetSpan_NegativeSamplingSearchLimit() => new byte[28] { 187, 78, 101, 103, 97, 116, 105, 118, 101, 83, 97, 109, 112, 108, 105, 110, 103, 83, 101, 97, 114, 99, 104, 76, 105, 109, 105, 116 };

                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteMapHeader(15);
                                writer.WriteRaw(GetSpan_Type());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType>(formatterResolver).Serialize(ref writer, value.Type, options);
                                writer.WriteRaw(GetSpan_ContextWindow());
                                writer.Write(value.ContextWindow);
                                writer.WriteRaw(GetSpan_InvariantCase());
                                writer.Write(value.InvariantCase);
                                writer.WriteRaw(GetSpan_Epoch());
                                writer.Write(value.Epoch);
                                writer.WriteRaw(GetSpan_IsTrained());
                                writer.Write(value.IsTrained);
                                writer.WriteRaw(GetSpan_ThreadPriority());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Threading.ThreadPriority>(formatterResolver).Serialize(ref writer, value.ThreadPriority, options);
                                writer.WriteRaw(GetSpan_EntryHashToIndex());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Serialize(ref writer, value.EntryHashToIndex, options);
                                writer.WriteRaw(GetSpan_Entries());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Serialize(ref writer, value.Entries, options);
                                writer.WriteRaw(GetSpan_MinimumCount());
                                writer.Write(value.MinimumCount);
                                writer.WriteRaw(GetSpan_EntryCount());
                                writer.Write(value.EntryCount);
                                writer.WriteRaw(GetSpan_ThreadCount());
                                writer.Write(value.ThreadCount);
                                writer.WriteRaw(GetSpan_TrainWordEmbeddings());
                                writer.Write(value.TrainWordEmbeddings);
                                writer.WriteRaw(GetSpan_BatchSize());
                                writer.Write(value.BatchSize);
                                writer.WriteRaw(GetSpan_LossType());
                                global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType>(formatterResolver).Serialize(ref writer, value.LossType, options);
                                writer.WriteRaw(GetSpan_NegativeSamplingSearchLimit());
                                writer.Write(value.NegativeSamplingSearchLimit);
                            }

                            public global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil()) return null;

                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                int length = reader.ReadMapHeader();
                                global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel result = new global::IxvoNo.Catalyst.Models.Embeddings.StarSpaceModel();

                                for (int i = 0; i < length; i++)
                                {
                                    global::System.ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        case 4:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1701869908ul) { break; }

                                            result.Type = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 5:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 448344846405ul) { break; }

                                            result.Epoch = reader.ReadInt32();
                                            continue;

                                        case 7:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 32481125887929925ul) { break; }

                                            result.Entries = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<int, global::IxvoNo.Catalyst.Models.Embeddings.FastText.Entry>>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 8:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7309475598843473740ul) { break; }

                                            result.LossType = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 9:
                                            ulong stringKeyUInt09 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt09)
                                            {
                                                case 7308895112519775049ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 100ul) { break; }

                                                    result.IsTrained = reader.ReadBoolean();
                                                    continue;
                                                case 8820673052992102722ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 101ul) { break; }

                                                    result.BatchSize = reader.ReadInt32();
                                                    continue;
                                            }

                                            break;

                                        case 10:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_EntryCount().Slice(1))) { break; }

                                            result.EntryCount = reader.ReadInt32();
                                            continue;

                                        case 11:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ThreadCount().Slice(1))) { break; }

                                            result.ThreadCount = reader.ReadInt32();
                                            continue;

                                        case 12:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MinimumCount().Slice(1))) { break; }

                                            result.MinimumCount = reader.ReadInt32();
                                            continue;

                                        case 13:
                                            ulong stringKeyUInt013 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                            switch (stringKeyUInt013)
                                            {
                                                case 6301794155738591043ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 512969961065ul) { break; }

                                                    result.ContextWindow = reader.ReadInt32();
                                                    continue;
                                                case 7953754356895346249ul:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 435727450996ul) { break; }

                                                    result.InvariantCase = reader.ReadBoolean();
                                                    continue;
                                            }

                                            break;

                                        case 14:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ThreadPriority().Slice(1))) { break; }

                                            result.ThreadPriority = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Threading.ThreadPriority>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 16:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_EntryHashToIndex().Slice(1))) { break; }

                                            result.EntryHashToIndex = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<uint, int>>(formatterResolver).Deserialize(ref reader, options);
                                            continue;

                                        case 19:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_TrainWordEmbeddings().Slice(1))) { break; }

                                            result.TrainWordEmbeddings = reader.ReadBoolean();
                                            continue;

                                        case 27:
                                            if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_NegativeSamplingSearchLimit().Slice(1))) { break; }

                                            result.NegativeSamplingSearchLimit = reader.ReadInt32();
                                            continue;
                                    }

                                    reader.Skip();
                                }

                                reader.Depth--;
                                return result;
                            }
                        }

                        internal partial class StarSpace
                        {
                            internal sealed class InputTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputType>
                            {
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.InputType)reader.ReadInt32();
                                }
                            }

                            internal sealed class LossTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType>
                            {
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.LossType)reader.ReadInt32();
                                }
                            }

                            internal sealed class ModelTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType>
                            {
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.ModelType)reader.ReadInt32();
                                }
                            }

                            internal sealed class SimilarityTypeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityType>
                            {
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityType value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityType Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    return (global::IxvoNo.Catalyst.Models.Embeddings.StarSpace.SimilarityType)reader.ReadInt32();
                                }
                            }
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
#pragma warning restore SA1312 // Parameter names should begin with lower-case letter
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1649 // File name should match first type name
