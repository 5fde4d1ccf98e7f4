/*
 * Holds one headword and its list of part-of-speech definition groups, mapped from the JSON keys
 * "hw" and "posVbDefs".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class AuthDef
{
	[JsonPropertyName("hw")]
	public string Headword { get; set; }

	[JsonPropertyName("posVbDefs")]
	public List<PosVerboseDef> PosVerboseDefs { get; set; } = new List<PosVerboseDef>();
}
