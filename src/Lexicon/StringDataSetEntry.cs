/*
 * DataSetEntry with string keys and string contents, adding no members.
 */
namespace IxvoNo.Lexicon;

public class StringDataSetEntry : DataSetEntry<string, string>
{
}
