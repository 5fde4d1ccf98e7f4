/*
 * Carries a failure category and a message to a caller's onError handler.
 */
using IxvoNo.Translation;

namespace IxvoNo.Translation;

public sealed record TranslationError(
    TranslationErrorKind Kind,
    string Message);
