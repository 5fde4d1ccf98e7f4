/*
 * Mutable descriptor for an Exs lexicon. SqliteExsLexicon fills every property in Open, and its
 * strings start as empty rather than null.
 */
namespace IxvoNo.Lexicon;

public class ExsLexiconInfo : IExsLexiconInfo
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;

    public string FromLangTag { get; set; } = string.Empty;

    public string ToLangTag { get; set; } = string.Empty;

    public ExsCategory Category { get; set; }

    public int ItemCount { get; set; }
}
