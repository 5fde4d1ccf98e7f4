/*
 * Holds a source text with a target and an optional second target, serialized as l1, l2 and l3,
 * with copying and newline-based parsing.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class BilingualText
{
	public BilingualText(string sourceText, string targetText)
	{
		SourceText = sourceText;
		TargetText = targetText;
	}

	[JsonPropertyName("l1")]
	public string SourceText { get; }

	[JsonPropertyName("l2")]
	public string TargetText { get; }

	[JsonPropertyName("l3")]
	public string SecondTargetText { get; set; }

	public BilingualText Clone() => new BilingualText(SourceText, TargetText)
	{
		SecondTargetText = SecondTargetText
	};

	public static BilingualText Parse(string s)
	{
		string sourceText = null;
		string targetText = null;
		string secondTargetText = null;

		// Splits only on '\n': "a\nb" gives source "a", target "b" and no second target, lines
		// past the third are dropped, and any '\r' stays in the text.
		var textList = s.Split('\n');
		if (textList.Length >= 1)
		{
			sourceText = textList[0];
		}
		if (textList.Length >= 2)
		{
			targetText = textList[1];
		}
		if (textList.Length >= 3)
		{
			secondTargetText = textList[2];
		}

		return new BilingualText(sourceText, targetText)
		{
			SecondTargetText = secondTargetText,
		};
	}

	public static readonly BilingualText Empty = new BilingualText(null, null);
}
