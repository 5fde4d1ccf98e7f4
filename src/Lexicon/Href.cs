/*
 * Plain title and URL pair; both start as empty strings.
 */
namespace IxvoNo.Lexicon;

public class Href
{
    public string Title { get; set; } = string.Empty;

    public string Url { get; set; } = string.Empty;
}
