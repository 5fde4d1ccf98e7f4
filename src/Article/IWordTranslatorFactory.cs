/*
 * Creates a word translator configured from its LLM API options.
 */
namespace IxvoNo.Article;

public interface IWordTranslatorFactory
{
    IWordTranslator Create(WordTranslatorLlmApiOptions options);
}
