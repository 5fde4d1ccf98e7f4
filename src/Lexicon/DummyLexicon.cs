/*
 * An ILiteralLexicon with no content: both lookups return their Empty results for any input, the
 * names are fixed, and both language tags are "en".
 */
namespace IxvoNo.Lexicon;

public class DummyLexicon : ILiteralLexicon
{
	public HtmlResult LookupHtmlResult(string searchString,
		string langCode = null) => HtmlResult.Empty;
	
	public TextResult LookupTextResult(string searchString, string langCode = null) => TextResult.Empty;

	public void Dispose()
	{}

	public string ShortName => "Lexicon";

	public string Name => "Dummy Lexicon";

	public string Title { get; set; } = string.Empty;

	public string FromLangTag { get; } = "en";

	public string ToLangTag { get; } = "en";
}
