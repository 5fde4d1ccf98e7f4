/*
 * Turns translator options into a configured LLM query. Derived classes provide the prompt texts,
 * schema name and description. This class picks the JSON or line-format prompt, formats the
 * schema, and substitutes real languages for the English and Chinese placeholders before handing
 * everything to its own LlmQueryFactory. CreateQuery is the entry point: it calls
 * BuildQueryOptions, which routes the schema name, description, schema and prompt through
 * ReplacePlaceholders. Substitution is plain ordinal text replacement, so the placeholder
 * constants must match the derived prompts character for character.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public abstract class MlTranslatorFactoryBase
{
    /// <summary>
    /// Includes the surrounding single quotes, so the substituted language text appears in the
    /// prompt without quotes.
    /// </summary>
    protected const string SourceLangPlaceholder = "'English(en)'";
    protected const string TargetLangsPlaceholder = "'Chinese(zh)'";
    /// <summary>
    /// The raw literal is the three sample lines, each ending in a newline. It is replaced only
    /// where a prompt contains exactly that block, line endings included.
    /// </summary>
    protected const string OutputFormatPlaceholder = """
            en: source sentence
            zh: translation in Chinese
            ...

            """;
    /// <summary>
    /// Exposed to derived classes so they can create loggers for the translators they build.
    /// </summary>
    protected readonly ILoggerFactory LoggerFactory;
    private readonly ILlmQueryFactory _llmQueryFactory;

    protected abstract string SystemPrompt { get; }

    protected abstract string SystemPromptForJson { get; }

    protected abstract string SchemaName { get; }

    protected abstract string SchemaDescription { get; }

    /// <summary>
    /// Default structured-output schema: a title with its translations, paragraphs made of
    /// sentences that each carry per-language translations, and a word list. Every property is
    /// required and additional properties are disallowed at each object level. A JsonSchema set in
    /// the options takes precedence over it.
    /// </summary>
    protected virtual string JsonSchema =>
    """
    {
    "type": "object",
    "properties": {
        "sourceLangTag": {
            "type": "string",
            "description": "BCP 47 language tag of source language"
        },
        "targetLangTags": {
            "type": "array",
            "description": "One or more target languages",
            "items": {
                "type": "string",
                "description": "BCP 47 language tag"
            },
            "additionalProperties": false
        },
        "title": {
            "type": "object",
            "properties": {
                "txt": {
                    "type": "string",
                    "description": "Title in source language"
                },
                "txts": {
                    "type": "array",
                    "description": "Title's translations",
                    "items": {
                        "type": "object",
                        "description": "The translation and language tag",
                        "properties": {
                            "lang": {
                                "type": "string",
                                "description": "Language tag"
                            },
                            "txt": {
                                "type": "string",
                                "description": "Title in that language"
                            }
                        },
                        "required": [
                            "lang",
                            "txt"
                        ],
                        "additionalProperties": false
                    },
                    "additionalProperties": false
                }
            },
            "required": [
                "txt",
                "txts"
            ],
            "additionalProperties": false
        },
        "paras": {
            "type": "array",
            "description": "The array contains all paragraphs of the article",
            "items": {
                "type": "object",
                "description": "The paragraph",
                "properties": {
                    "ss": {
                        "type": "array",
                        "description": "All sentences of the paragraph",
                        "items": {
                            "type": "object",
                            "properties": {
                                "txt": {
                                    "type": "string",
                                    "description": "Sentence in source language"
                                },
                                "txts": {
                                    "type": "array",
                                    "description": "Translations of the sentence",
                                    "items": {
                                        "type": "object",
                                        "description": "The translation and language tag",
                                        "properties": {
                                            "lang": {
                                                "type": "string",
                                                "description": "Language tag"
                                            },
                                            "txt": {
                                                "type": "string",
                                                "description": "Sentence in that language"
                                            }
                                        },
                                        "required": [
                                            "lang",
                                            "txt"
                                        ],
                                        "additionalProperties": false
                                    },
                                    "additionalProperties": false
                                }
                            },
                            "required": [
                                "txt",
                                "txts"
                            ],
                            "additionalProperties": false
                        }
                    }
                },
                "required": [
                    "ss"
                ],
                "additionalProperties": false
            },
            "additionalProperties": false
        },
        "words": {
            "type": "array",
            "description": "Word list. Ensure that each word and its translations are encapsulated within separate objects in the array. The word list should leave empty if not provided.",
            "items": {
                "type": "object",
                "properties": {
                    "txt": {
                        "type": "string",
                        "description": "The source word"
                    },
                    "txts": {
                        "type": "array",
                        "description": "Translations of the words",
                        "items": {
                            "type": "object",
                            "description": "The word or its translation and it's language tag",
                            "properties": {
                                "lang": {
                                    "type": "string",
                                    "description": "Language tag"
                                },
                                "txt": {
                                    "type": "string",
                                    "description": "Word in that language"
                                }
                            },
                            "required": [
                                "lang",
                                "txt"
                            ],
                            "additionalProperties": false
                        },
                        "additionalProperties": false
                    }
                },
                "required": [
                    "txt",
                    "txts"
                ],
                "additionalProperties": false
            },
            "additionalProperties": false
        }
    },
    "required": [
        "sourceLangTag",
        "targetLangTags",
        "title",
        "paras",
        "words"
    ],
    "additionalProperties": false
    }
    """;

    /// <summary>
    /// Each factory instance owns its own LlmQueryFactory, built from the same logger factory.
    /// </summary>
    protected MlTranslatorFactoryBase(ILoggerFactory loggerFactory)
    {
        LoggerFactory = loggerFactory;
        _llmQueryFactory = new LlmQueryFactory(loggerFactory);
    }

    /// <summary>
    /// Selects the API by name, authenticates with the options' key, and passes fully substituted
    /// query options.
    /// </summary>
    protected ILlmQuery CreateQuery(MlTranslatorLlmApiOptions options)
    {
        return _llmQueryFactory.Create(options.ApiName, options.ApiKey, BuildQueryOptions(options));
    }

    private LLmQueryOptions BuildQueryOptions(MlTranslatorLlmApiOptions options)
    {
        // When the schema is disabled, no schema is sent and the line-format prompt is used.
        // Otherwise the options' schema takes precedence over the built-in one and is passed
        // through JsonUtils.Format before placeholder substitution.
        var jsonSchema = options.DisableJsonSchema ? null : JsonUtils.Format(options.JsonSchema ?? JsonSchema, false);
        // Every text field goes through the same substitution, and Strict is set in both modes.
        return new LLmQueryOptions(ReplacePlaceholders(SchemaName, options))
        {
            ApiOptions = options,
            Description = ReplacePlaceholders(SchemaDescription, options),
            JsonSchema = ReplacePlaceholders(jsonSchema, options),
            SystemPrompt = ReplacePlaceholders(options.DisableJsonSchema ? SystemPrompt : SystemPromptForJson, options),
            Strict = true
        };
    }

    /// <summary>
    /// Returns null for null input, which is how a disabled schema stays null. The options' own
    /// ReplacePlaceholders runs first, then the three language placeholders are replaced. Example
    /// with targets ["zh", " ", "ja"]: the blank entry is dropped, so the target placeholder
    /// becomes two comma-separated Name(tag) entries. The output block becomes a source line, one
    /// translation line per target, and a closing "..." line.
    /// </summary>
    private string? ReplacePlaceholders(string? str, MlTranslatorLlmApiOptions options)
    {
        if (str == null)
        {
            return null;
        }
        // Falls back to DorvafenLocale.DefaultLangPrimary when no source language is set.
        var sourceLang = DorvafenLocale.CreateLocale(options.SourceLang ?? DorvafenLocale.DefaultLangPrimary);
        // Blank or whitespace tags are skipped before locale creation. An empty list gives an
        // empty target string and an output block with only the source line and "...".
        var targetLangs = options.TargetLangs.Where(x => !string.IsNullOrWhiteSpace(x)).Select(DorvafenLocale.CreateLocale).ToList();
        str = options.ReplacePlaceholders(str);
        str = str.Replace(SourceLangPlaceholder, $"{sourceLang.EnglishLangName}({sourceLang.Lang})");
        var targetLangsStr = string.Join(", ", targetLangs.Select(x => $"{x.EnglishLangName}({x.Lang})"));
        str = str.Replace(TargetLangsPlaceholder, targetLangsStr);
        var outputFormat = $"{sourceLang.Lang}: sentence in source language\n";
        foreach (var targetLang in targetLangs)
        {
            outputFormat += $"{targetLang.Lang}: translation of the sentence in {targetLang.EnglishLangName}\n";
        }
        outputFormat += "...\n";
        // The generated block is worded differently from the placeholder, so running the
        // replacement again leaves the result unchanged.
        str = str.Replace(OutputFormatPlaceholder, outputFormat);
        return str;
    }

}
