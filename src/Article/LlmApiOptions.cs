/*
 * Holds the settings for one LLM API connection, plus a table of placeholder strings that
 * ReplacePlaceholders substitutes into text. CreateFrom copies all of these settings into a
 * derived options type.
 */
using IxvoNo.Article;

namespace IxvoNo.Article;

public class LlmApiOptions
{
    public string ApiName { get; set; }
    public string ApiKey { get; set; }
    public string Model { get; set; }
    public string Endpoint { get; set; }
    public string JsonSchema { get; set; }
    public bool DisableJsonSchema { get; set; }

    /// <summary>
    /// TryAdd keeps the first replacement registered for a placeholder. A duplicate key returns
    /// false and leaves the earlier value in place.
    /// </summary>
    public bool AddReplacement(string placeholder, string replacement)
    {
        return _replacementDictionary.TryAdd(placeholder, replacement);
    }

    public string ReplacePlaceholders(string str)
    {
        var s = str;
        
        // Replacements apply in dictionary enumeration order, and each one works on the output of
        // the ones before it.
        foreach (var pair in _replacementDictionary)
        {
            s = s.Replace(pair.Key, pair.Value);
        }
        
        return s;
    }

    private Dictionary<string, string> _replacementDictionary = new();

    public static T CreateFrom<T>(LlmApiOptions llmApiOptions) where T : LlmApiOptions, new()
    {
        var newOptions = new T();
        newOptions.ApiName = llmApiOptions.ApiName;
        newOptions.ApiKey = llmApiOptions.ApiKey;
        newOptions.Model = llmApiOptions.Model;
        newOptions.Endpoint = llmApiOptions.Endpoint;
        newOptions.JsonSchema = llmApiOptions.JsonSchema;
        newOptions.DisableJsonSchema = llmApiOptions.DisableJsonSchema;
        // The dictionary reference is shared, not copied, so a replacement added through either
        // object is seen by both.
        newOptions._replacementDictionary = llmApiOptions._replacementDictionary;
        return newOptions;
    }
}
