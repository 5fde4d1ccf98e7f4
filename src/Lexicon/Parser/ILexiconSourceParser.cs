using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon.Parser;

/// <summary>
/// Parses a dictionary source into the entries and header of a lexicon.
/// </summary>
public interface ILexiconSourceParser
{
  ILogger Log { get; set; }

  LexiconHeader.Builder HeaderBuilder { get; set; }

  Task ParseAsync(CancellationToken ct);
}
