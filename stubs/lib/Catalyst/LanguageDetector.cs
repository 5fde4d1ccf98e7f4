// Stands in for the language detector of the Catalyst NLP library (no registry serves it): it loads its
// LanguageDetectorModel through the object store and scores languages from the model's word probabilities.
using System.Text.RegularExpressions;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// Tells the language of a text from the languages its words are likely in.
    /// </summary>
    public class LanguageDetector
    {
        /// <summary>
        /// Probability taken for a language a known word has none for.
        /// </summary>
        private const double Unseen = 1e-6;

        private readonly LanguageDetectorModel _data;

        private LanguageDetector(LanguageDetectorModel data)
        {
            _data = data;
        }

        /// <summary>
        /// Loads the stored model of <paramref name="language"/> from <see cref="ModelsTarget"/> in
        /// <see cref="Storage.Current"/>; throws <see cref="FileNotFoundException"/> when none is stored.
        /// </summary>
        public static async Task<LanguageDetector> FromStoreAsync(Language language, int version, string tag)
        {
            var (data, _) = await ObjectStorage.LoadAsync<LanguageDetectorModel>(ModelsTarget.Instance, language, version, tag, false);
            return new LanguageDetector(data);
        }

        /// <summary>
        /// The model language whose probabilities, multiplied over the text's known words, are highest;
        /// <see cref="Language.Unknown"/> when the model knows none of the words.
        /// </summary>
        public Language Detect(string text)
        {
            var scores = _data.Languages.ToDictionary(l => l, _ => 0.0);
            var known = false;
            foreach (Match word in Regex.Matches(text, @"\p{L}+"))
            {
                if (!_data.WordLanguageProbabilities.TryGetValue(word.Value.IgnoreCaseHash32(), out var probabilities))
                {
                    continue;
                }
                known = true;
                foreach (var language in _data.Languages)
                {
                    scores[language] += Math.Log(probabilities.GetValueOrDefault(language, Unseen));
                }
            }
            return known ? scores.MaxBy(s => s.Value).Key : Language.Unknown;
        }
    }

    /// <summary>
    /// Where the Catalyst models are kept in the storage: Models/{language}/{model type}.
    /// </summary>
    public sealed class ModelsTarget : IStorageTarget
    {
        public static ModelsTarget Instance { get; } = new();

        public string Name => "Models";

        public bool AllowAutoVersioning => true;

        public string GetPath(string basePath, Language language, string modelType, int version, string tag)
            => Path.Combine(basePath, Name, language.ToString(), modelType);
    }

    internal static class HashExtensions
    {
        /// <summary>
        /// A hash of the text that is the same for every casing and every run (FNV-1a over the lower-case
        /// characters).
        /// </summary>
        public static int IgnoreCaseHash32(this string text)
        {
            var hash = 2166136261;
            foreach (var c in text)
            {
                hash = (hash ^ char.ToLowerInvariant(c)) * 16777619;
            }
            return (int)hash;
        }
    }
}
