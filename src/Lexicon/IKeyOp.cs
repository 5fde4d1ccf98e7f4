namespace IxvoNo.Lexicon;

/// <summary>
/// Reads, writes and orders one key type.
/// </summary>
public interface IKeyOp<TKey>
{
    /// <summary>
    /// The order of a binary index.
    /// </summary>
    IComparer<TKey> Comparer { get; }

    /// <summary>
    /// The key as the string a DAWG index stores.
    /// </summary>
    string GetStringKey(TKey key);

    TKey Read(BinaryReader reader);

    void Write(BinaryWriter writer, TKey key);
}
