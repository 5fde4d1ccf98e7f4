namespace IxvoNo.Lexicon.Parser;

/// <summary>
/// Parses a dictionary source into the entries and header of a lexicon.
/// </summary>
public interface ILexiconSourceParser
{
  LexiconHeader.Builder HeaderBuilder { get; }

  Task ParseAsync(CancellationToken ct);
}
