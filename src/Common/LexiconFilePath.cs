/*
 * Exposes the local data file and directory paths as static properties that forward to
 * IxvoNoDataPath, reading its value on each access rather than caching it.
 */
#nullable enable

using System.Diagnostics.CodeAnalysis;

namespace IxvoNo.Common;

/// <summary>
/// 各 lexicon 資料的本地路徑。
/// </summary>
public static class LexiconFilePath
{
    /// <summary>lexicons 的資料目錄。</summary>
    public static string LexiconsDir => IxvoNoDataPath.LexiconsDir;

    /// <summary>用於測試的 lexicons 資料目錄。</summary>
    public static string LexiconsForTestsDir => IxvoNoDataPath.LexiconsForTestsDir;

    /// <summary>WordNet 3 的字典目錄。</summary>
    public static string Wn3Dir => IxvoNoDataPath.WordNet3Dir;

    /// <summary>Kbase dict 之檔案路徑。</summary>
    public static string KbaseDictFilePath => IxvoNoDataPath.KbaseDictFilePath;

    /// <summary>Lite lemma lexicon 的檔案路徑。</summary>
    public static string LiteLemmaLexiconFilePath => IxvoNoDataPath.LiteLemmaLexiconFilePath;

    /// <summary>KvSqlite 詞典檔案。</summary>
    public static string KvSqliteLexiconFilePath => IxvoNoDataPath.KvSqliteLexiconFilePath;

    /// <summary>
    /// Path of the CeDict file, taken from IxvoNoDataPath.
    /// </summary>
    public static string CeDictFilePath => IxvoNoDataPath.CeDictFilePath;

    /// <summary>
    /// Path of the Webster lexicon file.
    /// </summary>
    public static string WebsterLexiconFilePath => IxvoNoDataPath.WebsterLexiconFilePath;

    /// <summary>
    /// Path of the OmwEng lexicon file.
    /// </summary>
    public static string OmwEngLexiconFilePath => IxvoNoDataPath.OmwEngLexiconFilePath;
}
