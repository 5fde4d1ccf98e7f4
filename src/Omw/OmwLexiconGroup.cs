/*
 * Opens several lexicon files, keeps the readers whose source language passes an optional filter,
 * and translates a word through them. Lookup works in three passes. First it takes lemmas from the
 * first source-language lexicon that has any, then their synsets from the first
 * destination-language lexicon that has any, then the lemma-attribute texts of those synsets. The
 * group owns every reader it keeps, and reopening or disposing the group closes them.
 */
using IxvoNo.Internal.File;
using IxvoNo.WordNet;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace IxvoNo.Omw
{
    public class OmwLexiconGroup : IOmwLexiconGroup, System.IDisposable
    {
        private readonly IList<IOmwLexiconReader> _lexicons = new List<IOmwLexiconReader>();
        public IEnumerable<string> LexiconFilePaths { get; set; } = new List<string>();
        private readonly IFileStore _fileStore;
        private readonly ILogger<OmwLexiconGroup> _logger;
        private readonly ILoggerFactory _loggerFactory;

        public OmwLexiconGroup(IFileStore fileStore, ILoggerFactory? loggerFactory = null)
        {
            _fileStore = fileStore;
            _loggerFactory = loggerFactory ?? NullLoggerFactory.Instance;
            _logger = _loggerFactory.CreateLogger<OmwLexiconGroup>();
        }

        public void Open(IEnumerable<string> lexiconFilePaths, string? langCode = null, bool useMemStream = false)
        {
            // A null code means no language filter; otherwise the code becomes a one-element
            // filter array.
            string[]? langCodes = langCode != null ? new[] { langCode } : null;
            Open(lexiconFilePaths, langCodes, useMemStream);
        }

        public void Open(IEnumerable<string> lexiconFilePaths, string[]? langCodes, bool useMemStream = false)
        {
            // Readers from a previous Open are disposed first, so repeated calls do not accumulate
            // readers.
            Close();
            LexiconFilePaths = lexiconFilePaths;
            foreach (var lexiconFilePath in LexiconFilePaths)
            {
                try
                {
                    // Missing files are skipped without logging.
                    if (!_fileStore.FileExists(lexiconFilePath))
                    {
                        continue;
                    }
                    var lexicon = new OmwLexiconReader(_fileStore, _loggerFactory.CreateLogger<OmwLexiconReader>());
                    lexicon.Open(lexiconFilePath, useMemStream);
                    if (!lexicon.IsOpen)
                    {
                        continue;
                    }
                    // The filter compares codes ignoring case. Rejected readers are disposed at
                    // once because the group will not track them.
                    if (langCodes == null || langCodes.Any(s => s.Equals(lexicon.OmwLexiconHeader.SourceLangCode, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        _lexicons.Add(lexicon);
                    }
                    else
                    {
                        lexicon.Dispose();
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure on one file is logged, and the loop moves on to the next path.
                    _logger.LogError(ex, "Open {FilePath} failed.", lexiconFilePath);
                }
            }
        }


        public string Lookup(string word, string sourceLangCode, string destLangCode)
        {
            List<OmwLemmaContent> lemmas = new List<OmwLemmaContent>();
            foreach (var lexicon in Lexicons)
            {
                // This match is case-sensitive, unlike the filter in Open.
                if (lexicon.LexiconHeader.SourceLangCode != sourceLangCode)
                {
                    continue;
                }
                foreach (OmwLemmaContent lemma in lexicon.LookupLemmas(word.Trim(), PartOfSpeechFlag.Unknown))
                {
                    if (!lemmas.Any(t => t.Equals(lemma)))
                    {
                        lemmas.Add(lemma);
                    }
                }
                // Only the first lexicon that yields any lemma is used. Lemmas are deduplicated
                // with OmwLemmaContent value equality.
                if (lemmas.Count > 0)
                {
                    break;
                }
            }

            List<OmwSynsetContent> synsets = new List<OmwSynsetContent>();
            foreach (var lexicon in Lexicons)
            {
                if (lexicon.LexiconHeader.SourceLangCode != destLangCode)
                {
                    continue;
                }
                foreach (OmwLemmaContent lemma in lemmas)
                {
                    // Each lemma's synset offset and part-of-speech byte select its synsets in the
                    // destination lexicon.
                    foreach (OmwSynsetContent synset in lexicon.LookupSynsets(lemma.SynsetOffset, PartOfSpeechDef.ByteToFlag(lemma.PosByte)))
                    {
                        if (!synsets.Any(t => t.Equals(synset)))
                        {
                            synsets.Add(synset);
                        }
                    }
                }
                if (synsets.Count > 0)
                {
                    break;
                }
            }

            List<string> contents = new List<string>();
            foreach (OmwSynsetContent synset in synsets)
            {
                // Only synsets carrying the Lemma attribute contribute text. For example, two such
                // synsets with contents "a" and "b" produce "a; b", and none produce an empty
                // string.
                if (synset.Attribute == OmwItemAttribute.Lemma)
                {
                    contents.Add(synset.Content);
                }
            }
            if (contents.Count == 0)
            {
                return string.Empty;
            }
            return string.Join("; ", contents);
        }

        public IEnumerable<IOmwLexiconReader> Lexicons => _lexicons;

        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            foreach (var lexicon in _lexicons)
            {
                lexicon.Dispose();
            }
            _lexicons.Clear();
        }
    }
}
