namespace IxvoNo.Lexicon.Index;

/// <summary>
/// These strings are stored in the header and matched ordinally by IndexWriterFactory.
/// </summary>
public static class IndexType
{
    // from binary data
    public static string Binary { get; } = "binary";

    // from trie-dawg data
    public static string Dawg { get; } = "dawg";
}
