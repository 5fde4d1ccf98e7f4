/*
 * Turns word-translator options into a configured WordTranslator. Create builds one list of
 * fields, with word always first and then lemma, pos and ipa unless turned off. It derives both
 * the system prompt and, in JSON mode, the schema from that list, so the prompt's wording, the
 * schema's properties and required names, and the tab-separated columns stay in the same order.
 * The prompt and schema go into one LLM query, which the returned translator wraps.
 */
using System.Text.Json.Nodes;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;

namespace IxvoNo.Article;

/// <summary>
/// Builds word translators. In JSON mode the answer is {"words":[{"word","lemma","pos","ipa",
/// "txts":[{"lang","txt"}]}]}; with DisableJsonSchema set it is one tab-separated line per word in
/// the column order <see cref="WordTranslator.DecodeDelimiterString"/> reads. Each No* option
/// leaves its field out of both.
/// </summary>
public class WordTranslatorFactory : IWordTranslatorFactory
{
    private const string SchemaName = "word_translation";
    private const string SchemaDescription = "Schema for handling word translations";

    private readonly ILoggerFactory _loggerFactory;
    private readonly ILlmQueryFactory _llmQueryFactory;

    public WordTranslatorFactory(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
        // The query factory is built from the same logger factory the translators log through.
        _llmQueryFactory = new LlmQueryFactory(loggerFactory);
    }

    public IWordTranslator Create(WordTranslatorLlmApiOptions options)
    {
        // With only NoPos set, the fields are word, lemma and ipa, in that order.
        var fields = new List<(string Name, string Description)> { ("word", "the word as provided") };
        if (!options.NoLemma) fields.Add(("lemma", "its lemma (root form)"));
        if (!options.NoPos) fields.Add(("pos", "its part of speech (Universal Dependencies tagset)"));
        if (!options.NoIpa) fields.Add(("ipa", "its International Phonetic Alphabet"));

        // A JsonSchema given in the options takes precedence over the built one. With
        // DisableJsonSchema set, the query gets no schema and the prompt asks for tab-separated
        // lines instead.
        var jsonSchema = options.DisableJsonSchema ? null : JsonUtils.Format(options.JsonSchema ?? BuildJsonSchema(fields), false);
        // The options' ReplacePlaceholders is applied to the finished prompt before it goes to the
        // query.
        var query = _llmQueryFactory.Create(options.ApiName, options.ApiKey, new LLmQueryOptions(SchemaName)
        {
            ApiOptions = options,
            Description = SchemaDescription,
            JsonSchema = jsonSchema,
            SystemPrompt = options.ReplacePlaceholders(BuildSystemPrompt(options, fields)),
            Strict = true
        });
        return new WordTranslator(_loggerFactory.CreateLogger<WordTranslator>(), query);
    }

    private static string BuildSystemPrompt(WordTranslatorLlmApiOptions options, List<(string Name, string Description)> fields)
    {
        // With no SourceLang set, the source falls back to DorvafenLocale.DefaultLangPrimary.
        var sourceLang = DorvafenLocale.CreateLocale(options.SourceLang ?? DorvafenLocale.DefaultLangPrimary);
        // Each target tag becomes "EnglishName(lang)". These entries are listed in the prompt and
        // also serve as the trailing column names in tab-separated mode.
        var targetLangs = options.TargetLangs.Select(DorvafenLocale.CreateLocale).Select(x => $"{x.EnglishLangName}({x.Lang})").ToList();
        var prompt = $"""
            Translate each of the provided comma-separated words into one or more target languages.

            - The source language: {sourceLang.EnglishLangName}({sourceLang.Lang}).
            - The target languages: {string.Join(", ", targetLangs)}.
            - Keep the order of the words.
            - For each word give {string.Join(", ", fields.Select(x => x.Description))} and one short translation in each target language.

            """;
        // In JSON mode the translations go into the schema's txts array rather than extra columns.
        if (!options.DisableJsonSchema)
        {
            return prompt + "- Put the translations in 'txts', one per target language, with its language tag in 'lang'.";
        }

        // The tab-separated columns: the fields, then one translation per target language.
        return prompt + $"""
            - The output format is one line per word, the columns separated by a tab: {string.Join(", ", fields.Select(x => x.Name).Concat(targetLangs))}
            - Strictly follow the above format to output, without any other redundant information (such as prompts, etc.)
            """;
    }

    /// <summary>
    /// Strict structured output: every property is required and no others are allowed.
    /// </summary>
    private static string BuildJsonSchema(List<(string Name, string Description)> fields)
    {
        // Each txts entry is a strict object with exactly a lang and a txt string.
        var txt = new JsonObject
        {
            ["type"] = "object",
            ["properties"] = new JsonObject
            {
                ["lang"] = new JsonObject { ["type"] = "string", ["description"] = "Language tag" },
                ["txt"] = new JsonObject { ["type"] = "string", ["description"] = "Translation in that language" }
            },
            ["required"] = new JsonArray("lang", "txt"),
            ["additionalProperties"] = false
        };
        var properties = new JsonObject();
        foreach (var (name, description) in fields)
        {
            // Each field becomes a string property carrying the same description the prompt uses.
            properties[name] = new JsonObject { ["type"] = "string", ["description"] = description };
        }
        // txts comes after the fields, matching its position at the end of the required list.
        properties["txts"] = new JsonObject { ["type"] = "array", ["items"] = txt };
        var word = new JsonObject
        {
            ["type"] = "object",
            ["properties"] = properties,
            ["required"] = new JsonArray(fields.Select(x => (JsonNode)x.Name).Append("txts").ToArray()),
            ["additionalProperties"] = false
        };
        // The root requires a words array of word objects, serialized as one compact string.
        return new JsonObject
        {
            ["type"] = "object",
            ["properties"] = new JsonObject { ["words"] = new JsonObject { ["type"] = "array", ["items"] = word } },
            ["required"] = new JsonArray("words"),
            ["additionalProperties"] = false
        }.ToJsonString();
    }
}
