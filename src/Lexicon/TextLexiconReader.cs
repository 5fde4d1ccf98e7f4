/*
 * Reader for lexicons whose keys and contents are both strings, using StringKeyOp and
 * StringContentOp for reading and lookup.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public class TextLexiconReader : SimpleLexiconReader<string>
  {
    public TextLexiconReader(Internal.File.IFileStore fileStore, ILogger logger)
      : base(fileStore, logger)
    {
    }

    protected override ValueOp<string, string> Value { get; } = new ValueOp<string, string>(new StringKeyOp(), new StringContentOp());
  }

}
