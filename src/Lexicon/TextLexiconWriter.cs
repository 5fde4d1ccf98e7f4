using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  /// <summary>
  /// Text lexicon writer whose contents are plain strings.
  /// </summary>
  public class TextLexiconWriter : SimpleLexiconWriter<string>
  {
    public TextLexiconWriter(Internal.File.IFileStore fileStore, ILogger<TextLexiconWriter> logger)
      : base(fileStore, logger)
    {
    }

    protected override IContentOp<string, string> ContentOp => sSContentOp;

    private readonly StringContentOp sSContentOp = new StringContentOp();
  }
}
