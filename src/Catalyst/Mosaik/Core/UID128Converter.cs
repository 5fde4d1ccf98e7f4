using Newtonsoft.Json;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Newtonsoft.Json serializer that can be applied to declarations that use <see cref="UID128"/> to have them be serialized as strings.
    /// </summary>
    /// <example>[JsonConverter(typeof(UID128Converter))]</example>
    public class UID128Converter : JsonConverter<UID128>
    {
        public override void WriteJson(JsonWriter writer, UID128 value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override UID128 ReadJson(JsonReader reader, Type objectType, UID128 existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null or any non-string token reads as the default UID128 instead of failing,
            // so an absent identifier deserializes without an error.
            string? s = reader.Value as string;
            if (s == null)
            {
                return default;
            }
            return UID128.Parse(s);
        }
    }
}
