using IxvoNo.WordGrep;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class WordGrepTests
{
    private static readonly IWordGrepFactory Greps = new WordGrepFactory(NullLoggerFactory.Instance);

    private static readonly string[] Words =
        ["cat", "Act", "at", "tact", "cats", "cut", "dog", "cat nap", "ice cream", "phone", "knight", "Smith"];

    [Fact]
    public void RegexGrep_MatchesIgnoringCaseAndKeepsPhrasesUnlessExcluded()
    {
        var grep = Greps.CreateRegExGrep();

        Assert.Equal(["cat", "Act", "at", "tact", "cats", "cat nap"], grep.Grep("A[ct]", Words, false));
        Assert.Equal(["cat", "Act", "at", "tact", "cats"], grep.Grep("A[ct]", Words, true));
    }

    [Fact]
    public void RegexGrep_MalformedPatternYieldsNothing()
    {
        Assert.Empty(Greps.CreateRegExGrep().Grep("ca[t", Words, false));
    }

    [Fact]
    public void WildcardGrep_MatchesWholeWord_PhraseInSearchKeepsPhrases()
    {
        var grep = Greps.CreateWildcardGrep();

        Assert.Equal(["cat", "cats", "cut", "cat nap"], grep.Grep("C?t*", Words, false));
        Assert.Equal(["cat", "cats", "cut"], grep.Grep("C?t*", Words, true));
        Assert.Equal(["ice cream"], grep.Grep("ice *", Words, true));
    }

    [Fact]
    public void ScrabbleGrep_WordsFromTheLettersNoLetterMoreOftenThanGiven()
    {
        Assert.Equal(["cat", "Act", "at"], Greps.CreateScrabbleGrep().Grep("tCa", Words, true));
        Assert.Equal(["cat", "Act", "at", "tact"], Greps.CreateScrabbleGrep().Grep("tcat", Words, true));
    }

    [Fact]
    public void AnagramGrep_UsesExactlyTheGivenLetters()
    {
        Assert.Equal(["cat", "Act"], Greps.CreateAnagramGrep().Grep("tCa", Words, true));
        Assert.Equal(["tact"], Greps.CreateAnagramGrep().Grep("tcat", Words, true));
    }

    [Theory]
    [InlineData("fone", "phone")]
    [InlineData("night", "knight")]
    [InlineData("Smyth", "Smith")]
    [InlineData("kat", "cat,cut")]
    [InlineData("dawg", "dog")]
    public void SoundLikeGrep_FindsWordsSpelledOtherwise(string search, string expected)
    {
        Assert.Equal(expected.Split(','), Greps.CreateSouldLikeGrep().Grep(search, Words, true));
    }

    [Fact]
    public void SoundLikeGrep_PhraseInSearchKeepsPhrases()
    {
        var grep = Greps.CreateSouldLikeGrep();

        Assert.Equal(["ice cream"], grep.Grep("ice kreem", Words, true));
        Assert.Equal(["cat nap"], grep.Grep("catnap", Words, false));
        Assert.Empty(grep.Grep("catnap", Words, true));
    }

    [Theory]
    [InlineData("Quiz", 22)]
    [InlineData("cat", 5)]
    [InlineData("jo-ke!", 15)]
    [InlineData("", 0)]
    public void ScrabbleScore_SumsTileValues(string word, int score)
    {
        Assert.Equal(score, ScrabbleUtils.CalcScrabbleScore(word));
    }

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
        var pending = grep.Grep("cat", null!, false);
        Assert.Throws<ArgumentNullException>(() => pending.ToList());
    }
}
