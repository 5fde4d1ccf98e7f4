/*
 * Builds a translator for one language pair. It fills a one-sentence prompt and an optional schema
 * with the source and target languages from the options, creates an LLM query from them, and wraps
 * that query in a PlainTextTranslator. Language substitution is ordinal text replacement of the
 * $(...) markers, done after the options' own ReplacePlaceholders has run.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class PlainTextTranslatorFactory : IPlainTextTranslatorFactory
{
    /// <summary>
    /// No marker is a substring of another, so the order in which the markers are replaced does not
    /// change the result.
    /// </summary>
    private const string SourceLangNamePlaceholder = "$(English)";
    private const string SourceLangTagPlaceholder = "$(en)";
    private const string TargetLangNamePlaceholder = "$(Chinese)";
    private const string TargetLangTagPlaceholder = "$(zh)";

    private readonly ILlmQueryFactory _llmQueryFactory;

    public PlainTextTranslatorFactory(ILoggerFactory loggerFactory)
    {
        _llmQueryFactory = new LlmQueryFactory(loggerFactory);
    }

    private string SystemPrompt => $" Translate the provided text from {SourceLangNamePlaceholder}({SourceLangTagPlaceholder}) into {TargetLangNamePlaceholder}({TargetLangTagPlaceholder}).";

    private string SchemaName => "text_translation";

    private string SchemaDescription => "Schema for handling text translations";

    /// <summary>
    /// Empty by default. A JsonSchema set in the options replaces it, and either one is passed
    /// through JsonUtils.Format.
    /// </summary>
    protected virtual string JsonSchema => string.Empty;

    public IPlainTextTranslator Create(PlainTextTranslatorLlmApiOptions options)
    {
        return new PlainTextTranslator(CreateQuery(options));
    }

    private ILlmQuery CreateQuery(PlainTextTranslatorLlmApiOptions options)
    {
        var jsonSchema = IxvoNo.Internal.JsonUtils.Format(options.JsonSchema ?? JsonSchema, false);
        return _llmQueryFactory.Create(options.ApiName, options.ApiKey, new LLmQueryOptions(ReplacePlaceholders(SchemaName, options))
        {
            ApiOptions = options,
            Description = ReplacePlaceholders(SchemaDescription, options),
            JsonSchema = ReplacePlaceholders(jsonSchema, options),
            SystemPrompt = ReplacePlaceholders(SystemPrompt, options),
            Strict = true
        });
    }

    /// <summary>
    /// Example: the prompt becomes " Translate the provided text from S(s) into T(t).", where S and
    /// T are the locales' English names and s and t are their tags.
    /// </summary>
    private string? ReplacePlaceholders(string str, PlainTextTranslatorLlmApiOptions options)
    {
        var sourceLang = DorvafenLocale.CreateLocale(options.SourceLang);
        var targetLang = DorvafenLocale.CreateLocale(options.TargetLang);
        var sourceLangName = sourceLang.EnglishLangName;
        var targetLangName = targetLang.EnglishLangName;
        var sourceLangTag = sourceLang.Lang;
        var targetLangTag = targetLang.Lang;
        str = options.ReplacePlaceholders(str);
        return str
            .Replace(SourceLangNamePlaceholder, sourceLangName)
            .Replace(TargetLangNamePlaceholder, targetLangName)
            .Replace(SourceLangTagPlaceholder, sourceLangTag)
            .Replace(TargetLangTagPlaceholder, targetLangTag);
    }
}
