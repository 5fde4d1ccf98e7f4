/*
 * Creates a plain-text translator configured from its LLM API options.
 */
namespace IxvoNo.Article;

public interface IPlainTextTranslatorFactory
{
    IPlainTextTranslator Create(PlainTextTranslatorLlmApiOptions options);
}
