using System.Text.Json;
using System.Text.Json.Nodes;

namespace IxvoNo.Internal;

public static class JsonUtils
{
    /// <summary>
    /// Peels the last segment off a path such as ["a"][1]["b"]: key is "b" (quotes dropped) or
    /// "[1]" (an index keeps its brackets), remaining the path before it ("" when none is left).
    /// A path without brackets is one plain key.
    /// </summary>
    public static void GetComponents(string path, out string remaining, out string key)
    {
        path = path.Trim();
        var start = path.EndsWith(']') ? path.LastIndexOf('[') : -1;
        if (start < 0)
        {
            remaining = string.Empty;
            key = path;
            return;
        }
        remaining = path[..start];
        var segment = path[start..];
        var inner = segment[1..^1].Trim();
        key = inner.Length >= 2 && inner[0] is '"' or '\'' && inner[^1] == inner[0] ? inner[1..^1] : segment;
    }

    /// <summary>
    /// Re-writes JSON indented or compact; empty or invalid JSON comes back unchanged.
    /// </summary>
    public static string Format(this string json, bool indented = true)
    {
        if (string.IsNullOrWhiteSpace(json))
            return json;
        try
        {
            return JsonNode.Parse(json)?.ToJsonString(new JsonSerializerOptions { WriteIndented = indented }) ?? json;
        }
        catch (JsonException)
        {
            return json;
        }
    }
}
