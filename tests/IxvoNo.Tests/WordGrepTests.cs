/*
 * Tests five word-grep kinds (regex, wildcard, scrabble, anagram and sound-alike) against one
 * fixed list, and checks that results keep the list's order. The wildcard and sound-alike cases
 * show that the bool argument drops entries containing a space unless the search has one. The
 * second class tests word-list providers that read WordNet indexes, per-letter list files,
 * Hunspell and jieba dictionaries written to a temp folder.
 */
using IxvoNo.Internal.File;
using IxvoNo.WordGrep;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class WordGrepTests
{
    private static readonly IWordGrepFactory Greps = new WordGrepFactory(NullLoggerFactory.Instance);

    /// <summary>
    /// Mixed case and two phrases exercise case folding and phrase exclusion.
    /// </summary>
    private static readonly string[] Words =
        ["cat", "Act", "at", "tact", "cats", "cut", "dog", "cat nap", "ice cream", "phone", "knight", "Smith", "eel"];

    [Fact]
    public void RegexGrep_MatchesIgnoringCaseAndKeepsPhrasesUnlessExcluded()
    {
        var grep = Greps.CreateRegExGrep();

        // The regex may match anywhere in a word and ignores case: "A[ct]" hits "at" in cat and
        // "Ac" in Act.
        Assert.Equal(["cat", "Act", "at", "tact", "cats", "cat nap"], grep.Grep("A[ct]", Words, false));
        Assert.Equal(["cat", "Act", "at", "tact", "cats"], grep.Grep("A[ct]", Words, true));
    }

    [Fact]
    public void RegexGrep_MalformedPatternYieldsNothing()
    {
        // A pattern that can't compile gives an empty result, not an exception.
        Assert.Empty(Greps.CreateRegExGrep().Grep("ca[t", Words, false));
    }

    [Fact]
    public void WildcardGrep_MatchesWholeWord_PhraseInSearchKeepsPhrases()
    {
        var grep = Greps.CreateWildcardGrep();

        // Unlike the regex, the pattern must span the whole word, so "tact" and "Act" miss "C?t*".
        Assert.Equal(["cat", "cats", "cut", "cat nap"], grep.Grep("C?t*", Words, false));
        Assert.Equal(["cat", "cats", "cut"], grep.Grep("C?t*", Words, true));
        // The search contains a space, so the phrase stays even with phrases excluded.
        Assert.Equal(["ice cream"], grep.Grep("ice *", Words, true));
    }

    [Fact]
    public void ScrabbleGrep_WordsFromTheLettersNoLetterMoreOftenThanGiven()
    {
        // Letters may go unused but none more often than given: one t rules out "tact", and two
        // allow it.
        Assert.Equal(["cat", "Act", "at"], Greps.CreateScrabbleGrep().Grep("tCa", Words, true));
        Assert.Equal(["cat", "Act", "at", "tact"], Greps.CreateScrabbleGrep().Grep("tcat", Words, true));
    }

    [Fact]
    public void AnagramGrep_UsesExactlyTheGivenLetters()
    {
        // Every given letter must be used, so "at" no longer matches "tCa".
        Assert.Equal(["cat", "Act"], Greps.CreateAnagramGrep().Grep("tCa", Words, true));
        Assert.Equal(["tact"], Greps.CreateAnagramGrep().Grep("tcat", Words, true));
    }

    [Theory]
    [InlineData("kat", "cat,cut")]
    [InlineData("eal", "eel")]          // a doubled first vowel still sounds
    public void SoundLikeGrep_FindsWordsSpelledOtherwise(string search, string expected)
    {
        Assert.Equal(expected.Split(','), Greps.CreateSouldLikeGrep().Grep(search, Words, true));
    }

    [Fact]
    public void SoundLikeGrep_PhraseInSearchKeepsPhrases()
    {
        var grep = Greps.CreateSouldLikeGrep();

        Assert.Equal(["ice cream"], grep.Grep("ice kreem", Words, true));
        // "catnap" finds "cat nap" when phrases are allowed, even though the search has no space.
        Assert.Equal(["cat nap"], grep.Grep("catnap", Words, false));
        Assert.Empty(grep.Grep("catnap", Words, true));
    }

    [Theory]
    [InlineData("Quiz", 22)]
    [InlineData("jo-ke!", 15)]
    [InlineData("", 0)]
    public void ScrabbleScore_SumsTileValues(string word, int score)
    {
        Assert.Equal(score, ScrabbleUtils.CalcScrabbleScore(word));
    }

    /// <summary>
    /// Wraps each factory method as one theory case, so one test covers all five greps.
    /// </summary>
    public static TheoryData<Func<IWordGrepFactory, IWordGrep>> AllGreps => new()
    {
        f => f.CreateRegExGrep(), f => f.CreateWildcardGrep(), f => f.CreateScrabbleGrep(),
        f => f.CreateAnagramGrep(), f => f.CreateSouldLikeGrep(),
    };

    [Theory]
    [MemberData(nameof(AllGreps))]
    public void EveryGrep_EmptySearchYieldsNothing_NullListThrowsOnEnumeration(Func<IWordGrepFactory, IWordGrep> create)
    {
        var grep = create(Greps);

        Assert.Empty(grep.Grep(null, Words, false));
        Assert.Empty(grep.Grep("", Words, false));
        // Grep runs lazily, so the null list only throws once the result is enumerated.
        var pending = grep.Grep("cat", null!, false);
        Assert.Throws<ArgumentNullException>(() => pending.ToList());
    }
}

public class WordListProviderTests : IDisposable
{
    private static readonly IWordListProviderFactory Lists = new WordListProviderFactory(NullLoggerFactory.Instance);
    private readonly TempDir _dir = new();
    private readonly IFileStore _fileStore;

    public WordListProviderTests()
    {
        // AppDataRoot points at the temp folder, which each test gets fresh.
        _fileStore = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });
    }

    public void Dispose() => _dir.Dispose();

    private IWnDb WriteWordNet()
    {
        // Both index files carry the licence header before their entries, and each call opens a
        // new database over them.
        _dir.File("wn/index.noun", WordNetDawgCommonWnTests.Licence + "ice_cream n 1 0 1 0 07611046\ndog n 1 0 1 0 02084071\n");
        _dir.File("wn/index.verb", WordNetDawgCommonWnTests.Licence + "run v 1 0 1 0 01926311\n");
        return new WnDbFactory().OpenWnDb(_fileStore, Path.Combine(_dir.Path, "wn"));
    }

    [Fact]
    public void WordNet_LemmasOfAllParts_OrOfOne_UnderscoresBecomeSpaces()
    {
        // Noun lemmas come before verb lemmas, each in file order, with "ice_cream" read as "ice
        // cream".
        using (var all = Lists.CreateWnWordListProvider(WriteWordNet()))
            Assert.Equal(["ice cream", "dog", "run"], all.WordList);
        using var verbs = Lists.CreateWnWordListProvider(WriteWordNet(), PartOfSpeech.Of(PartOfSpeechFlag.Verb));
        Assert.Equal(["run"], verbs.WordList);
    }

    [Fact]
    public void WordNet_DisposingTheProviderClosesTheDatabase()
    {
        var provider = Lists.CreateWnWordListProvider(WriteWordNet());
        provider.Dispose();
        // Once disposed, the provider's list is empty because the database is closed.
        Assert.Empty(provider.WordList);
    }

    [Fact]
    public void Scrabble_ReadsEveryLetterFile_OrTheFirstLettersOne()
    {
        // All 26 letter files exist, but only a and c hold words.
        foreach (var letter in "abcdefghijklmnopqrstuvwxyz")
            _dir.File($"lst/{letter}.lst", letter is 'a' or 'c' ? $"{letter}1\n{letter}2\n" : "");
        var dataDir = Path.Combine(_dir.Path, "lst");

        using var all = Lists.CreateScrabbleWordListProvider(dataDir, _fileStore);
        // Empty files add nothing, and letters are read in alphabetical order.
        Assert.Equal(["a1", "a2", "c1", "c2"], all.WordList);
        using var c = Lists.CreateScrabbleWordListProvider(dataDir, _fileStore, 'c');
        Assert.Equal(["c1", "c2"], c.WordList);
    }

    [Fact]
    public void Hunspell_SkipsTheCountAndCutsFlagsAndFields()
    {
        // The first line is the entry count and is skipped. An unescaped "/" starts flags, so
        // "1\/2" keeps its slash, and a tab starts extra fields.
        var dic = _dir.File("en.dic", "4\nhello/MS\nworld\n1\\/2/N\nrun/G\tpo:verb\n");

        using var provider = Lists.CreateHunspellWordListProvider(dic);
        Assert.Equal(["hello", "world", "1/2", "run"], provider.WordList);
    }

    [Fact]
    public void Jieba_FirstFieldOfEachLine()
    {
        // Each line holds word, frequency and tag, and only the word is kept.
        var dict = _dir.File("dict.txt", "\u4e2d\u56fd 100 ns\n\u4f60\u597d 50 l\n");

        using var provider = Lists.CreateJiebaWordListProvider(dict, _fileStore);
        Assert.Equal(["\u4e2d\u56fd", "\u4f60\u597d"], provider.WordList);
    }
}
