using IxvoNo.Article;

namespace IxvoNo.Mnemonics;

/// <summary>
/// SourceLang and TargetLang are language codes that the factory passes to DorvafenLocale.CreateLocale.
/// </summary>
public class WordMemQueryOptions: LlmApiOptions
{
    public string SourceLang { get; set; }
    public string TargetLang { get; set; }
}
