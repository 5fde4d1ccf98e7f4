/*
 * Supplies the English-to-Chinese prompt texts and schema name that the base class turns into a
 * configured LLM query, then wraps that query in an MlTranslator. The quoted language strings and
 * the sample output lines in these prompts must match the base class's placeholder constants
 * exactly, because that is how the base class substitutes the languages from the options. If that
 * wording is edited here, the substitution no longer happens. The JSON prompt is used unless the
 * options disable the schema; in that case the line-format prompt is used.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class MlTranslatorFactory(ILoggerFactory loggerFactory) : MlTranslatorFactoryBase(loggerFactory), IMlTranslatorFactory
{
    /// <summary>
    /// Used when the JSON schema is enabled. It describes the input as an optional title line
    /// followed by a comma-separated line of words to highlight. It asks for &lt;b w="..."&gt;
    /// markers that tie each translated highlight back to its source word.
    /// </summary>
    protected override string SystemPromptForJson => """
          Translate the provided text (source text) into one or more target languages.

          - The first line of the source text will be the title of the article if it is provided.
          - The second line of the input will be comma-separated words or their lemmas which needed to be highlighted.
          - The source language: 'English(en)'.
          - The target languages: 'Chinese(zh)'.
          - Determine an appropriate title for the article based on its content if the title not provided.
          - Keep the original paragraph arrangement. The original text consists of one or more paragraphs, and after translation, the text should be organized into a two-tiered structure of paragraphs and sentences. Ensure that the paragraph structure remains unchanged, and the translated text must have the same number of paragraphs as the original.
          - Split the paragraph into sentences.
          - Highlight each word (the_source_word) if provided in the source text with html tag <b>and </b> (and do not use Markdown syntax).
          - Ensure that each word and its translations are encapsulated within separate objects in the 'words' array
          - Translate all sentences into one or more target languages.
          - Highlight the corresponding translation of the source word in the translated text with html syntax <b w="the_source_word"> and </b>. Make sure the value of attribute 'w' is the corresponding source word.
         """;

    /// <summary>
    /// Used only when DisableJsonSchema is set. Its 'en:' and 'zh:' sample lines contain the
    /// output-format placeholder, which the base class replaces with one line per requested
    /// language.
    /// </summary>
    protected override string SystemPrompt =>
        " Translate the provided text (source text) into one or more target languages \u200B\u200Bsentence by sentence to generate bilingual or multilingual comparative reading texts\n" +
        " \n" +
        " - The first line of the source text will be the title of the article if it is provided.\n" +
        " - The source language: 'English(en)'.\n" +
        " - The target languages: 'Chinese(zh)'.\n" +
        " - Split the text into sentences.\n" +
        " - Translate all sentences into one or more target languages.\n" +
        " - The output format is: \n" +
        "en: source sentence\n" +
        "zh: translation in Chinese\n" +
        "...\n" +
        "\n" +
        " - Strictly follow the above format to output, without any other redundant information (such as prompts, etc.)\n" +
        " - double check that all text are translated.";

    protected override string SchemaName => "multilingual_translation";

    protected override string SchemaDescription => "Schema for handling multilingual text translations";

    /// <summary>
    /// A new query is built on every call, so each translator gets its own query configured from
    /// these options.
    /// </summary>
    public IMlTranslator Create(MlTranslatorLlmApiOptions options)
    {
        var query = CreateQuery(options);
        return new MlTranslator(LoggerFactory.CreateLogger<MlTranslator>(), query);
    }
}
