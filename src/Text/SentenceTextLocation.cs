/*
 * Pairs a sentence's text with its offset and length. The text goes through Check.NotNull and a
 * non-empty Check.Requires before it is stored.
 */
using IxvoNo.Internal;

namespace IxvoNo.Text;

public class SentenceTextLocation
{
    public SentenceTextLocation(string text, SentenceLocation location)
    {
        Text = Check.NotNull(text, nameof(text));
        Text = Check.Requires(text.Length > 0, text, nameof(text));
        Location = location;
    }

    public string Text { get; }
    public SentenceLocation Location { get; }
}
