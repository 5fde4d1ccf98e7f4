/*
 * Holds a head word and its definitions. Entries are copied into its own list, so later changes to
 * the passed list don't reach it.
 */
namespace IxvoNo.Lexicon
{
  public class TextResult
  {
    public static TextResult Empty => new TextResult(string.Empty, null);

    public TextResult(string headWord, IReadOnlyList<string>? entries)
    {
      HeadWord = headWord ?? string.Empty;

      if (entries != null && entries.Count > 0)
        _definitions.AddRange(entries);
    }

    public string HeadWord { get; }

    public IReadOnlyList<string> Definitions => _definitions;

    /// <summary>
    /// True only when both parts are empty. A head word with no definitions still counts as
    /// non-empty.
    /// </summary>
    public bool IsEmpty()
    {
      return string.IsNullOrEmpty(HeadWord) && Definitions?.Count == 0;
    }

    private readonly List<string> _definitions = new List<string>();
  }
}
