/*
 * A simple lexicon reader for Kbook lexicons; it adds no members of its own.
 */
namespace IxvoNo.Lexicon.Kbase;

public interface IKbookLexiconReader : ISimpleLexiconReader
{
}
