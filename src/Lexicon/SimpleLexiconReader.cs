/*
 * Adds string-keyed lookup to LexiconReader. Lookup trims the input and searches only the first
 * dataset in the header, calling FindByIndexKey with the subclass's Value operations. A match is
 * returned either as HTML, with contents wrapped in divs and then passed through FormatHtml, or as
 * a TextResult. Value is used both to build dataset readers and to search them.
 */
using IxvoNo.Internal;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Lexicon
{
  public abstract class SimpleLexiconReader<T> : LexiconReader, ISimpleLexiconReader
  {
    protected SimpleLexiconReader(IFileStore fileStore, ILogger logger)
      : base(fileStore, logger)
    {
    }

    public string Title { get; set; } = string.Empty;

    public HtmlResult LookupHtmlResult(string searchString, string? langCode = null)
    {
      KeyValuePair<string, IDataSetEntry<string, T>> kvp = Lookup(searchString, langCode);
      // A default pair from Lookup means nothing matched.
      if (kvp.IsDefault())
        return HtmlResult.Empty;

      string wrappedHtml = WrapContents(kvp.Value.Contents);
      return new HtmlResult.Builder()
      {
        HeadWord = kvp.Key,
        HtmlContent = FormatHtml(wrappedHtml),
      }.Build();
    }

    public TextResult LookupTextResult(string searchString, string? langCode = null)
    {
      KeyValuePair<string, IDataSetEntry<string, T>> kvp = Lookup(searchString, langCode);
      if (kvp.IsDefault())
        return TextResult.Empty;

      // Null content items become empty strings.
      return new TextResult(kvp.Key, kvp.Value.Contents.Select(s => s?.ToString() ?? string.Empty).ToList());
    }

    public string ShortName => LexiconHeader.ShortName;
    public string Name => LexiconHeader.Name;
    public string FromLangTag => LexiconHeader.SourceLangCode;
    public string ToLangTag => LexiconHeader.TargetLangCode;

    private KeyValuePair<string, IDataSetEntry<string, T>> Lookup(string searchString, string? langCode = null)
    {
      // An unopened reader still has LexiconHeader.Empty with no datasets, so it returns here
      // instead of reaching GetDataSet.
      if (string.IsNullOrEmpty(searchString) || DataSetInfos.Count == 0)
        return default;

      //Lookup() does not support multi DataSetInfos yet.
      var firstDataSetInfoKvp = LexiconHeader.DataSetInfos.First();
      IDatasetReader<string, T> dataSet = GetDataSet<string, T>(firstDataSetInfoKvp.Key);
      if (dataSet == null)
        return default;

      // Only surrounding whitespace is removed; letter case is passed through unchanged.
      string trimmedString = searchString.Trim();
      return dataSet.FindByIndexKey(trimmedString, Value);
    }

    protected override object CreateDataSet(string dataSetName, DataSetInfo dataSetInfo, BinaryReader reader)
    {
      return new DatasetReader<string, T>(reader, Value, dataSetInfo, _logger);
    }

    protected abstract ValueOp<string, T> Value { get; }

    /// <summary>
    /// Example: contents "a" and "b" give "&lt;div
    /// class='entry'&gt;&lt;div&gt;a&lt;/div&gt;\n&lt;div&gt;b&lt;/div&gt;\n&lt;/div&gt;\n". Each
    /// item goes in as its string form, unchanged.
    /// </summary>
    protected virtual string WrapContents(IReadOnlyList<T>? contents)
    {
      if (contents == null)
        return string.Empty;

      if (contents.Count == 0)
        return string.Empty;

      string s = string.Empty;

      foreach (T content in contents)
        s += $"<div>{content}</div>\n";

      return $"<div class='entry'>" + s + "</div>\n";
    }

    protected virtual string FormatHtml(string html)
    {
      return html;
    }
  }
}
