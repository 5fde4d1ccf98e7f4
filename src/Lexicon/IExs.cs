namespace IxvoNo.Lexicon;

/// <summary>
/// One example sentence with its translation and source.
/// </summary>
public interface IExs
{
    long? Iid { get; }
    string? Id { get; }
    string? Text { get; }
    string? Trans { get; }
    string? Src { get; }
    bool IsEmpty { get; }
}
