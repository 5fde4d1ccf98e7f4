/*
 * Value -1 that index searches return when a key is absent.
 */
namespace IxvoNo.Lexicon;

public static class DataSetIndexDef
{
    public static long NotFound => -1;
}
