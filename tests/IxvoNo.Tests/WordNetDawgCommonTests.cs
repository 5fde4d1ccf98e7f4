/*
 * Tests English word-form handling, stop-word loading, WordNet lexicon reading and data-folder
 * resolution. The morphology tests pass a callback that stands in for the dictionary, so FindLemma
 * keeps only candidates the callback accepts. WnContext.DictDir and the IXVONO_DATA_DIR variable
 * are process-wide. The classes that change them therefore sit in named xUnit collections and
 * restore them in Dispose. After each change to the environment, the tests call
 * IxvoNoDataPath.Reset before reading a path.
 */
using System.Text;
using IxvoNo.Common;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class WordNetDawgCommonTests
{
    // ── English morphology ─────────────────────────────────────────

    [Fact]
    public void WordMorphFactory_GivesEnglishMorph_WhoseFindLemmaTriesSuffixRules()
    {
        using var morph = new WordMorphFactory().Create("en");
        var noun = PartOfSpeech.Of("noun");
        var defined = new HashSet<string> { "fly", "woman", "large", "cup" };

        // Dropping the "s" gives "flie", which the callback rejects, so the search moves on to a
        // rule that yields "fly". The last assertion shows "flie" winning when there is no
        // callback.
        Assert.Equal("fly", morph.FindLemma("flies", noun, (w, _) => defined.Contains(w)));
        Assert.Equal("woman", morph.FindLemma("women", noun, (w, _) => defined.Contains(w)));
        // "cupsful" becomes "cupful", so a rule can drop an "s" from inside the word, not only
        // from its end. "larger" becomes "large" under the "s" part of speech.
        Assert.Equal("cupful", morph.FindLemma("cupsful", noun, (w, _) => defined.Contains(w)));
        Assert.Equal("large", morph.FindLemma("larger", PartOfSpeech.Of("s"), (w, _) => defined.Contains(w)));
        // Without a test (and no lemma dictionary) the first matching rule wins.
        Assert.Equal("flie", morph.FindLemma("flies", noun));
    }

    [Theory]
    [InlineData("n", "glass", null)]     // nouns ending in "ss" have no lemma
    [InlineData("n", "ox", null)]        // nor nouns of two letters or fewer
    [InlineData("r", "quickly", null)]   // adverbs have no rules
    [InlineData("v", "sings", "sing")]
    [InlineData("v", "xyz", "xyz")]      // no rule applies: the word comes back
    public void FindLemma_HandlesEachPartOfSpeech(string pos, string word, string expected)
    {
        // "eng" gives a morph just as "en" does. The callback accepts only "sing", so "sings"
        // reaches it. "xyz" passes no rule and comes back unchanged.
        using var morph = new WordMorphFactory().Create("eng");
        Assert.Equal(expected, morph.FindLemma(word, PartOfSpeech.Of(pos), (w, _) => w == "sing"));
    }

    [Theory]
    [InlineData("fr")]
    [InlineData("")]
    public void WordMorphFactory_HasNoMorphForOtherLanguages(string lang)
    {
        // Create returns null for a language without morphology, the empty string included.
        Assert.Null(new WordMorphFactory().Create(lang));
    }

    [Theory]
    [InlineData("Dog's", "dog")]
    [InlineData("don’t", "do")]
    [InlineData("(hello)", "hello")]
    [InlineData("hello.", "hello")]
    [InlineData("it'll", "it")]
    public void Trim_DropsContractionsAndNonWordChars_AskingTheCallback(string word, string expected)
    {
        using var morph = new WordMorphFactory().Create("en");
        var asked = new List<string>();
        var defined = new HashSet<string> { "dog", "do", "hello" };

        // Trim reports each candidate through onTrimmed. "it'll" yields "it" although "it" is not
        // in the set, so the result does not wait for the callback to return true. The curly
        // apostrophe in "don’t" is handled like a straight one.
        var trimmed = morph.Trim(word, onTrimmed: w => { asked.Add(w); return defined.Contains(w); });

        Assert.Equal(expected, trimmed);
        // Callers take their look-up result from the last call.
        Assert.Equal(expected, asked.Last());
    }

    // ── Stop words ─────────────────────────────────────────────────

    [Fact]
    public async Task StopWordQuerier_LoadsTrimmedLinesCaseInsensitively()
    {
        // The blank line does not make "" a stop word. The padding around "AND" is trimmed and
        // case is ignored, so "and" matches. Null, by contrast, counts as a stop word.
        var stream = new MemoryStream(Encoding.UTF8.GetBytes("The\n  AND \n\nof\n"));
        var querier = await StopWordQuerier.CreateAsync(stream);

        Assert.True(querier.IsStopWord("the"));
        Assert.True(querier.IsStopWord("THE"));
        Assert.True(querier.IsStopWord("and"));
        Assert.False(querier.IsStopWord("dog"));
        Assert.False(querier.IsStopWord(""));
        Assert.True(querier.IsStopWord(null));
    }
}

/// <summary>The WordNet database as WnLexicon reads it; WnContext.DictDir is process-wide.</summary>
[Collection("WnContext")]
public class WordNetDawgCommonWnTests : IDisposable
{
    /// <summary>The first lines of every WordNet file, as in the Princeton files.</summary>
    internal const string Licence = "  1 This software and database is being provided to you, the LICENSEE\n  2 \n";

    /// <summary>
    /// The folder is disposed last in Dispose, after the lexicon that reads from it has been
    /// closed.
    /// </summary>
    private readonly TempDir _dir = new();
    private readonly WnLexicon _lexicon;

    /// <summary>
    /// Writes nouns with correct byte offsets, and opens the lexicon on them through an app asset URI,
    /// whose streams do not seek.
    /// </summary>
    public WordNetDawgCommonWnTests()
    {
        // o holds the byte offsets of the two synsets in data.noun. The index line names them as
        // eight-digit numbers, after the synset count 2, the three pointer symbols and the sense
        // counts 2 and 1.
        var o = WriteData("noun",
            ("dog domestic_dog Canis_familiaris", "a member of the genus Canis; \"the dog barked all night\""),
            ("frump dog", "a dull unattractive unpleasant girl or woman"));
        _dir.File("index.noun", Licence + $"dog n 2 3 @ ~ #m 2 1 {o[0]:d8} {o[1]:d8}  \n");

        var fileStore = new FileStore(NullLogger<FileStore>.Instance,
            new FileStoreOptions { AppAssetsRoot = _dir.Path, AssetsFileSupportSeek = false });
        // The app-asset URI makes the lexicon read its files through FileStore under
        // AppAssetsRoot, whose streams do not seek. The value is cleared in Dispose because other
        // tests share it.
        WnContext.DictDir = "dorvafen-app-asset:///";
        _lexicon = (WnLexicon)new WnLexicon.Factory(fileStore, new WordMorphFactory()).OpenLexicon("wn", "en", ["zh"]);
    }

    public void Dispose()
    {
        _lexicon.Dispose();
        WnContext.DictDir = null;
        _dir.Dispose();
    }

    /// <summary>Writes data.{pos} with the synsets and returns their byte offsets.</summary>
    private List<int> WriteData(string pos, params (string words, string gloss)[] synsets)
    {
        var sb = new StringBuilder(Licence);
        var offsets = new List<int>();
        foreach (var (words, gloss) in synsets)
        {
            // Offsets count UTF-8 bytes of everything written so far, the licence lines included.
            // The first synset therefore starts at the licence's byte length, and each later one
            // starts after the full previous line.
            offsets.Add(Encoding.UTF8.GetByteCount(sb.ToString()));
            var ws = words.Split(' ');
            // Each line holds: offset, lexicographer file 05, the first letter of pos, the word
            // count as two hex digits, each word followed by lex id 0, then one hypernym pointer,
            // and the gloss after "|". Three words give "03".
            sb.Append($"{offsets[^1]:d8} 05 {pos[0]} {ws.Length:x2} {string.Join(" ", ws.Select(w => w + " 0"))} 001 @ 02083346 n 0000 | {gloss}  \n");
        }
        _dir.File("data." + pos, sb.ToString());
        return offsets;
    }

    [Fact]
    public void WnLexicon_ReadsSynsetsWordsAndGlossesByByteOffset()
    {
        // The look-up is given "Dog" but reports the headword "dog". Underscores in the stored
        // words come back as spaces.
        var entry = _lexicon.Lookup("Dog", null);

        Assert.Equal("dog", entry.Hw);
        var noun = Assert.Single(entry.PosEntries);
        Assert.Equal("noun", noun.Pos);
        Assert.Equal([["dog", "domestic dog", "Canis familiaris"], ["frump", "dog"]], noun.SynsetEntries.Select(s => s.Words));
        // The text before ";" is the definition, and the quoted part of the gloss becomes an
        // example without its quotes.
        Assert.Equal("a member of the genus Canis", noun.SynsetEntries[0].Definition);
        Assert.Equal(["the dog barked all night"], noun.SynsetEntries[0].Examples);
        Assert.Equal("a dull unattractive unpleasant girl or woman", noun.SynsetEntries[1].Definition);

        // A blank word (English morphology trims "--" to one) finds nothing, not the licence lines.
        Assert.All(new[] { "   ", "--" }, word => Assert.Empty(_lexicon.Lookup(word, null).PosEntries));
    }
}

/// <summary>Tests that set IXVONO_DATA_DIR, which is process-wide.</summary>
[Collection("DataDir")]
public class WordNetDawgCommonDataDirTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder. _saved keeps the variable's previous value
    /// so Dispose can put it back.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("ixvono-data-").FullName;
    private readonly string _saved = Environment.GetEnvironmentVariable("IXVONO_DATA_DIR");

    public WordNetDawgCommonDataDirTests()
    {
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _dir);
        IxvoNoDataPath.Reset();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _saved);
        IxvoNoDataPath.Reset();
        Directory.Delete(_dir, true);
    }

    [Fact]
    public void DataPath_ResolvesFromIxvonoDataDir()
    {
        Assert.Equal(_dir, IxvoNoDataPath.DataDir);
        // The WordNet and lexicon paths are built from the data folder: WordNet/dict-3.0 and
        // Lexicons/EnZhCcDict.db3.
        Assert.Equal(Path.Combine(_dir, "WordNet", "dict-3.0"), LexiconFilePath.Wn3Dir);
        Assert.Equal(Path.Combine(_dir, "Lexicons", "EnZhCcDict.db3"), LexiconFilePath.LiteLemmaLexiconFilePath);
        Assert.Equal(Path.Combine(_dir, "LangPacks"), IxvoNoDataPath.LangPacksDir);
    }

    [Fact]
    public void DataPath_IgnoresAnOverrideNamingNoFolder()
    {
        var missing = Path.Combine(_dir, "missing");
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", missing);
        IxvoNoDataPath.Reset();
        // An override that names a missing folder is not taken as the data folder.
        Assert.NotEqual(missing, IxvoNoDataPath.DataDir);
    }

    [Fact]
    public void DataPath_LegacyLayout_PrefersNewFolderNamesThenOldOnes()
    {
        // Because the override is missing, FENLALIX_DIR is used. Its AppData folder holds
        // _Lexicons/wordnet and LangPacks, so the old layout is chosen. OnnxModelsDir still
        // resolves under AppData although that folder was never created.
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", Path.Combine(_dir, "missing"));
        var savedFenlaLix = Environment.GetEnvironmentVariable("FENLALIX_DIR");
        Environment.SetEnvironmentVariable("FENLALIX_DIR", _dir);
        try
        {
            var appData = Path.Combine(_dir, "AppData");
            Directory.CreateDirectory(Path.Combine(appData, "_Lexicons", "wordnet"));
            Directory.CreateDirectory(Path.Combine(appData, "LangPacks"));
            IxvoNoDataPath.Reset();

            Assert.Equal(appData, IxvoNoDataPath.DataDir);
            Assert.Equal(Path.Combine(appData, "_Lexicons", "wordnet"), IxvoNoDataPath.WordNet3Dir);
            Assert.Equal(Path.Combine(appData, "_Lexicons"), IxvoNoDataPath.LexiconsDir);
            Assert.Equal(Path.Combine(appData, "LangPacks"), IxvoNoDataPath.LangPacksDir);
            Assert.Equal(Path.Combine(appData, "Onnx.Models"), IxvoNoDataPath.OnnxModelsDir);
        }
        finally
        {
            // This is restored in finally so a failed assertion does not leave the variable set
            // for later tests.
            Environment.SetEnvironmentVariable("FENLALIX_DIR", savedFenlaLix);
        }
    }

    [Fact]
    public void LangPacks_ListInstalledLanguagesAndTheirFiles()
    {
        var en = Directory.CreateDirectory(Path.Combine(_dir, "LangPacks", "en")).FullName;
        var zh = Directory.CreateDirectory(Path.Combine(_dir, "LangPacks", "zh")).FullName;
        // Only cc_dict_en_zh counts as an English dictionary; cc_dict_fr_en in the en folder is
        // not listed. jieba_zh in the en folder does not set HasJieba for en.
        foreach (var file in new[] { "ud_model_en.zip", "cc_dict_en_zh.zip", "cc_dict_fr_en.zip", "omw_en.zip", "jieba_zh.zip" })
            File.WriteAllText(Path.Combine(en, file), "");
        File.WriteAllText(Path.Combine(zh, "jieba_zh.zip"), "");

        Assert.Equal(["en", "zh"], IxvoNoLangPackManager.GetInstalledLanguages());
        var contents = IxvoNoLangPackManager.GetContents("en");
        Assert.True(contents.HasUdModel && contents.HasOmw);
        Assert.False(contents.HasHunspell || contents.HasJieba);
        Assert.Equal(["cc_dict_en_zh"], contents.CcDictIds);
        Assert.Equal(Path.Combine(en, "cc_dict_en_zh.zip"), IxvoNoLangPackManager.GetCcDictPath("en", "zh"));
        Assert.Null(IxvoNoLangPackManager.GetCcDictPath("en", "fr"));
        // GetJiebaPath takes no language and finds the file in the zh folder.
        Assert.Equal(Path.Combine(zh, "jieba_zh.zip"), IxvoNoLangPackManager.GetJiebaPath());
        Assert.True(IxvoNoLangPackManager.GetContents("zh").HasJieba);

        // A language that is not installed still gets a contents object, with an empty CcDictIds
        // list.
        Assert.False(IxvoNoLangPackManager.IsInstalled("ja"));
        Assert.Empty(IxvoNoLangPackManager.GetContents("ja").CcDictIds);
    }
}
