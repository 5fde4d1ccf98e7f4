/*
 * Tests pipeline selection by language and tier, the Chinese tokenizer and language detection,
 * each over a temporary data folder. It also tests smaller parts without shared state: the IPADIC
 * tag mapper, the chunker, sentence splitting, word statistics, word locations and graph ranking.
 * The data-folder tests set an environment variable and the detector tests set the global Catalyst
 * storage. Their collection attributes keep classes in the same collection from running in
 * parallel with each other.
 */
using System.IO.Compression;
using IxvoNo.Catalyst;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Models.Adapters;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Models.Special;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Common;
using IxvoNo.Internal.File;
using IxvoNo.Jieba.Analyser;
using IxvoNo.Lexicon;
using IxvoNo.OpenNlp.Chunker;
using IxvoNo.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

/// <summary>
/// Pipelines and the Chinese tokenizer, over a data folder holding an English OpenNLP pack and the jieba
/// dictionary of the jieba.NET package.
/// </summary>
[Collection("DataDir")]
public class NlpDataDirTests : IDisposable
{
    /// <summary>
    /// Root of the data folder; language packs and the jieba link are placed under it.
    /// </summary>
    private readonly TempDir _dir = new();
    /// <summary>
    /// The variable's value before the test, which Dispose puts back.
    /// </summary>
    private readonly string _saved = Environment.GetEnvironmentVariable("IXVONO_DATA_DIR");
    /// <summary>
    /// A symbolic link inside the temp folder that points at the package's Resources. Dispose
    /// removes the link itself with Directory.Delete before disposing the folder.
    /// </summary>
    private readonly string _jieba;
    private readonly NlpPipelineFactory _factory;
    /// <summary>
    /// The heavy provider returns this for French only, so tests compare by reference to see
    /// whether the factory used it.
    /// </summary>
    private readonly Pipeline _heavy = new();
    /// <summary>
    /// Lets the theory see whether Light opened the English OpenNLP pack.
    /// </summary>
    private readonly RecordingStore _store = new();

    /// <summary>A file store that records what is opened for reading.</summary>
    private sealed class RecordingStore() : FileStore(NullLogger<FileStore>.Instance)
    {
        public readonly List<string> Opened = [];

        /// <summary>
        /// The uri is added before delegating, so an open that then throws is still recorded.
        /// </summary>
        public override Stream OpenRead(string uri)
        {
            Opened.Add(uri);
            return base.OpenRead(uri);
        }
    }

    public NlpDataDirTests()
    {
        // The pack holds one empty entry named like a token model, so only the file's presence and
        // the entry name are real.
        using (var zip = ZipFile.Open(_dir.File("LangPacks/en/opennlp25_en.zip"), ZipArchiveMode.Create))
        {
            zip.CreateEntry("opennlp-en-ud-ewt-tokens-1.2-2.5.0.bin");
        }
        // NUGET_PACKAGES, when set, replaces the default package cache under the user profile.
        var packages = Environment.GetEnvironmentVariable("NUGET_PACKAGES")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
        _jieba = Path.Combine(_dir.Path, "jieba");
        Directory.CreateSymbolicLink(_jieba, Path.Combine(packages, "jieba.net", "0.42.2", "Resources"));
        // The variable is set before Reset and before the factory is built, so both see the temp
        // folder; Dispose repeats the pair with the saved value.
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _dir.Path);
        IxvoNoDataPath.Reset();
        // The provider gives null for every language but French, which forces the fallback the
        // theory checks.
        _factory = new NlpPipelineFactory(_store, new OpenNlpModelRegistry(),
            language => language == Language.French ? _heavy : null);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _saved);
        IxvoNoDataPath.Reset();
        Directory.Delete(_jieba);
        _dir.Dispose();
    }

    /// <summary>
    /// A text with no spans or tokens yet.
    /// </summary>
    private static Document Doc(string text, Language language) => new(language, text, [], [], [], default, [], [], []);

    private static string[] Tokens(IDocument document)
    {
        // The cast means this helper only works on Document instances.
        var doc = (Document)document;
        // Bounds are inclusive at both ends, hence the +1. Bounds [2,3] in "我爱北京" give
        // Value[2..4], which is "北京".
        return doc.TokensData.SelectMany(t => t).Select(t => doc.Value[t.Bounds[0]..(t.Bounds[1] + 1)]).ToArray();
    }

    [Theory]
    // Heavy without a pipeline falls to Medium (no trained models) and to Light, which opens English's
    // OpenNLP pack.
    [InlineData(Language.English, NlpTier.Heavy, true)]
    // No OpenNLP pack for German: UltraLight's rule tokenizer.
    [InlineData(Language.German, NlpTier.Heavy, false)]
    // The heavy provider is asked only from Heavy down.
    [InlineData(Language.French, NlpTier.Medium, false)]
    public void CreatePipeline_FallsFromTierToTier(Language language, NlpTier tier, bool light)
    {
        // The factory is expected to fall back rather than return _heavy, and the recording store
        // shows whether the fall reached English's Light tier.
        var pipeline = _factory.CreatePipeline(language, tier);

        Assert.NotSame(_heavy, pipeline);
        Assert.Equal(light, _store.Opened.Any(uri => uri.EndsWith("opennlp25_en.zip")));
    }

    [Fact]
    public void CreatePipeline_HeavyProvider_GivesItsPipeline()
    {
        Assert.Same(_heavy, _factory.CreatePipeline(Language.French, NlpTier.Heavy));
    }

    [Fact]
    public void ChineseTokenizer_CutsEachSpan_WithBoundsInTheDocument()
    {
        // Span one covers indexes 0 to 4, "我爱北京。". Span two runs from 5 to the last index, so its
        // token bounds count from the start of the whole text, not from the span.
        var document = Doc("我爱北京。他来到了网易杭研大厦", Language.Chinese);
        document.AddSpan(0, 4);
        document.AddSpan(5, document.Length - 1);

        // Parse uses the spans added above, while the empty-document test calls Process, which
        // supplies a span itself.
        new ChineseTokenizer().Parse(document);

        Assert.Equal(["我", "爱", "北京", "。", "他", "来到", "了", "网易", "杭研", "大厦"], Tokens(document));
        // Token 2 of span 0 is 北京 at 2..3. Token 1 of span 1 is 来到 at 6..7, after 他 at 5.
        Assert.Equal([2, 3], document.TokensData[0][2].Bounds);
        Assert.Equal([6, 7], document.TokensData[1][1].Bounds);
    }

    [Fact]
    public void ChineseTokenizer_EmptyDocument_GetsOneEmptySpanAndNoTokens()
    {
        var document = Doc("", Language.Chinese);
        new ChineseTokenizer().Process(document);
        Assert.Single(document.SpanBounds);
        Assert.Empty(Tokens(document));
    }
}

/// <summary>
/// Language detection through an n-gram profile, through a stored Catalyst model, and with neither.
/// </summary>
[Collection("CatalystStorage")]
public class NlpLangDetectorTests : IDisposable
{
    private readonly TempDir _dir = new();
    private readonly ILangDetector _detector;

    public NlpLangDetectorTests()
    {
        // Storage.Current is process-wide, so each test points it at its own temp store, and the
        // collection keeps these tests apart.
        Storage.Current = new DiskStorage(_dir.File("store"));
        // The profile folder starts empty; tests write profiles into it before detecting.
        _detector = new LangDetectorFactory().CreateLanguageDetector(_dir.File("profiles"));
    }

    public void Dispose() => _dir.Dispose();

    /// <summary>
    /// Counts fall by one in list order, so the first n-gram listed is the most frequent: "_ e t"
    /// gets 100, 99, 98.
    /// </summary>
    private void WriteProfile(string name, params (string Iso, string NGrams)[] languages)
    {
        _dir.File("profiles/" + name, "<LanguageIdentificationProfile>" + string.Concat(languages.Select(l =>
            $"<LanguageModel><metadata><Language ISO639-3=\"{l.Iso}\"/></metadata><ngrams>"
            + string.Concat(l.NGrams.Split(' ').Select((g, i) => $"<ngram text=\"{g}\" count=\"{100 - i}\"/>"))
            + "</ngrams></LanguageModel>")) + "</LanguageIdentificationProfile>");
    }

    private const string English = "_ e t h _t _th the he_ e_ a n d _a _an and nd_ d_";
    private const string French = "_ e l a _l _le le_ _la la_ es_ _d _de de_ _e _et et_ s";

    [Fact]
    public async Task Detect_PrefersWiki82ProfileToCore14()
    {
        WriteProfile("Core14.profile.xml", ("eng", English), ("fra", French));
        WriteProfile("Wiki82.profile.xml", ("fra", French));
        Assert.Equal("fr", await _detector.DetectLangAsync("the hand and the head", default));
    }

    [Fact]
    public async Task Detect_ThroughStoredModel_ElseEnglish()
    {
        // With no profiles and no stored model yet, German text still gives "en".
        Assert.Equal("en", await _detector.DetectLangAsync("der Hund und die Katze", default));

        // The model lists German but its word table is empty, so no word of the text can be
        // scored.
        var model = new LanguageDetectorModel { Languages = [Language.German], WordLanguageProbabilities = new() };
        await ObjectStorage.StoreAsync(ModelsTarget.Instance, model, Language.Any, 0, "", false);

        // No word the model knows: Unknown, so the default language.
        Assert.Equal("en", await _detector.DetectLangAsync("Hund Katze", default));
        Assert.Equal("en", await _detector.DetectLangAsync("", default));
    }
}

public class NlpTests
{
    /// <summary>
    /// Each case is a comma-separated IPADIC feature string whose later fields refine the first.
    /// For example, a first field of 助詞 gives ADP, SCONJ or PART by its second field, and an
    /// unknown or empty string gives X.
    /// </summary>
    [Theory]
    [InlineData("名詞,固有名詞,地域,一般,*,*", PartOfSpeech.PROPN)]
    [InlineData("名詞,数,*", PartOfSpeech.NUM)]
    [InlineData("名詞,一般", PartOfSpeech.NOUN)]
    [InlineData("助詞,格助詞,一般", PartOfSpeech.ADP)]
    [InlineData("助詞,接続助詞", PartOfSpeech.SCONJ)]
    [InlineData("助詞,係助詞,*", PartOfSpeech.PART)]
    [InlineData("動詞,自立,*", PartOfSpeech.VERB)]
    [InlineData("記号", PartOfSpeech.PUNCT)]
    [InlineData("フィラー,*", PartOfSpeech.INTJ)]
    [InlineData("未知,固有名詞", PartOfSpeech.X)]
    [InlineData("", PartOfSpeech.X)]
    public void JapanesePosMapper_MapsIpadicTags(string feature, PartOfSpeech pos)
    {
        Assert.Equal(pos, JapanesePosMapper.Map(feature));
    }

    /// <summary>
    /// Writes a small binary model through BinaryWriter: a "GIS" header string, an int, a double,
    /// then the outcome count and each outcome label.
    /// </summary>
    private static EnglishTreebankChunker Chunker(TempDir dir, params string[] outcomes)
    {
        var path = dir.File("chunk.nbin");
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write("GIS");
            writer.Write(1);
            writer.Write(0.0);
            writer.Write(outcomes.Length);
            foreach (var outcome in outcomes) writer.Write(outcome);
        }
        return new EnglishTreebankChunker(new FileStore(NullLogger<FileStore>.Instance), path);
    }

    [Fact]
    public void Chunker_GetChunks_OnTaggedWords()
    {
        using var dir = new TempDir();
        var chunker = Chunker(dir, "B-NP", "I-NP", "B-VP", "I-VP", "B-PP", "O");

        // Words and tags are split on "/". The trailing "." has no tag, yet it becomes its own
        // chunk with "." as its tag.
        var chunks = chunker.GetChunks("The/DT old/JJ cat/NN has/VBZ sat/VBN on/IN the/DT mat/NN .");

        Assert.Equal("[NP The old cat] [VP has sat] [PP on] [NP the mat] [.]", string.Join(" ", chunks));
        // IndexInSentence counts chunks, not words.
        Assert.Equal([0, 1, 2, 3, 4], chunks.Select(c => c.IndexInSentence));
        Assert.Equal(("mat", "NN"), (chunks[3].TaggedWords[1].Word, chunks[3].TaggedWords[1].Tag));
        Assert.Equal(".", chunks[4].TaggedWords[0].Tag);
    }

    [Fact]
    public void Chunker_ContinuesOnlyAChunkOfTheSameType()
    {
        using var dir = new TempDir();
        // Without B-NP no noun phrase can begin, and I-NP may follow neither O nor a verb phrase.
        var chunker = Chunker(dir, "I-NP", "B-VP", "I-VP", "O");

        Assert.Equal("[The] [cat] [VP sat] [food]",
            string.Join(" ", chunker.GetChunks(["The", "cat", "sat", "food"], ["DT", "NN", "VBD", "NN"])));
    }

    [Fact]
    public void SentenceParser_SplitsAtTerminators_NotAtAbbreviations()
    {
        // Dr., Mr. and U.S. don't end a sentence but upper-case "MR." does, and "。" ends one too.
        // A tail with no terminator is kept as a last sentence, and leading spaces stay with the
        // sentence they precede.
        const string text = "Dr. Smith met Mr. Jones in the U.S. today. MR. X left!\n\n你好。再见 Ask Dr.";

        var sentences = new SentenceParser().Parse(new LangText(text, "en"), default).ToList();

        Assert.Equal(["Dr. Smith met Mr. Jones in the U.S. today.", " MR.", " X left!", "你好。", "再见 Ask Dr."],
            sentences.Select(s => s.Text));
        // Every sentence's Pos and Len must cut its text back out of the original.
        Assert.All(sentences, s => Assert.Equal(s.Text, text.Substring(s.Location.Pos, s.Location.Len)));
        Assert.Empty(new SentenceParser().Parse(new LangText("", "en"), default));
    }

    /// <summary>
    /// Each position becomes one location in the given sentence, as long as the word, and the id is
    /// "id-" plus the word.
    /// </summary>
    private static WordInfo Word(string word, int freqRank, int sentence, params int[] positions)
    {
        var info = new WordInfo(word, word, "id-" + word, null, freqRank, null);
        foreach (var pos in positions) info.AddLocation(new WordLocation(sentence, pos, word.Length));
        return info;
    }

    [Theory]
    // Weights are 1 + log2(occurrences); ranks are walked rarest first until one's share of the weight
    // reaches its threshold.
    [InlineData("1:4 2:1 7:1", 7)]
    [InlineData("1:16 2:1 7:1", 2)]
    [InlineData("3:1 1:32", 3)]
    [InlineData("1:16 0:1", 1)] // a word with no rank counts as rare
    [InlineData("0:3 0:1", 0)]
    [InlineData("", 0)]
    public void TextStatResult_CalcDf(string words, int df)
    {
        // Each "rank:count" item becomes word wN with that rank and count locations. For "1:4 2:1
        // 7:1" the weights are 1+log2(4)=3, 1 and 1.
        var infos = words.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select((w, i) =>
            Word("w" + i, int.Parse(w.Split(':')[0]), 0, Enumerable.Range(0, int.Parse(w.Split(':')[1])).ToArray()));
        Assert.Equal(df, new TextStatResult(0, [], infos.ToDictionary(w => w.Word)).CalcDf());
    }

    [Fact]
    public void TextStatResult_MergeWith_ShiftsSentences_AndSortsByOccurrences()
    {
        // The result starts with 3 words and one sentence, and the other adds 4 words and two
        // sentences.
        var result = new TextStatResult(3, ["The cat."], new() { ["cat"] = Word("cat", 1, 0, 4) });
        var other = new TextStatResult(4, ["A dog.", "A cat."], new() { ["dog"] = Word("dog", 2, 0, 2), ["cat"] = Word("cat", 1, 1, 2) });

        // Other's sentence indexes shift by result's sentence count, 1: cat moves from sentence 1
        // to 2 and dog from 0 to 1.
        result.MergeWith(other);
        // Merging null leaves the totals, sentences and words as they were.
        result.MergeWith(null);

        Assert.Equal(7, result.TotalWords);
        Assert.Equal(["The cat.", "A dog.", "A cat."], result.Sentences);
        Assert.Equal([(0, 4), (2, 2)], result.WordInfoDictionary["cat"].Locations.Select(l => (l.SentenceIndex, l.Pos)));
        Assert.Equal([(1, 2)], result.WordInfoDictionary["dog"].Locations.Select(l => (l.SentenceIndex, l.Pos)));
        Assert.Equal(("id-dog", 2), (result.WordInfoDictionary["dog"].Id, result.WordInfoDictionary["dog"].FreqRank));
        // Cat has two locations and dog one, so cat sorts first.
        Assert.Equal(["cat", "dog"], result.GetSortedWordInfos().Select(w => w.Word));
        Assert.Equal("dog", result.WordInfoDictionary["dog"].Locations[0].GetWord(result.Sentences[1]));
    }

    [Fact]
    public void WordLocation_TextForm()
    {
        // Level alone doesn't extend the text form: only index, position and length are written.
        Assert.Equal("1,2,3", new WordLocation(1, 2, 3, level: 4).ToCommaString());
        var full = new WordLocation(1, 2, 3, 4, "k", "item", "ref", due: true, isProperNoun: true, freqRank: 5).ToCommaString();
        Assert.Equal("1,2,3,4,k,item,ref,True,True,5", full);
        var back = WordLocation.Parse(full);
        Assert.Equal((1, 2, 3, 4, "k", "item", "ref", true, true, 5),
            (back.SentenceIndex, back.Pos, back.Len, back.Level, back.Krank, back.KitemId, back.RefId, back.Due, back.IsProperNoun, back.FreqRank));

        // Parsing is lenient. "null" or empty fields give null or defaults, "yes" reads as true,
        // and a non-numeric rank gives 0; fewer than three fields or a bad number in them gives
        // null.
        var loose = WordLocation.Parse("1,2,3,null,,,,yes,0,x");
        Assert.Equal((null, false, 0), (loose.Level, loose.IsProperNoun, loose.FreqRank));
        Assert.True(loose.Due);
        Assert.All(new[] { "", "1,2", "1,x,3" }, text => Assert.Null(WordLocation.Parse(text)));
        // Position 4 with length 5 runs past the end of "dog", and the result is empty rather than
        // an exception.
        Assert.Equal("", new WordLocation(0, 4, 5).GetWord("dog"));
    }

    [Fact]
    public void UndirectWeightedGraph_Rank()
    {
        // A star whose hub links three leaves; heavy's edge weighs 3 and the other two weigh 1.
        var graph = new UndirectWeightedGraph();
        graph.AddEdge("hub", "heavy", 3);
        graph.AddEdge("hub", "light", 1);
        graph.AddEdge("hub", "other", 1);

        var ranks = graph.Rank();

        // The hub reads exactly 1.0, and leaves with equal edge weights tie.
        Assert.Equal(1.0, ranks["hub"], 9);
        Assert.True(ranks["heavy"] > ranks["light"]);
        Assert.Equal(ranks["light"], ranks["other"], 9);
        Assert.Empty(new UndirectWeightedGraph().Rank());
    }
}
