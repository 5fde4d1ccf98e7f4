/*
 * Base exception for lexicon errors, with the three usual constructors: none, a message, or a
 * message with an inner exception.
 */
namespace IxvoNo.Lexicon;

public class LexiconException : Exception
{
    public LexiconException()
    {

    }

    public LexiconException(string message) : base(message)
    {
        
    }

    public LexiconException(string message, Exception innerException) : base(message, innerException)
    {
        
    }
}
