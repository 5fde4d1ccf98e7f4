/*
 * Supplies the prompts and schema name that the base translator factory uses to build an LLM
 * query, and wraps that query in a new MlArticleGenerator. The JSON-mode prompt asks for an
 * article with the required words marked in HTML. The plain prompt asks for alternating "en:" and
 * "zh:" lines, which the generator's streaming parser groups into sentences, taking the first pair
 * as the title.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class MlArticleGeneratorFactory : MlTranslatorFactoryBase, IMlArticleGeneratorFactory
{
    /// <summary>
    /// Both prompts embed this exact token where the writer's style is named. A replacement applies
    /// only under a key that is the identical string.
    /// </summary>
    public const string WriterPlaceholder = "$(Hemingway)";
    
    public MlArticleGeneratorFactory(ILoggerFactory loggerFactory) : base(loggerFactory)
    {
    }

    protected override string SystemPromptForJson => """
Create an article using the provided words.

- The source language: 'English(en)'.
- The target languages: 'Chinese(zh)'.
- Use each provided word at least once. 
- You may utilize inflected forms of these words.
- The order of words is not restricted, but maintain coherence in the article.
- The article's length should not exceed four times the number of provided words.
- Ensure the narrative flows coherently and aligns with $(Hemingway)'s writing style.
- Break the article into paragraphs when needed.
- Split the paragraph into sentences.
- Highlight each required word in the source text with html tag <b>and </b> (and do not use Markdown syntax).
- Double check and ensure every provided words are in the article and highlighted.
- Translate all sentences into one or more target languages.
- Highlight the corresponding translation of the required word in the translated text with html syntax <b w="the_source_word"> and </b>. Make sure the value of attribute 'w' is the corresponding source word.
- List all the provided words that need to be included in the article.
""";

    /// <summary>
    /// The output format here must agree with the generator's ParseLine: a language tag, a colon,
    /// then the text on one line. The first line is the title because the generator stores its
    /// first sentence as Title.
    /// </summary>
    protected override string SystemPrompt => """
Create an essay using the provided words.

- Determine an appropriate title for the essay based on its content.
- The first line of the text will be the title of the essay.
- The source language: 'English(en)'.
- The target languages: 'Chinese(zh)'.
- All the provided words should be used in the essay and use each provided word at least once. 
- You may utilize inflected forms of these words.
- The order of words is not restricted, but maintain coherence in the essay.
- The essay should be as short as possible and the length of the essay should less than three times the number of provided words.
- Ensure the narrative flows coherently and aligns with $(Hemingway)'s writing style.
- Split the text into sentences.
- Translate all sentences into one or more target languages.
- Do not using Markdown and HTML, only plain text.
- The output format is: 
en: source sentence
zh: translation in Chinese
...

- Strictly follow the above format to output, without any other redundant information (such as prompts, etc.)
- double check that all text are translated.
""";

    protected override string SchemaName => "multilingual_essay";

    protected override string SchemaDescription => "Schema for handling multilingual texts with translations";

    /// <summary>
    /// Each call creates a new query from the options and a new generator around it.
    /// </summary>
    public IMlArticleGenerator Create(MlTranslatorLlmApiOptions options)
    {
        var query = CreateQuery(options);
        return new MlArticleGenerator(LoggerFactory.CreateLogger<MlArticleGenerator>(), query);
    }
}
