/*
 * Settings for one data set. HasLinks decides whether the writer and readers store link lists, and
 * both encodings default to LexiconDef.Utf8.
 */
namespace IxvoNo.Lexicon;

public class DataSetConfig
{
    public string PrimaryIndexName { get; set; } = LexiconDef.DefaultPrimaryIndexName;
    public bool HasLinks { get; set; }

    public string CompressAlgorithm { get; set; }
    public bool Encrypted { get; set; }

    public string SourceEncoding { get; set; } = LexiconDef.Utf8;
    public string SourceLangCode { get; set; }
    public string TargetEncoding { get; set; } = LexiconDef.Utf8;

    public string TargetLangCode { get; set; }
}
