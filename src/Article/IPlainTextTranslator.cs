/*
 * A plain-text translator that returns null when it yields no translation.
 */
namespace IxvoNo.Article;

public interface IPlainTextTranslator
{
    string ComputeHash(string key);

    Task<string?> TranslateAsync(string plainText);
}
