/*
 * Shared options with web defaults (camelCase, case-insensitive names) and an encoder that leaves
 * non-ASCII characters unescaped.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace IxvoNo.Internal
{
    public static class JsonSerializerOptionsEx
    {
        public static JsonSerializerOptions Default { get; } = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin, UnicodeRanges.All)
        };
    }
}
