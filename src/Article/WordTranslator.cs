/*
 * Translates words by sending them, comma-joined, as one query to an LLM and turning the reply
 * into MlWord entries. When the query options leave JSON schema enabled, the reply is taken as
 * JSON already. Otherwise each reply line is decoded as delimited columns (the word, then lemma,
 * pos and IPA when their flags allow, then one translation per target language) and rebuilt into
 * the same JSON wrapper. The column layout follows the flags in the query's API options, which are
 * cast to WordTranslatorLlmApiOptions, so any other options type makes the cast throw.
 */
#pragma warning disable SKEXP0030
using Microsoft.Extensions.Logging;
using System.Text.Json;
using IxvoNo.Internal;
using IxvoNo.Llm;

namespace IxvoNo.Article
{
    /// <summary>
    /// Service for translating words using LLM.
    /// </summary>
    public class WordTranslator : IWordTranslator
    {
        /// <summary>
        /// Tab is the default column separator in delimited replies.
        /// </summary>
        public const string Delimiter = "\t";

        // Fields:
        private readonly ILogger _logger;
        private readonly ILlmQuery _llmQuery;

        // Constructors:
        public WordTranslator(
            ILogger<WordTranslator> logger,
            ILlmQuery llmQuery)
        {
            _logger = logger;
            _llmQuery = llmQuery;
        }

        public string ComputeHash(string key)
        {
            return _llmQuery.ComputeHash(key);
        }

        public async Task<MlWord[]> TranslateAsync(IEnumerable<string> words, CancellationToken ct)
        {
            var result = await _llmQuery.QueryAsync(BuildQueryString(words), UpdateAction, ct);

            // Lines that cannot be decoded are dropped here; only decodable rows reach the result.
            var json = ConvertToJson(result, out _, Delimiter);

            return DeserializeJson(json);
        }
        public async Task<string> TranslateToJsonAsync(IEnumerable<string> words, bool formatOutput, CancellationToken ct)
        {
            var result = await _llmQuery.QueryAsync(BuildQueryString(words), UpdateAction, ct);

            var json = ConvertToJson(result, out _, Delimiter);

            return formatOutput ? json.Format(true) : json;
        }

        /// <summary>
        /// Splits only on '\n'; the decoder's Trim removes any trailing '\r'. Empty lines, such as
        /// one after a final newline, end up in invalidLines.
        /// </summary>
        public string ConvertToJson(string queryResult,out List<string> invalidLines, string delimiter = Delimiter)
        {
            invalidLines = new List<string>();
            var op = (WordTranslatorLlmApiOptions)_llmQuery.QueryOptions.ApiOptions;
            // With JSON schema on, the reply is returned unchanged and invalidLines stays empty.
            if (op.DisableJsonSchema == false)
            {
                return queryResult;
            }

            var lines = queryResult.Split('\n');

            var mlWords = new List<MlWord>();

            foreach (var line in lines)
            {
                var mlWord = DecodeDelimiterString(line, delimiter);
                if (mlWord == null)
                {
                    invalidLines.Add(line);
                    continue;
                }
                mlWords.Add(mlWord);
            }

            var wrapper = new MlWordWrapper
            {
                Words = mlWords.ToArray()
            };
            // Serialized with the web defaults that DeserializeJson also uses, so the wrapper
            // reads back the same way.
            return JsonSerializer.Serialize(wrapper, JsonSerializerOptions.Web);
        }

        /// <summary>
        /// Returns null for an empty line or for any line whose column count differs from the
        /// expected one. With lemma on, IPA and pos off and two target languages, the expected
        /// count is 1+1+0+0+2 = 4 and translations start at column 2.
        /// </summary>
        public MlWord? DecodeDelimiterString(string mwString, string delimiter = Delimiter)
        {
            if (string.IsNullOrEmpty(mwString))
            {
                return null;
            }

            var op = (WordTranslatorLlmApiOptions)_llmQuery.QueryOptions.ApiOptions;

            var columnCountNeedeed = 1                         // Word
                                     + (op.NoLemma ? 0 : 1)     // Lemma
                                     + (op.NoIpa ? 0 : 1)       // Ipa
                                     + (op.NoPos ? 0 : 1)       // Pos
                                     + op.TargetLangs.Length;   // Translations

            // Each column is trimmed, so spaces around the delimiter don't matter.
            var wordsInMw = mwString
                .Trim()
                .Split(delimiter)
                .Select(x => x.Trim())
                .ToList();

            if (wordsInMw.Count != columnCountNeedeed)
            {
                return null;
            }

            // indices of wordsInWm
            var translationBeginIndex = 1 + (op.NoLemma ? 0 : 1) + (op.NoIpa ? 0 : 1) + (op.NoPos ? 0 : 1);
            var translationEndIndexExlusive = columnCountNeedeed;

            // assign
            var translations = new List<LangText>();
            for (int i = translationBeginIndex; i < translationEndIndexExlusive; ++i)
            {
                // Translations pair with TargetLangs by position.
                translations.Add(new LangText(
                    text: wordsInMw[i],
                    lang: op.TargetLangs[i - translationBeginIndex]));
            }

            // The optional columns come in the order lemma, pos, ipa; each one left out shifts
            // the next ones down.
            var column = 1;
            return new MlWord()
            {
                Word = wordsInMw[0].Trim(),
                Lemma = op.NoLemma ? null : wordsInMw[column++],
                Pos = op.NoPos ? null : wordsInMw[column++],
                Ipa = op.NoIpa ? null : wordsInMw[column++],
                Translations = translations
            };

        }

        /// <summary>
        /// An empty string gives null, and any exception while parsing is logged and also gives
        /// null.
        /// </summary>
        public MlWord[]? DeserializeJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            try
            {
                var wrapper = JsonSerializer.Deserialize<MlWordWrapper>(json, JsonSerializerOptions.Web);
                return wrapper.Words;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in DeserializeJson");
            }

            return null;
        }

        /// <summary>
        /// Handed to the query in both TranslateAsync and TranslateToJsonAsync.
        /// </summary>
        public Action<string>? UpdateAction { get; set; }

        private static string BuildQueryString(IEnumerable<string> words)
        {
            // Words are joined with commas, and a null sequence gives an empty query string.
            return string.Join(',', words ?? Array.Empty<string>());
        }
}
}
