namespace IxvoNo.Lexicon;

/// <summary>
/// One example sentence with its translation and source.
/// </summary>
public interface IExs
{
    string? Text { get; }
    string? Trans { get; }
    bool IsEmpty { get; }
}
