/*
 * Kinds of translation error: unknown, missing API key, or network failure.
 */
namespace IxvoNo.Translation;

public enum TranslationErrorKind
{
    Unknown = 0,
    ApiKeyMissing,
    NetworkError
}
