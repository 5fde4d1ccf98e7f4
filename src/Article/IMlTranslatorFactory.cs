/*
 * Creates a multilingual translator configured from LLM API options.
 */
namespace IxvoNo.Article;

public interface IMlTranslatorFactory
{
    IMlTranslator Create(MlTranslatorLlmApiOptions options);
}
