// Stands in for the Mosaik.Core part of the Catalyst NLP library (no registry serves it): the storable
// model base classes, stored-object info, the Language JSON converters and language codes.
using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.External;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Models.Embeddings;
using IxvoNo.Catalyst.Models.Embeddings.FastText;
using IxvoNo.Catalyst.Models.EntityRecognition;
using IxvoNo.Catalyst.Models.Special;
using IxvoNo.Catalyst.Models.TopicModeling;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Base of every model kind the object store keeps; the tags are those the generated union
    /// formatter writes.
    /// </summary>
    [Union(0, typeof(LanguageDetectorModel))]
    [Union(1, typeof(PipelineData))]
    [Union(2, typeof(DateTimeRecognizerModel))]
    [Union(3, typeof(AveragePerceptronDependencyParserModel))]
    [Union(4, typeof(AveragePerceptronTaggerModel))]
    [Union(5, typeof(NeuralyzerModel))]
    [Union(6, typeof(VectorizerTrainingData))]
    [Union(7, typeof(SentenceDetectorModel))]
    [Union(8, typeof(FastTextData))]
    [Union(9, typeof(StarSpaceModel))]
    [Union(10, typeof(AveragePerceptronEntityRecognizerModel))]
    [Union(11, typeof(LinkedSpotterModel))]
    [Union(12, typeof(SpotterModel))]
    [Union(13, typeof(PatternSpotterModel))]
    [Union(14, typeof(FastTextLanguageDetectorData))]
    [Union(15, typeof(TFIDFModel))]
    [Union(16, typeof(LDAModel))]
    public abstract class StorableObjectData
    {
    }

    /// <summary>
    /// Storable model data of the model type <typeparamref name="T"/>.
    /// </summary>
    public abstract class StorableObjectData<T> : StorableObjectData
    {
    }

    /// <summary>
    /// Where and as what a model is stored: its type name, language, version and tag.
    /// </summary>
    public class StoredObjectInfo
    {
        public StoredObjectInfo(string modelType, Language language, int version, string tag)
        {
            ModelType = modelType;
            Language = language;
            Version = version;
            Tag = tag;
        }

        public string ModelType { get; }
        public Language Language { get; }
        public int Version { get; }
        public string Tag { get; }
    }

    /// <summary>
    /// Newtonsoft.Json converter writing a <see cref="Language"/> as its name.
    /// </summary>
    public class LanguageConverter : Newtonsoft.Json.JsonConverter<Language>
    {
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, Language value, Newtonsoft.Json.JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override Language ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, Language existingValue, bool hasExistingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            return Enum.Parse<Language>((string)reader.Value);
        }
    }

    /// <summary>
    /// System.Text.Json converter writing a <see cref="Language"/> as its name.
    /// </summary>
    public class LanguageConverter2 : System.Text.Json.Serialization.JsonConverter<Language>
    {
        public override Language Read(ref System.Text.Json.Utf8JsonReader reader, Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
        {
            return Enum.Parse<Language>(reader.GetString());
        }

        public override void Write(System.Text.Json.Utf8JsonWriter writer, Language value, System.Text.Json.JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }

    /// <summary>
    /// Conversions between <see cref="Language"/> and language codes.
    /// </summary>
    public static class Languages
    {
        /// <summary>
        /// ISO 639-1 codes in the order of the <see cref="Language"/> members; Unknown and Any have none.
        /// </summary>
        private static readonly string[] _codes =
        {
            "ab", "aa", "af", "sq", "am", "ar", "an", "hy", "as", "ae", "ay", "az", "ba", "eu", "be",
            "bn", "bh", "bi", "bs", "br", "bg", "my", "ca", "ch", "ce", "zh", "cu", "cv", "kw", "co",
            "hr", "cs", "da", "dv", "nl", "dz", "en", "eo", "et", "fo", "fj", "fi", "fr", "gd", "gl",
            "ka", "de", "el", "gn", "gu", "ht", "ha", "he", "hz", "hi", "ho", "hu", "is", "io", "id",
            "ia", "ie", "iu", "ik", "ga", "it", "ja", "jv", "kl", "kn", "ks", "kk", "km", "ki", "rw",
            "ky", "kv", "ko", "kj", "ku", "lo", "la", "lv", "li", "ln", "lt", "lb", "mk", "mg", "ms",
            "ml", "mt", "gv", "mi", "mr", "mh", "mo", "mn", "na", "nv", "nd", "nr", "ng", "ne", "se",
            "no", "nb", "nn", "ny", "oc", "or", "om", "os", "pi", "pa", "fa", "pl", "pt", "ps", "qu",
            "rm", "ro", "rn", "ru", "sm", "sg", "sa", "sc", "sr", "sn", "ii", "sd", "si", "sk", "sl",
            "so", "st", "es", "su", "sw", "ss", "sv", "tl", "ty", "tg", "ta", "tt", "te", "th", "bo",
            "ti", "to", "ts", "tn", "tr", "tk", "tw", "ug", "uk", "ur", "uz", "vi", "vo", "wa", "cy",
            "fy", "wo", "xh", "yi", "yo", "za", "zu", "", "",
        };

        /// <summary>
        /// The two-letter ISO 639-1 code of <paramref name="language"/>, e.g. "en" for English.
        /// </summary>
        public static string EnumToCode(Language language) => _codes[(int)language];
    }
}
