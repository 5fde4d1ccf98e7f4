// Stands in for the NTextCat language identifier (no registry serves it): it reads a language
// identification profile XML (each LanguageModel's Language ISO639-3 code and its n-grams with counts,
// "_" marking word boundaries) and ranks languages by the n-gram rank distance to the text.
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace NTextCat
{
    /// <summary>
    /// A language as the profile names it.
    /// </summary>
    public class LanguageInfo
    {
        internal LanguageInfo(string iso639_3)
        {
            Iso639_3 = iso639_3;
        }

        public string Iso639_3 { get; }
    }

    public class RankedLanguageIdentifierFactory
    {
        /// <summary>
        /// Reads the profile at <paramref name="path"/>.
        /// </summary>
        public RankedLanguageIdentifier Load(string path)
        {
            var languages = XDocument.Load(path).Root.Descendants("LanguageModel").Select(model => (
                new LanguageInfo((string)model.Descendants("Language").First().Attribute("ISO639-3")),
                model.Descendants("ngram").Select(n => ((string)n.Attribute("text"), (long)n.Attribute("count"))).ToList()))
                .ToList();
            return new RankedLanguageIdentifier(languages);
        }
    }

    /// <summary>
    /// Identifies languages by comparing the rank order of a text's n-grams with each language's.
    /// </summary>
    public class RankedLanguageIdentifier
    {
        private readonly List<(LanguageInfo Language, Dictionary<string, int> Ranks)> _languages;
        private readonly int _maxNGramLength;

        /// <summary>
        /// Text n-grams are taken as long as the longest n-gram of the languages.
        /// </summary>
        internal RankedLanguageIdentifier(List<(LanguageInfo Language, List<(string Text, long Count)> NGrams)> languages)
        {
            _languages = languages.Select(l => (l.Language, Rank(l.NGrams))).ToList();
            _maxNGramLength = languages.SelectMany(l => l.NGrams).Max(n => n.Text.Length);
        }

        /// <summary>
        /// Each language with its distance to <paramref name="text"/>, nearest first: the sum over the text's
        /// n-grams of how far their ranks lie apart, an n-gram the language lacks counting as far as the
        /// longer of the two rank lists is long.
        /// </summary>
        public IEnumerable<Tuple<LanguageInfo, double>> Identify(string text)
        {
            var textRanks = Rank(NGrams(text).GroupBy(g => g).Select(g => (g.Key, (long)g.Count())));
            return _languages
                .Select(l => Tuple.Create(l.Language, (double)textRanks.Sum(t =>
                    l.Ranks.TryGetValue(t.Key, out var rank) ? Math.Abs(rank - t.Value) : Math.Max(l.Ranks.Count, textRanks.Count))))
                .OrderBy(t => t.Item2)
                .ToList();
        }

        /// <summary>
        /// The n-grams, 1 to the maximum length, of each word of the text padded with "_" on both sides.
        /// </summary>
        private IEnumerable<string> NGrams(string text)
        {
            foreach (Match word in Regex.Matches(text, @"\p{L}+"))
            {
                var padded = "_" + word.Value + "_";
                for (var length = 1; length <= _maxNGramLength; length++)
                {
                    for (var i = 0; i + length <= padded.Length; i++)
                    {
                        yield return padded.Substring(i, length);
                    }
                }
            }
        }

        /// <summary>
        /// The rank of each n-gram, most frequent first.
        /// </summary>
        private static Dictionary<string, int> Rank(IEnumerable<(string Text, long Count)> ngrams)
        {
            return ngrams.OrderByDescending(n => n.Count).ThenBy(n => n.Text, StringComparer.Ordinal)
                .Select((n, rank) => (n.Text, rank))
                .ToDictionary(n => n.Text, n => n.rank);
        }
    }
}
