/*
 * Defines the JSON shape of a word's study record: the word and its languages, lemma, part of
 * speech, IPA, meanings, origin, sample, mnemonics and a list of similar words. WordMem.Clone
 * builds a deep copy so a caller can edit a record without touching the source. It clones each
 * nested BilingualText and Mnemonics and rebuilds every WordItem in the similar list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using IxvoNo.Lexicon;

namespace IxvoNo.Mnemonics
{
    public class WordMem
    {
        [JsonPropertyName("word")]
        public string Word { get; set; }
        
        [JsonPropertyName("sourceLang")]
        public string SourceLang { get; set; }
        
        [JsonPropertyName("targetLang")]
        public string TargetLang { get; set; }
        
        [JsonPropertyName("lemma")]
        public string Lemma { get; set; }
        
        [JsonPropertyName("pos")]
        public string PartOfSpeech { get; set; }
        
        [JsonPropertyName("ipa")]
        public string PhoneticIpa { get; set; }
        
        [JsonPropertyName("short_meaning")]
        public string ShortMeaning { get; set; }
        
        [JsonPropertyName("meaning")]
        public BilingualText Meaning { get; set; }
        
        [JsonPropertyName("origin")]
        public BilingualText Origin { get; set; }
        
        [JsonPropertyName("sample")]
        public BilingualText Sample { get; set; }

        [JsonPropertyName("mnemonics")]
        public Mnemonics Mnemonics { get; set; }

        /// <summary>
        /// Starts as an empty list, so a record deserialized from JSON with no similar key still
        /// has an empty list rather than null.
        /// </summary>
        [JsonPropertyName("similar")]
        public List<WordItem> SimilarWords { get; set; } = new List<WordItem>();
        
        public  WordMem Clone()
        {
            // Nested objects are copied through the null-conditional operator, so a null Meaning,
            // Origin, Sample or Mnemonics stays null. A null SimilarWords list stays null, and
            // null items inside it are kept as null at the same positions.
            return new WordMem
            {
                Word = Word,
                SourceLang = SourceLang,
                TargetLang = TargetLang,
                Lemma = Lemma,
                PartOfSpeech = PartOfSpeech,
                PhoneticIpa = PhoneticIpa,
                ShortMeaning = ShortMeaning,
                Meaning = Meaning?.Clone(),
                Origin = Origin?.Clone(),
                Sample = Sample?.Clone(),
                Mnemonics = Mnemonics?.Clone(),
                SimilarWords = SimilarWords?.Select(word => word == null ? null : new WordItem
                {
                    Word = word.Word,
                    ShortMeaning = word.ShortMeaning,
                    Usage = word.Usage?.Clone(),
                    Sample = word.Sample?.Clone()
                }).ToList()
            };
        }
    }
    /// <summary>
    /// One similar word with its short meaning. WordMem.Clone copies it field by field and clones
    /// Usage and Sample.
    /// </summary>
    public class WordItem
    {
        [JsonPropertyName("word")]
        public string Word { get; set; }
        
        [JsonPropertyName("short_meaning")]
        public string ShortMeaning { get; set; }
        
        [JsonPropertyName("usage")]
        public BilingualText Usage { get; set; }
        
        [JsonPropertyName("sample")]
        public BilingualText Sample { get; set; }
    }
}
