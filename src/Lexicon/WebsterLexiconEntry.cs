/*
 * JSON-serializable entry with a head word under "hw" and a definitions list.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon
{
  public class WebsterLexiconEntry
  {
    [JsonPropertyName("hw")]
    public string Hw { get; set; }

    [JsonPropertyName("definitions")]
    public List<string> Definitions { get; set; } = new List<string>();
  }
}
