using System.Text;
using IxvoNo.Common;
using IxvoNo.Dawg;
using IxvoNo.Internal.File;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class WordNetDawgCommonTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory("ixvono-wn-").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    // ── English morphology ─────────────────────────────────────────

    [Fact]
    public void WordMorphFactory_GivesEnglishMorph_WhoseFindLemmaTriesSuffixRules()
    {
        using var morph = new WordMorphFactory().Create("en");
        var noun = PartOfSpeech.Of("noun");
        var defined = new HashSet<string> { "fly", "woman", "large", "cup" };

        Assert.Equal("fly", morph.FindLemma("flies", noun, (w, _) => defined.Contains(w)));
        Assert.Equal("woman", morph.FindLemma("women", noun, (w, _) => defined.Contains(w)));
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
        using var morph = new WordMorphFactory().Create("eng");
        Assert.Equal(expected, morph.FindLemma(word, PartOfSpeech.Of(pos), (w, _) => w == "sing"));
    }

    [Theory]
    [InlineData("fr")]
    [InlineData("")]
    public void WordMorphFactory_HasNoMorphForOtherLanguages(string lang)
    {
        Assert.Null(new WordMorphFactory().Create(lang));
    }

    [Theory]
    [InlineData("Dog's", "dog")]
    [InlineData("don’t", "do")]
    [InlineData("(hello)", "hello")]
    [InlineData("hello.", "hello")]
    [InlineData("word!!", "word")]
    [InlineData("it'll", "it")]
    public void Trim_DropsContractionsAndNonWordChars_AskingTheCallback(string word, string expected)
    {
        using var morph = new WordMorphFactory().Create("en");
        var asked = new List<string>();
        var defined = new HashSet<string> { "dog", "do", "hello" };

        var trimmed = morph.Trim(word, onTrimmed: w => { asked.Add(w); return defined.Contains(w); });

        Assert.Equal(expected, trimmed);
        // Callers take their look-up result from the last call.
        Assert.Equal(expected, asked.Last());
    }

    // ── Stop words ─────────────────────────────────────────────────

    [Fact]
    public async Task StopWordQuerier_LoadsTrimmedLinesCaseInsensitively()
    {
        var stream = new MemoryStream(Encoding.UTF8.GetBytes("The\n  AND \n\nof\n"));
        var querier = await StopWordQuerier.CreateAsync(stream);

        Assert.True(querier.IsStopWord("the"));
        Assert.True(querier.IsStopWord("THE"));
        Assert.True(querier.IsStopWord("and"));
        Assert.False(querier.IsStopWord("dog"));
        Assert.False(querier.IsStopWord(""));
        Assert.True(querier.IsStopWord(null));
    }

    // ── WordNet database ───────────────────────────────────────────

    private const string Licence = "  1 This software and database is being provided to you, the LICENSEE\n  2 \n";

    /// <summary>
    /// Writes data.{pos} with the synsets (ss_type, words, gloss) at their byte offsets and returns
    /// the offsets, so index lines can name them.
    /// </summary>
    private List<int> WriteData(string pos, params (string ssType, string words, string gloss)[] synsets)
    {
        var sb = new StringBuilder(Licence);
        var offsets = new List<int>();
        foreach (var (ssType, words, gloss) in synsets)
        {
            offsets.Add(Encoding.UTF8.GetByteCount(sb.ToString()));
            var ws = words.Split(' ');
            sb.Append($"{offsets[^1]:d8} 05 {ssType} {ws.Length:x2} {string.Join(" ", ws.Select(w => w + " 0"))} 001 @ 02083346 n 0000 | {gloss}  \n");
        }
        File.WriteAllText(Path.Combine(_dir, "data." + pos), sb.ToString());
        return offsets;
    }

    private void WriteIndex(string pos, params string[] lines)
    {
        File.WriteAllText(Path.Combine(_dir, "index." + pos), Licence + string.Join("\n", lines) + "\n");
    }

    private IWnDb OpenDb(bool assetUri = false)
    {
        // The lexicons open the database by a native path or by an app asset URI.
        var fileStore = new FileStore(NullLogger<FileStore>.Instance,
            new FileStoreOptions { AppDataRoot = _dir, AppAssetsRoot = _dir, AssetsFileSupportSeek = false });
        return new WnDbFactory().OpenWnDb(fileStore, assetUri ? "dorvafen-app-asset:///" : _dir);
    }

    private void WriteNouns()
    {
        var o = WriteData("noun",
            ("n", "dog domestic_dog Canis_familiaris", "a member of the genus Canis; \"the dog barked all night\""),
            ("n", "frump dog", "a dull unattractive unpleasant girl or woman"),
            ("n", "ice_cream icecream", "frozen dessert containing cream and sugar and flavoring"));
        WriteIndex("noun",
            $"canis_familiaris n 1 1 @ 1 0 {o[0]:d8}  ",
            $"dog n 2 3 @ ~ #m 2 1 {o[0]:d8} {o[1]:d8}  ",
            $"domestic_dog n 1 1 @ 1 0 {o[0]:d8}  ",
            $"frump n 1 1 @ 1 0 {o[1]:d8}  ",
            $"ice_cream n 1 1 @ 1 0 {o[2]:d8}  ");
    }

    private static List<WnSearch> Overview(IWnDb db, string word, string pos, out bool found, out SearchSet ss)
    {
        var list = new List<WnSearch>();
        found = true;
        ss = null;
        new Wn(db).OverviewFor(word, pos, ref found, ref ss, list);
        return list;
    }

    [Fact]
    public void Wn_OverviewFor_ReadsSynsetsWordsAndGlossesByByteOffset()
    {
        WriteNouns();
        using var db = OpenDb(assetUri: true);

        var list = Overview(db, "Dog", "noun", out var found, out var ss);

        Assert.True(found);
        Assert.Contains("#m", ss.PointerSymbols);
        var search = Assert.Single(list);
        Assert.Equal(PartOfSpeechFlag.Noun, search.PartOfSpeech.Flag);
        Assert.Equal(2, search.SynSets.Count);
        Assert.Equal(["dog", "domestic_dog", "Canis_familiaris"], search.SynSets[0].Words.Select(w => w.Word));
        Assert.Equal("a member of the genus Canis; \"the dog barked all night\"", search.SynSets[0].Defination);
        Assert.Equal(["frump", "dog"], search.SynSets[1].Words.Select(w => w.Word));
        Assert.Equal(2, search.Lexemes[new Lexeme("dog")]);

        var html = new ResultFormatter { SearchString = "Dog", WnSearches = list }.GetHtml();
        Assert.Contains("domestic dog, Canis familiaris", html);
        Assert.Contains("&quot;the dog barked all night&quot;", html);
    }

    [Fact]
    public void Wn_OverviewFor_MissesAWordNotInTheIndex()
    {
        WriteNouns();
        using var db = OpenDb();

        var list = Overview(db, "cat", "noun", out var found, out var ss);
        Assert.False(found);
        Assert.Null(ss);
        Assert.Empty(list);
        // A part of speech whose files are missing finds nothing either.
        Overview(db, "dog", "verb", out found, out _);
        Assert.False(found);
    }

    [Theory]
    [InlineData("canis familiaris", true)]   // first line after the licence
    [InlineData("ice cream", true)]          // last line
    [InlineData("domestic_dog", true)]
    [InlineData("frump", true)]
    [InlineData("do", false)]                // a prefix of a lemma
    [InlineData("dogs", false)]
    [InlineData("aardvark", false)]
    [InlineData("zebra", false)]
    public void Wn_IndexSearch_FindsEveryLemmaAndOnlyThose(string word, bool expected)
    {
        WriteNouns();
        using var db = OpenDb();
        Overview(db, word, "noun", out var found, out _);
        Assert.Equal(expected, found);
    }

    [Fact]
    public void Wn_Satellites_AreAdjectivesWithoutSyntacticMarkers()
    {
        var o = WriteData("adj", ("s", "abounding galore(ip)", "existing in abundance"));
        WriteIndex("adj", $"galore a 1 1 & 1 0 {o[0]:d8}  ");
        using var db = OpenDb();

        var synSet = Assert.Single(Assert.Single(Overview(db, "galore", "adj", out _, out _)).SynSets);
        Assert.Equal(o[0], synSet.Hereiam);
        Assert.Equal(["abounding", "galore"], synSet.Words.Select(w => w.Word));
        Assert.Equal("SATELLITE", synSet.PartOfSpeech.PosClass);
        // OMW stores satellites under the adjective code, which the adjective flag finds.
        Assert.Equal(PartOfSpeechDef.FlagToByte(synSet.PartOfSpeech.Flag), PartOfSpeechDef.CharToByte('s'));
    }

    [Fact]
    public void WnDb_GetIndexReader_GivesAFreshReaderEachCall_AndNoneWhenDisposed()
    {
        WriteNouns();
        var db = OpenDb(assetUri: true);
        var noun = PartOfSpeech.Of(PartOfSpeechFlag.Noun);

        Assert.StartsWith("  1 This", db.GetIndexReader(noun).ReadLine());
        Assert.StartsWith("  1 This", db.GetIndexReader(noun).ReadLine());
        db.Dispose();
        Assert.Null(db.GetIndexReader(noun));
    }

    [Theory]
    [InlineData('n', PartOfSpeechFlag.Noun)]
    [InlineData('v', PartOfSpeechFlag.Verb)]
    [InlineData('a', PartOfSpeechFlag.Adj)]
    [InlineData('r', PartOfSpeechFlag.Adv)]
    [InlineData('x', PartOfSpeechFlag.Unknown)]
    public void PartOfSpeechDef_CodesRoundTrip(char letter, PartOfSpeechFlag flag)
    {
        var code = PartOfSpeechDef.CharToByte(letter);
        Assert.Equal(flag, PartOfSpeechDef.ByteToFlag(code));
        Assert.Equal(code, PartOfSpeechDef.FlagToByte(flag));
        Assert.Equal(flag == PartOfSpeechFlag.Unknown ? (byte)0 : code, PartOfSpeechDef.CharToByte(PartOfSpeechDef.ByteToChar(code)));
    }

    // ── DAWG ───────────────────────────────────────────────────────

    [Fact]
    public void Dawg_BuildSaveLoad_LooksUpAndMatchesPrefixes()
    {
        var builder = new DawgBuilder<int>();
        foreach (var (key, value) in new[] { ("cart", 4), ("car", 3), ("cab", 2), ("dog", 7) })
            builder.Insert(key.ToCharArray(), value);

        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write("head");
        builder.BuildDawg().SaveTo(writer);
        writer.Write("tail");
        stream.Position = 0;
        var reader = new BinaryReader(stream);
        Assert.Equal("head", reader.ReadString());
        var dawg = Dawg<int>.Load(reader);
        // Loading stops at the end of the graph's bytes.
        Assert.Equal("tail", reader.ReadString());

        Assert.Equal(3, dawg["car".ToCharArray()]);
        Assert.Equal(0, dawg["ca"]);
        Assert.Equal(0, dawg["zebra"]);
        Assert.Equal(["cab", "car", "cart"], dawg.MatchPrefix("ca").Select(p => p.Key));
        Assert.Empty(dawg.MatchPrefix("cx"));
        Assert.Equal(4, dawg.GetLongestCommonPrefixLength("carton"));
        Assert.Equal(1, dawg.GetLongestCommonPrefixLength("cz"));
        Assert.Equal(0, dawg.GetLongestCommonPrefixLength("x"));
        Assert.Equal(9, dawg.GetNodeCount()); // root, c, ca, cab, car, cart, d, do, dog
        Assert.Equal([2, 3, 4, 7], dawg.Select(p => p.Value));
    }
}

/// <summary>Tests that set IXVONO_DATA_DIR, which is process-wide.</summary>
[Collection("DataDir")]
public class WordNetDawgCommonDataDirTests : IDisposable
{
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
        Assert.NotEqual(missing, IxvoNoDataPath.DataDir);
    }

    [Fact]
    public void DataPath_LegacyLayout_PrefersNewFolderNamesThenOldOnes()
    {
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
            Environment.SetEnvironmentVariable("FENLALIX_DIR", savedFenlaLix);
        }
    }

    [Fact]
    public void LangPacks_ListInstalledLanguagesAndTheirFiles()
    {
        var en = Directory.CreateDirectory(Path.Combine(_dir, "LangPacks", "en")).FullName;
        var zh = Directory.CreateDirectory(Path.Combine(_dir, "LangPacks", "zh")).FullName;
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
        Assert.Equal(Path.Combine(zh, "jieba_zh.zip"), IxvoNoLangPackManager.GetJiebaPath());
        Assert.True(IxvoNoLangPackManager.GetContents("zh").HasJieba);

        Assert.False(IxvoNoLangPackManager.IsInstalled("ja"));
        Assert.Empty(IxvoNoLangPackManager.GetContents("ja").CcDictIds);
    }
}
