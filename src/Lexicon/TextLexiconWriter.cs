/*
 * String-content writer: SimpleLexiconWriter builds the dataset writers, and this class supplies
 * one StringContentOp reused for every dataset.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public class TextLexiconWriter : SimpleLexiconWriter<string>
  {
    public TextLexiconWriter(Internal.File.IFileStore fileStore, ILogger<TextLexiconWriter> logger)
      : base(fileStore, logger)
    {
    }

    protected override IContentOp<string, string> ContentOp => _contentOp;

    private readonly StringContentOp _contentOp = new StringContentOp();
  }
}
