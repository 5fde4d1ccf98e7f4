using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Internal;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// This class is a model wrapper for the data for the language detector pipeline component.
    /// Stored keyed by property name; the inner dictionaries' keys are Language values.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class LanguageDetectorModel : StorableObjectData<LanguageDetectorModel>
    {
        public Dictionary<int, Dictionary<Language, double>> WordLanguageProbabilities { get; set; }
        public List<Language> Languages { get; set; }

        /// <summary>
        /// The language detector model
        /// </summary>
        public CaseInsensitiveTrie LanguageFrequency { get; set; }
        /// <summary>
        /// A collection of language specific stop words as defined by "The Stopwords ISO" https://github.com/stopwords-iso
        /// Users can target stop word language collections specific to the Languages they target by removing languages or modifying
        /// the words in a specific language.  It is important to note that different natural languages can share words.  The collection
        /// of stop words therefore isn't dedicated to a given language, but instead is a collection of collections specific to a natural language.
        /// This means target languages might overlap. 
        /// </summary>
        public Dictionary<string, HashSet<string>> AvailableStopWords { get; set; }
    }
}
