/*
 * Holds a lexicon's descriptive header: names, language codes, URL, license, a language table, a
 * source header and a map of dataset descriptors keyed by name. Outside code cannot set these
 * properties. The nested Builder has the same fields with public setters, so JSON deserialization
 * and writers can fill it. Build then copies the fields into a new header and builds each
 * DataSetInfo. Signature is excluded from JSON on both types and is carried separately in the
 * stream.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon
{
  public class LexiconHeader
  {
    /// <summary>
    /// Each access creates a new instance with every default value, so no caller shares another's
    /// Empty.
    /// </summary>
    public static LexiconHeader Empty => new LexiconHeader();

    /// <summary>
    /// Left out of the JSON because readers and writers store it as its own string ahead of the
    /// JSON text.
    /// </summary>
    [JsonIgnore]
    public string Signature { get; private set; } = "LEXICON";

    public string ShortName { get; private set; } = string.Empty;
    public string Name { get; private set; } = string.Empty;
    public string SourceLangCode { get; private set; } = string.Empty;
    public string TargetLangCode { get; private set; } = string.Empty;
    public string Url { get; private set; } = string.Empty;
    public string License { get; private set; } = string.Empty;
    public List<string> LanguageTable { get; private set; } = [];
    public string SourceHeader { get; private set; }
    public IReadOnlyDictionary<string, DataSetInfo> DataSetInfos { get; private set; } = new Dictionary<string, DataSetInfo>();

    [JsonIgnore]
    public int DataSetCount => DataSetInfos.Count;

    public class Builder
    {
      /// <summary>
      /// Defaults to LexiconDef.MakeSignature(1). LexiconReader overwrites it with the signature
      /// string actually read from the stream before building.
      /// </summary>
      [JsonIgnore]
      public string Signature { get; set; } = LexiconDef.MakeSignature(1);

      public string ShortName { get; set; } = string.Empty;
      public string Name { get; set; } = string.Empty;
      public string SourceLangCode { get; set; } = string.Empty;
      public string TargetLangCode { get; set; } = string.Empty;
      public string Url { get; set; } = string.Empty;
      public string License { get; set; } = string.Empty;
      public List<string> LanguageTable { get; set; } = [];
      public string SourceHeader { get; set; }
      public Dictionary<string, DataSetInfo.Builder> DataSetInfos { get; set; } = [];

      /// <summary>
      /// This generic form lets a derived header type reuse the same copy. LanguageTable is
      /// assigned by reference, so later changes to the builder's list show in the header.
      /// DataSetInfos becomes a new dictionary holding each entry's built DataSetInfo.
      /// </summary>
      protected T Build<T>() where T : LexiconHeader, new()
      {
        return new T()
        {
          Signature = Signature,
          ShortName = ShortName,
          Name = Name,
          SourceLangCode = SourceLangCode,
          TargetLangCode = TargetLangCode,
          Url = Url,
          License = License,
          LanguageTable = LanguageTable,
          SourceHeader = SourceHeader,
          DataSetInfos = DataSetInfos.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Build()),
        };
      }

      /// <summary>
      /// Virtual so a derived builder can return its own header type through Build&lt;T&gt;.
      /// </summary>
      public virtual LexiconHeader Build()
      {
        return Build<LexiconHeader>();
      }
    }
  }

}
