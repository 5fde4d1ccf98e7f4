/*
 * A sentence's translation state: not translated, in flight, completed or failed.
 */
namespace IxvoNo.Translation;

public enum SentenceStatus
{
    NotTranslated = 0,
    InFlight,
    Completed,
    Failed
}
