namespace IxvoNo.Article;

/// <summary>
/// Languages are tags; each No* option leaves that column out of the prompt, schema and answer.
/// </summary>
public class WordTranslatorLlmApiOptions : LlmApiOptions
{
    public string? SourceLang { get; set; }
    public string[] TargetLangs { get; set; } = Array.Empty<string>();
    public bool NoLemma { get; set; }
    public bool NoPos { get; set; }
    public bool NoIpa { get; set; }
}
