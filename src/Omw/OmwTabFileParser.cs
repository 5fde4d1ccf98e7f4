/*
 * Parses an OMW tab-separated file into in-memory dictionaries and exposes them as lemma and
 * synset data set entries for a lexicon writer. ParseAsync reads lines on a worker task. The first
 * line starting with '#' becomes the header and later '#' lines are skipped. Each data line
 * becomes an OmwTabItem filed under its synset key, and also under its text when it is a lemma.
 * Language codes and header fields go into HeaderBuilder during parsing, so enumerate LemmaEntries
 * and SynsetEntries, which read that table lazily, only after ParseAsync completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Parser;
using IxvoNo.WordNet;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace IxvoNo.Omw
{
    public class OmwTabFileParser : LexiconSourceParser, IOmwTabFileParser
    {
        private readonly ILogger? _logger;
        private readonly Stream _sourceStream;
        private OmwTabFileHeader _header;
        
        /// <summary>
        /// Sorted so entries enumerate in key order; lemmas that differ only in case share an entry,
        /// as the lemma indexes ignore case.
        /// </summary>
        public SortedDictionary<string, List<OmwTabItem>> LemmaDictionary { get; } =
            new SortedDictionary<string, List<OmwTabItem>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Uses Tuple's default ordering, which compares the part-of-speech byte first and then the
        /// offset, the same order as SynsetKeyOp.Comparer.
        /// </summary>
        public SortedDictionary<Tuple<byte, int>, List<OmwTabItem>> SynsetDictionary { get; } =
            new SortedDictionary<Tuple<byte, int>, List<OmwTabItem>>();
        public OmwTabFileParser(Stream sourceStream, ILogger? logger = null)
        {
            _sourceStream = sourceStream;
            _logger = logger ?? NullLogger.Instance;
        }
        
        /// <summary>
        /// Rebuilt lazily on each enumeration: one entry per key in sorted order, with one lemma
        /// content per item under that key.
        /// </summary>
        public IEnumerable<IDataSetEntry<string, OmwLemmaContent>> LemmaEntries
        {
            get
            {
                foreach (var pair in LemmaDictionary)
                {
                    var entry = new OmwLemmaDataSetEntry
                    {
                        Key = pair.Key
                    };
                    foreach (var omwItem in pair.Value)
                    {
                        entry.AddContent(omwItem.ToLemmaContent(HeaderBuilder.LanguageTable));
                    }
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Same pattern as LemmaEntries: one entry per (part of speech, offset) key, with its
        /// contents in file order.
        /// </summary>
        public IEnumerable<IDataSetEntry<Tuple<byte, int>, OmwSynsetContent>> SynsetEntries
        {
            get
            {
                foreach (var pair in SynsetDictionary)
                {
                    var entry = new OmwSynsetDataSetEntry
                    {
                        Key = pair.Key
                    };
                    foreach (var omwItem in pair.Value)
                    {
                        entry.AddContent(omwItem.ToSynsetContent(HeaderBuilder.LanguageTable));
                    }
                    yield return entry;
                }
            }
        }
        public override async Task ParseAsync(CancellationToken ct)
        {
            if (_sourceStream == null || _sourceStream.Length == 0)
                throw new ArgumentException("Empty stream");
            // Clear drops the previous header and both dictionaries, but HeaderBuilder and its
            // language table are not reset here.
            Clear();
            // A stream already read to its end is rewound, while a stream left part way is read
            // from its current position.
            if (_sourceStream.Position == _sourceStream.Length)
                _sourceStream.Seek(0, SeekOrigin.Begin);
            await Task.Run(() =>
            {
                // Disposing the StreamReader also closes the source stream.
                using var reader = new StreamReader(_sourceStream);
                var foundHeader = false;
                while (!reader.EndOfStream)
                {
                    ct.ThrowIfCancellationRequested();

                    var line = reader.ReadLine();
                    if (string.IsNullOrEmpty(line?.Trim()))
                        continue;

                    // Header
                    if (line.StartsWith("#"))
                    {
                        // Only the first '#' line is parsed as the header, and a malformed one
                        // stops the parse with FormatException.
                        if (!foundHeader)
                        {
                            _header = ParseHeader(line);
                            foundHeader = true;
                            if (_header == null)
                                throw new FormatException("Invalid lexicon header: '" + line + "'.");
                        }

                        continue;
                    }

                    if (_header == null)
                        throw new FormatException("Lexicon header not found.");
                    // ParseLine returns null for a rejected line, so a bad data line is skipped,
                    // in most cases with a logged error, instead of ending the parse.
                    var item = ParseLine(line);
                    if (item != null)
                    {
                        if (item.Attribute == OmwItemAttribute.Lemma)
                        {
                            // Because the keys are case-insensitive, lemmas that differ only in
                            // case share one list. Writing the list back stores it for a new key
                            // and is harmless for an existing one.
                            if (LemmaDictionary.TryGetValue(item.Content, out var lemmaContentPairs))
                            {
                                lemmaContentPairs.Add(item);
                            }
                            else
                            {
                                lemmaContentPairs = new List<OmwTabItem> {item};
                            }
                            LemmaDictionary[item.Content] = lemmaContentPairs;
                        }

                        // Every accepted item is filed under its synset key, whatever its
                        // attribute.
                        if (SynsetDictionary.TryGetValue(item.SynsetKey, out var synsetContentPairs))
                        {
                            synsetContentPairs.Add(item);
                        }
                        else
                        {
                            synsetContentPairs = new List<OmwTabItem> {item};
                        }
                        SynsetDictionary[item.SynsetKey] = synsetContentPairs;
                        // Runs after each accepted item, so a file with a header but no valid
                        // items leaves HeaderBuilder's fields untouched.
                        FillHeaderInfo(_header);
                    }
                }
            }, ct);
        }

        public void Dispose()
        {
            _sourceStream?.Dispose();
        }
        private void FillHeaderInfo(OmwTabFileHeader header)
        {
            HeaderBuilder.Name = header.Name ?? string.Empty;
            HeaderBuilder.ShortName = header.Name ?? string.Empty;
            HeaderBuilder.SourceLangCode = header.LangCode ?? string.Empty;
            HeaderBuilder.License = header.License ?? string.Empty;
            HeaderBuilder.Url = header.Url ?? string.Empty;
        }
        private void Clear()
        {
            _header = null;
            LemmaDictionary.Clear();
            SynsetDictionary.Clear();
        }

        /// <summary>
        /// A header must split into exactly four tab-separated fields: name with the '#' dropped,
        /// language code, URL and license. Any other count is logged and yields null.
        /// </summary>
        private OmwTabFileHeader ParseHeader(string line)
        {
            if (line == null)
                return null;
            var fields = line.Split('\t');
            if (fields.Length != 4)
            {
                _logger.LogError("Invalid header: {Line}", line);
                return null;
            }
            return new OmwTabFileHeader
            {
                Name = fields[0].Substring(1).Trim(),
                LangCode = fields[1].Trim(),
                Url = fields[2].Trim(),
                License = fields[3].Trim()
            };
        }
        
        private OmwTabItem ParseLine(string line)
        {
            if (line.StartsWith("#"))
                return null;
            // A data line needs at least three tab-separated fields. When there are more than
            // three, fields[2] must parse as a byte sub id, the content is always the last field,
            // and any fields in between are ignored.
            const int minFieldCount = 3;
            var fields = line.Split('\t');
            if (fields.Length < minFieldCount)
                return null;
            fields[0] = fields[0].Trim();
            // The id must be exactly 10 characters: an 8-digit offset, one unchecked character and
            // a part-of-speech character. For example, "00001740-x" gives offset 1740. Other
            // lengths are dropped without any log entry.
            if (fields[0].Length != 10)
                return null;
            if (!int.TryParse(fields[0].Substring(0,8), out var synSetOffset))
            {
                _logger.LogError("Invalid synSetOffset: {Line}", line);
                return null;
            }
            var posByte = PartOfSpeechDef.CharToByte(fields[0].Substring(9, 1)[0]);
            if (posByte == 0x00)
            {
                _logger.LogError("Invalid partOfSpeech: {Line}", line);
                return null;
            }

            fields[1] = fields[1].Trim();
            var f1 = fields[1].Split(':');
            byte attribute, langIndex;
            // A field that splits on ':' into two parts names its own language code before the
            // colon; otherwise the whole field is the attribute and the header's language is used.
            // In the two-part form the code is added to the table before the attribute is checked,
            // so a rejected line can still add a language.
            if (f1.Length == 2)
            {
                langIndex = GetOrAddLangIndex(f1[0]);
                attribute = OmwItemAttribute.FromString(f1[1]);
                if (attribute == OmwItemAttribute.Invalid)
                {
                    _logger.LogError("Invalid itemAttribute: {Line}", line);
                    return null;
                }
            }
            else
            {
                attribute = OmwItemAttribute.FromString(fields[1]);
                if (attribute == OmwItemAttribute.Invalid)
                {
                    _logger.LogError("Invalid itemAttribute: {Line}", line);
                    return null;
                }
                langIndex = GetOrAddLangIndex(_header?.LangCode);
            }

            byte subId = 0;
            if (fields.Length > 3)
            {
                if (!byte.TryParse(fields[2], out subId))
                {
                    _logger.LogError("Invalid subId: {Line}", line);
                    return null;
                }
            }

            var content = fields[fields.Length-1].Trim();
            if (string.IsNullOrEmpty(content))
            {
                _logger.LogError("Empty content: {Line}", line);
                return null;
            }

            return new OmwTabItem
            {
                SynsetOffset = synSetOffset,
                PosByte = posByte, 
                LangIndex = langIndex,
                Attribute = attribute, 
                SubId = subId,
                Content = content
            };
        }
        
        /// <summary>
        /// Does a linear, case-sensitive search of the shared table, where a code's position is its
        /// language index. The table is capped at 255 codes so indexes 0 to 254 fit in a byte, and
        /// a null code is stored as an empty string.
        /// </summary>
        private byte GetOrAddLangIndex(string langCode)
        {
            var languageTable = HeaderBuilder.LanguageTable;
            var idx = languageTable.FindIndex(s => s == langCode);
            if (idx >= 0)
                return (byte)idx;
            if (languageTable.Count >= byte.MaxValue)
                throw new InvalidOperationException("Too many items in languageTable");
            languageTable.Add(langCode ?? string.Empty);
            idx = languageTable.Count - 1;
            return (byte)idx;
        }
    }

}
