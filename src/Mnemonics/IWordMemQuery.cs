namespace IxvoNo.Mnemonics;

/// <summary>
/// Asks for a word's memory card, streamed as JSONL.
/// </summary>
public interface IWordMemQuery
{
    string ComputeHash(string key);

    /// <summary>
    /// Passes the card as it fills to <paramref name="updateAction"/> and returns the raw answer,
    /// which <see cref="Deserialize"/> reads back.
    /// </summary>
    Task<string> QueryAsync(string word, Action<WordMem> updateAction, CancellationToken ct);

    WordMem? Deserialize(string raw);
}
