/*
 * Represents a sentence or title in several languages: a list of language texts, plus an optional
 * explicit source language and source text that otherwise default to the first entry. Normalize
 * rebuilds the list with the source text first, followed by the target texts sorted by the given
 * language priorities.
 */
using System.Text.Json.Serialization;
using IxvoNo.Internal.Extensions.ListExtensions;
using IxvoNo.Internal.Locale;

namespace IxvoNo.Article;

public class MlText
{
    private string? _sourceLang;
    private string? _sourceText;
    
    [JsonPropertyName("txts")]
    public List<LangText> LangTexts { get; set; } = new();
    
    [JsonPropertyName("lang")]
    public string? SourceLang
    {
        // With no explicit language, the first entry's language is used only when no explicit
        // source text was set either.
        get => _sourceLang ?? (_sourceText == null ? LangTexts.FirstOrDefault().Lang : null);
        set => _sourceLang = value;
    }
    
    [JsonPropertyName("txt")]
    public string? SourceText
    {
        get => _sourceText ?? LangTexts.FirstOrDefault().Text;
        set => _sourceText = value;
    }
    
    [JsonIgnore]
    public LangText? Source => GetLangText(SourceLang);

    [JsonIgnore]
    public LangText? Target => LangTexts.FirstOrDefault(x => x.Lang != SourceLang);
    
    [JsonIgnore]
    public IEnumerable<LangText> Targets => LangTexts.Where(x => x.Lang != SourceLang);

    public LangText? GetLangText(string? langTag)
    {
        var lt = LangTexts.FirstOrDefault(t => t.Lang == langTag);
        if (!lt.IsEmpty)
        {
            return lt;
        }
        else if (langTag == null || langTag == SourceLang)
        {
            return new LangText(SourceText, SourceLang);
        }

        return null;
    }

    public void Normalize(IReadOnlyList<string> priorities)
    {
        var lang = LangTag.GetLang(SourceLang);
        SourceLang = string.IsNullOrEmpty(lang) ? DorvafenLocale.DefaultLangPrimary : lang;
        var text = new LangText(SourceText, SourceLang);
        // Drops untagged texts and any text in the same language as the source, such as a regional
        // variant. The list is materialised before LangTexts is cleared.
        var texts = Targets.Where(x => x.Lang != null && !LangTag.IsSameLanguage(x.Lang, SourceLang)).ToList().SortByPriority(priorities, s => s.Lang);
        LangTexts.Clear();
        LangTexts.Add(text);
        LangTexts.AddRange(texts);
    }
}
