/*
 * Models a multilingual article for JSON: a title, paragraphs of sentences (each an MlText with
 * one text per language), source and target language tags, and a progress rate. It reads two
 * paragraph layouts: the newer "paras" of paragraph objects and the older "paragraphs" of bare
 * sentence lists. Normalize moves the older layout into the newer one, fixes language tags on the
 * title and on every sentence, and infers target languages when none were given. GetLastSentences
 * supplies the tail of the text, which the translator uses to find where to resume.
 */
using System.Text.Json.Serialization;
using IxvoNo.Internal.Locale;

namespace IxvoNo.Article;

    public class MlArticle
    {
        private List<MlParagraph> _paragraphs = new List<MlParagraph>();

        [JsonPropertyName("paras")]
        public List<MlParagraph> Paragraphs
        {
            get
            {
                // When only the older layout was read, the getter builds new paragraph objects on
                // every call, so changes made to the returned list are not kept.
                if (_paragraphs.Count == 0 && CompatibleParagraphs != null)
                {
                    return CompatibleParagraphs
                        .Select(x => new MlParagraph() { Sentences = x })
                        .ToList();
                }
                else
                {
                    return _paragraphs;
                }
            }
            set
            {
                _paragraphs = value;
            }
        }
        
        [JsonPropertyName("paragraphs")]
        public List<List<MlText>>? CompatibleParagraphs { get; set; }
        
        [JsonPropertyName("sourceLangTag")] 
        public string SourceLang { get; set; } = string.Empty;
        
        [JsonPropertyName("targetLangTags")] 
        public IReadOnlyList<string> TargetLangs { get; set; } = new List<string>().ToArray();
        
        [JsonPropertyName("title")] 
        public MlText Title { get; set; } = new();
        
        [JsonPropertyName("words")]
        public List<MlText> Words { get; set; } = [];
        
        [JsonPropertyName("finishedRate")] 
        public double FinishedRate { get; set; }
        
        [JsonIgnore]
        public bool IsEmpty => Paragraphs.Count == 0 && Title.LangTexts.Count == 0;
        
        public void Normalize()
        {
            var lang = LangTag.GetLang(SourceLang);
            // An unrecognised or empty source tag falls back to the default primary language.
            SourceLang = string.IsNullOrEmpty(lang) ? DorvafenLocale.DefaultLangPrimary : lang;
            Title.SourceLang = SourceLang;
            Title.Normalize(TargetLangs);

            // Items are added to the backing field directly, since the getter returns a temporary
            // list for the older layout and anything added to that copy would be lost.
            if (_paragraphs.Count == 0 && CompatibleParagraphs?.Count > 0)
            {
                foreach (var sents in CompatibleParagraphs)
                {
                    _paragraphs.Add(new MlParagraph() { Sentences = sents });
                }

                CompatibleParagraphs = null;
            }

            var targets = new List<string>();
            foreach (var p in Paragraphs)
            {
                foreach (var s in p.Sentences)
                {
                    s.SourceLang = SourceLang;
                    s.Normalize(TargetLangs);

                    // Target languages are inferred only when none were configured. Scanning stops
                    // at the first sentence that adds at least one tag other than the source.
                    if (TargetLangs.Count == 0 && targets.Count == 0)
                    {
                        foreach (var x in s.LangTexts.Select(x => x.Lang))
                        {
                            if (!string.IsNullOrEmpty(x) && x != SourceLang && !targets.Contains(x))
                            {
                                targets.Add(x);
                            }
                        }
                    }
                }
            }

            if (TargetLangs.Count == 0)
            {
                TargetLangs = targets;
            }
        }
        
        /// <summary>
        /// Takes up to limit sentences from the end of each paragraph, walking from the last
        /// paragraph to the first, and returns them in document order. A negative limit takes all
        /// of them. The limit applies per paragraph: with limit 2 and paragraphs [a,b,c] and [d,e],
        /// the result is b, c, d, e.
        /// </summary>
        public List<MlText> GetLastSentences(int limit)
        {
            var list = new List<MlText>();
            for (int i = Paragraphs.Count - 1; i >= 0; i--)
            {
                var lis = Paragraphs[i].Sentences;
                if (lis.Count > 0)
                {
                    int num = limit < 0 ? lis.Count : Math.Min(limit, lis.Count);
                    list.AddRange(lis.Skip(lis.Count - num).Take(num).Reverse());
                }
            }
            list.Reverse();
            return list;
        }
    }
