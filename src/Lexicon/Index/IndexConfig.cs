/*
 * Index settings: Type selects the writer in IndexWriterFactory, and IsUnique is a flag.
 */
namespace IxvoNo.Lexicon.Index;

public class IndexConfig
{
    public string? Type { get; set; }

    public bool IsUnique { get; set; }
}
