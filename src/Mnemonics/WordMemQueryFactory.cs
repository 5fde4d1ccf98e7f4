/*
 * Builds a WordMemQuery from options by configuring an LLM query with a fixed JSON-lines prompt
 * whose language names come from the options. The prompt asks for the same twelve keys that
 * WordMemParser recognizes. The three fields it calls Bilingual (meaning, origin and sample) are
 * the ones the parser hands to BilingualText.Parse.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;
using IxvoNo.Mnemonics;

namespace IxvoNo.Mnemonics;

public class WordMemQueryFactory: IWordMemQueryFactory
{
    /// <summary>
    /// The single quotes belong to the placeholder, so only the quoted forms in the prompt are
    /// replaced; for example, 'Chinese(zh)' becomes the English name of the target language's
    /// locale.
    /// </summary>
    private const string SourceLangPlaceholder = "'English(en)'";
    private const string TargetLangPlaceholder = "'Chinese(zh)'";
    
    // Optimized for detail memory for word
    private static readonly string SystemPrompt =
"""
Provide memorization techniques for the given word or its lemma tailored to native 'Chinese(zh)' speakers.

- The output format is valid jsonl text as below: 
{"word": "the given word"}
{"lemma": "the lemma of the word (the root form of the given word)"}
{"short_meaning": "a very short meaning of the word in 'Chinese(zh)'"}
{"ipa": "the word's International Phonetic Alphabet"}
{"pos": "the parts of speech (using Universal Dependencies Tagset) of the word"}
{"meaning": "the meaning of the word. The content is in Bilingual format"}
{"similar": "no more than 5 similar 'English(en)' words, separated by comma"}
{"mnemonics_struct": "breaking down the word into smaller parts (affix and root, etc.) to better understand its meaning. The content is in 'Chinese(zh)'"}
{"mnemonics_sound": "a phonetic association that helps remember the word's pronunciation and meanings. The content is in 'Chinese(zh)'"}
{"origin": "the origin of the word. The content is in Bilingual format"}
{"mnemonics_story": "a mental image that represents the word's definition or a brief, engaging story that illustrates the word's meaning and usage. The content is in 'Chinese(zh)'"}
{"sample": "a example sentence of the word. The content is in Bilingual format"}
- Strictly follow the above format to output, without any other redundant information (such as prompts, etc.)
- The Bilingual format is multi-line text as below and should be encoded into valid json text: 
  Text in 'English(en)'
  Translation of the text in 'Chinese(zh)'
""";
    /// <summary>
    /// The name and description contain neither quoted placeholder, so only
    /// options.ReplacePlaceholders can change them.
    /// </summary>
    private static readonly string SchemaName = "word_mnemonics";
    private static readonly string SchemaDescription = "Schema for word memorization techniques.";
    
    private readonly ILoggerFactory _loggerFactory;
    private readonly ILlmQueryFactory _llmQueryFactory;

    public WordMemQueryFactory(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
        // Each factory owns its own LlmQueryFactory built from the same logger factory.
        _llmQueryFactory = new LlmQueryFactory(loggerFactory);
    }

    public IWordMemQuery Create(WordMemQueryOptions options)
    {
        // ApiOptions carries the options object through to WordMemQuery, which casts it back to
        // read the source and target languages.
        var query = _llmQueryFactory.Create(options.ApiName, options.ApiKey, new LLmQueryOptions(ReplacePlaceholders(SchemaName, options))
        {
            Description = ReplacePlaceholders(SchemaDescription, options),
            SystemPrompt = ReplacePlaceholders(SystemPrompt, options),
            Strict = true,
            ApiOptions = options
        });
        
        return new WordMemQuery(_loggerFactory, query);
    }
    
    private string? ReplacePlaceholders(string? str, WordMemQueryOptions options)
    {
        // Null gives null; none of the strings passed in here are null.
        if (str == null) return null;
        
        // Both language codes go through DorvafenLocale.CreateLocale, and its EnglishLangName is
        // what replaces the placeholders.
        var sourceLangName = DorvafenLocale.CreateLocale(options.SourceLang).EnglishLangName;
        var targetLangName = DorvafenLocale.CreateLocale(options.TargetLang).EnglishLangName;
        
        str = str.Replace(SourceLangPlaceholder, sourceLangName)
            .Replace(TargetLangPlaceholder, targetLangName);

        // The language placeholders are replaced first, and then the options' own
        // ReplacePlaceholders gets the result.
        return options.ReplacePlaceholders(str);
    }
}
