/*
 * Exception type with the usual three constructors: none, a message, or a message wrapping an
 * inner exception.
 */
using System;

namespace IxvoNo.Lexicon.Parser;

public class LexiconSourceParserException : Exception
{
  public LexiconSourceParserException()
  {
  }
  public LexiconSourceParserException(string message)
      : base(message)
  {
  }
  public LexiconSourceParserException(string message, Exception innerException)
      : base(message, innerException)
  {
  }
}
