/*
 * A LexiconException subtype that adds no state; its three constructors only forward the message
 * and inner exception to the base.
 */
namespace IxvoNo.Lexicon;

public class LexiconFormatException : LexiconException
{
    public LexiconFormatException()
    {
    }

    public LexiconFormatException(string message)
        : base(message)
    {
    }

    public LexiconFormatException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
