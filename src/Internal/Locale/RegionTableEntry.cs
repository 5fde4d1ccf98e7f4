/*
 * Deserializes one region record from JSON (code, default language and names per language) and
 * resolves a display name with fallbacks.
 */
using System.Text.Json.Serialization;


namespace IxvoNo.Internal.Locale;


internal class RegionTableEntry
{
    public static readonly RegionTableEntry Empty = new()
    {
        Code = string.Empty,
        DefaultLang = string.Empty,
        LangNames = []
    };

    [JsonPropertyName("code")]
    public string? Code { get; set; }

    [JsonPropertyName("lang")]
    public string? DefaultLang { get; set; }

    [JsonPropertyName("names")]
    public Dictionary<string, string> LangNames { get; set; } = [];

    /// <summary>
    /// Tries lang, then DefaultLang, then Code, with keys matched case-sensitively: given names
    /// {"en": "Japan"} and default "en", asking for "fr" gives "Japan"; Empty gives "".
    /// </summary>
    public string GetLocalizedName(string lang)
    {
        if (LangNames.TryGetValue(lang, out var name))
        {
            return name;
        }

        if (!string.IsNullOrEmpty(DefaultLang) && LangNames.TryGetValue(DefaultLang, out name))
        {
            return name;
        }

        return Code ?? string.Empty;
    }
}
