/*
 * Asks an LLM to write a bilingual article from a word list, either as one JSON reply or as a
 * stream of "lang: text" lines. In the streaming path, chunks are buffered until a newline, and
 * each complete line is parsed into a language-tagged text. A source-language line closes the
 * sentence collected so far: the first sentence becomes the title and the rest go into the single
 * paragraph. Each stored sentence updates the shared article under its lock and queues the
 * caller's callback, and the method returns only after the queued callbacks finish.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class MlArticleGenerator : IMlArticleGenerator
{
    private readonly ILogger _logger;
    private readonly ILlmQuery _llmQuery;

    public MlArticleGenerator(ILogger<MlArticleGenerator> logger, ILlmQuery llmQuery)
    {
        _logger = logger;
        _llmQuery = llmQuery;
    }

    public string ComputeHash(string key)
    {
        return _llmQuery.ComputeHash(key);
    }

    public async Task GenerateAsync(IEnumerable<string> words, Action<MlArticle> updateAction, CancellationToken ct)
    {
        var batchText = string.Empty;
        // The query's API options must be MlTranslatorLlmApiOptions; any other type makes this
        // cast throw InvalidCastException.
        var opts = ((MlTranslatorLlmApiOptions)_llmQuery.QueryOptions.ApiOptions);
        var sourceLang = opts.SourceLang;
        var targetLangs = opts.TargetLangs;
        var article = new MlArticle()
        {
            SourceLang = sourceLang, TargetLangs = targetLangs, Paragraphs = [new()]
        };

        var sentence = new MlText() { SourceLang = sourceLang };
        var isEnd = false;
        // Update callbacks run queued on the thread pool. The same article instance is passed
        // every time, and the callback holds the article's lock while it runs.
        var updateArticleTaskSequence = new QueueTaskSequence<MlArticle>((a, ct1) =>
        {
            return Task.Run(() =>
            {
                lock (a)
                {
                    updateAction.Invoke(a);
                }
            }, ct1);
        });
        var wordList = words.ToList();
        await _llmQuery.QueryAsync(BuildQueryString(wordList), s =>
        {
            // An empty chunk marks the end of the stream. It is turned into a newline so the last
            // buffered line goes through the same parsing path.
            if (s.Length == 0)
            {
                isEnd = true;
                s = "\n";
            }

            batchText += s;

            // Only text up to the last newline is parsed. The partial line stays in batchText
            // until the next chunk completes it.
            var line = ReadLines(batchText, out batchText);
            foreach (var text in ParseLines(line))
            {
                if (!text.IsEmpty)
                {
                    // Example: for lines "en: A", "zh: B", "en: C", the arrival of "en: C" stores
                    // the sentence [en A, zh B], as the title if none exists yet. "en: C" then
                    // starts the next sentence.
                    if (text.Lang == sourceLang && sentence.LangTexts.Count > 0)
                    {
                        lock (article)
                        {
                            if (article.Title.LangTexts.Count == 0)
                            {
                                article.Title = sentence;
                            }
                            else
                            {
                                article.Paragraphs[0].Sentences.Add(sentence);
                            }

                            // While streaming, progress is capped at 0.98 by CalcFinishedRate;
                            // only the end of the stream sets it to 1.
                            double n = CalcFinishedRate(wordList, article);
                            if (n < 1)
                            {
                                article.FinishedRate = n;
                            }
                        }

                        // Queued after the lock is released; the callback task takes the same lock
                        // before it calls updateAction.
                        updateArticleTaskSequence.Add(article, false);
                        sentence = new MlText() { SourceLang = sourceLang };
                    }

                    sentence.LangTexts.Add(text);
                }
            }

            // Stores the last sentence, which no later source line closed, and marks the article
            // complete.
            if (isEnd && sentence.LangTexts.Count > 0)
            {
                lock (article)
                {
                    if (article.Title.LangTexts.Count == 0)
                    {
                        article.Title = sentence;
                    }
                    else
                    {
                        article.Paragraphs[0].Sentences.Add(sentence);
                    }

                    article.FinishedRate = 1;
                }
                updateArticleTaskSequence.Add(article, false);
            }
        }, ct);
        await updateArticleTaskSequence.WaitAllTasksCompletedAsync();
    }
    
    public async Task<MlArticle?> GenerateAsync(IEnumerable<string> words)
    {
        var json = await _llmQuery.QueryAsync(BuildQueryString(words));
        return DeserializeJson(json);
    }
    
    public async Task<string> GenerateToJsonAsync(IEnumerable<string> words, bool formatOutput)
    {
        var json = await _llmQuery.QueryAsync(BuildQueryString(words));
        return formatOutput ? JsonUtils.Format(json) : json;
    }

    public MlArticle? DeserializeJson(string json)
    {
        // Null or empty JSON gives null without trying to deserialize. A parse error is logged and
        // also gives null.
        if (!string.IsNullOrEmpty(json))
        {
            try
            {
                return JsonSerializer.Deserialize<MlArticle>(json, JsonSerializerOptions.Web);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error in DeserializeJson");
            }
        }

        return null;
    }

    public async Task<WordArticleWrap?> TranslateToArticleWrapAsync(IEnumerable<string> words)
    {
        return await TranslateToWrapAsync(words);
    }

    /// <summary>
    /// Estimates progress as the source characters written so far divided by three times the total
    /// length of the input words, capped at 0.98. The title is not counted. Example: words "cat"
    /// and "dog" give a total of 18, so a stored sentence of 9 source characters gives 0.5.
    /// </summary>
    private static double CalcFinishedRate(IEnumerable<string> words, MlArticle article)
    {
        var total = words.Sum(x => x.Length) * 3;
        int currLength = 0;
        foreach (var p in article.Paragraphs)
        {
            foreach (var s in p.Sentences)
            {
                currLength += s.Source?.Text.Length ?? 0;
            }
        }

        var rate = total == 0 ? 0.0 : (double)currLength / total;
        return Math.Min(0.98, rate);
    }
    
    /// <summary>
    /// Splits at the last newline. It returns everything before it, which may be several lines, and
    /// puts the rest in leftover. For "en: A\nzh: B\nen" it returns "en: A\nzh: B" and leaves "en".
    /// With no newline it returns an empty string.
    /// </summary>
    private string ReadLines(string s, out string leftover)
    {
        var index = s.LastIndexOf('\n');
        if (index < 0)
        {
            leftover = s;
            return string.Empty;
        }

        leftover = index == s.Length- 1 ? string.Empty : s.Substring(index + 1, s.Length - index - 1);
        return s.Substring(0, index);
    }
    
    private List<LangText> ParseLines(string s)
    {
        var ls = new List<LangText>();
        var lines = s.Split('\n');
        foreach (var o in lines)
        {
            var text = ParseLine(o);
            ls.Add(text);
        }

        return ls;
    }
    
    /// <summary>
    /// A line whose text before the first colon is a recognised language tag becomes that
    /// language's trimmed text. Any other line, including one without a colon, is kept whole with
    /// no language.
    /// </summary>
    private LangText ParseLine(string line)
    {
        var index = line.IndexOf(':');
        if (index < 0)
        {
            return new LangText(line, null);
        }

        var key = line.Substring(0, index).Trim();
        if (LangTag.TryGetLang(key, out var lang))
        {
            return new LangText(line.Substring(index + 1).Trim(), lang);
        }

        return new LangText(line, null);
    }
    
    /// <summary>
    /// Words are joined with commas and no spaces.
    /// </summary>
    private static string BuildQueryString(IEnumerable<string> words)
    {
        return string.Join(',', words);
    }

    /// <summary>
    /// Query errors are logged and give null. JSON errors are handled inside the parser, so the
    /// returned wrap can hold a null WordArticle.
    /// </summary>
    private async Task<WordArticleWrap?> TranslateToWrapAsync(IEnumerable<string> words)
    {
        try
        {
            var json = await GenerateToJsonAsync(words, false);
            var parser = new MlArticleJsonParser(_logger);
            var article = parser.ParseJson(json);
            return new WordArticleWrap() { WordArticle = article, SourceWords = Array.Empty<string>() };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error in TranslateToWrapAsync");
        }

        return null;
    }
}
