/*
 * Thin wrapper that forwards hashing and translation to one LLM query. The translation is whatever
 * the query returns, which may be null.
 */
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class PlainTextTranslator(ILlmQuery llmQuery) : IPlainTextTranslator
{
    private readonly ILlmQuery _llmQuery = llmQuery;

    public string ComputeHash(string key) => _llmQuery.ComputeHash(key);

    public async Task<string?> TranslateAsync(string plainText)
    {
        return await _llmQuery.QueryAsync(plainText);
    }
}
