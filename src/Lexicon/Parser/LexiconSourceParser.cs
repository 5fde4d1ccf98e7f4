/*
 * Abstract base that leaves ParseAsync to subclasses and gives them a settable Log, which starts
 * null, and a HeaderBuilder, which starts as an OmwLexiconHeader builder.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Common;
using IxvoNo.Omw;
using IxvoNo.WordNet;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoNo.Lexicon.Parser;

public abstract class LexiconSourceParser : ILexiconSourceParser
{
  public ILogger Log { get; set; }
  public LexiconHeader.Builder HeaderBuilder { get; set; } = new OmwLexiconHeader.Builder();

  public abstract Task ParseAsync(CancellationToken ct);
}
