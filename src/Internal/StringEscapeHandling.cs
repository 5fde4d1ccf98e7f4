namespace IxvoNo.Internal;

/// <summary>
/// Specifies how strings are escaped when writing JSON text.
/// </summary>
public enum StringEscapeHandling
{
    /// <summary>
    /// Only control characters (e.g. newline) are escaped.
    /// </summary>
    Default = 0,

    /// <summary>
    /// All non-ASCII and control characters are escaped.
    /// </summary>
    EscapeNonAscii = 1,

    /// <summary>
    /// HTML (&lt;, &gt;, &amp;, ', ") and control characters are escaped.
    /// </summary>
    EscapeHtml = 2
}
