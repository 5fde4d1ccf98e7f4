namespace IxvoNo.Internal.Exceptions;

public static class ExceptionExtensions
{
    /// <summary>
    /// The exception's type, message and stack trace, with those of its inner exceptions.
    /// </summary>
    public static string ToLongString(this Exception ex) => ex.ToString();
}
