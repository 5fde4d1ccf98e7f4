namespace IxvoNo.Text;

public interface ISentenceParser
{
    /// <summary>
    /// The sentences of a text with where each stands in it.
    /// </summary>
    IEnumerable<SentenceTextLocation> Parse(LangText langText, CancellationToken ct);
}
