/*
 * Makes a query for words' memory cards from the given options.
 */
namespace IxvoNo.Mnemonics;

public interface IWordMemQueryFactory
{
    IWordMemQuery Create(WordMemQueryOptions options);
}
