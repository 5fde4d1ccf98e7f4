using System.Text.Json;
using System.Text.Json.Serialization;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Declare [JsonConverter(typeof(UID128Converter2))] on UID128 properties/fields that need to be serialized as their hex string representations.
    /// </summary>
    public sealed class UID128Converter2 : JsonConverter<UID128>
    {
        public override UID128 Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON null maps to the default UID128, but a number or other non-string token makes
            // GetString throw, unlike the Newtonsoft converter.
            string? s = reader.GetString();
            return s is not null ? UID128.Parse(s) : default;
        }
        
        public override void Write(Utf8JsonWriter writer, UID128 value, JsonSerializerOptions options)
                                        => writer.WriteStringValue(value.ToString());
    }    
}
