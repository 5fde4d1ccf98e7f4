namespace IxvoNo.Text;

public interface ILangDetector
{
    /// <summary>
    /// The two-letter code of the language <paramref name="text"/> is written in.
    /// </summary>
    Task<string> DetectLangAsync(string text, CancellationToken ct);
}
