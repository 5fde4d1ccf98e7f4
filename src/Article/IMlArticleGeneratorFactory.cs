/*
 * Creates an article generator configured from LLM API options.
 */
namespace IxvoNo.Article;

public interface IMlArticleGeneratorFactory
{
    IMlArticleGenerator Create(MlTranslatorLlmApiOptions options);
}
