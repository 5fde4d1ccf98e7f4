/*
 * Translates plain text into a multilingual article through an LLM, either as one JSON reply or by
 * streaming "lang: text" lines into an article that may already hold earlier results. Before
 * streaming, it finds the text that follows the last translated sentence, by exact match or else
 * by fuzzy match, and sends only that remainder along with the title. The streaming loop groups
 * lines into sentences, stores them under the article's lock, queues the caller's callback and
 * updates progress. At the end of the stream it measures what is still untranslated to set the
 * final rate.
 */
using System.Text.Json;
using FuzzySharp;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.Locale;
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class MlTranslator : IMlTranslator
{
    /// <summary>
    /// Static, so every instance shares this lock around the fuzzy scoring calls, which run on
    /// thread-pool tasks.
    /// </summary>
    private static readonly Lock FuzzLock = new();
    private readonly ILogger _logger;
    private readonly ILlmQuery _llmQuery;

    public MlTranslator(ILogger<MlTranslator> logger, ILlmQuery llmQuery)
    {
        _logger = logger;
        _llmQuery = llmQuery;
    }

    public string ComputeHash(string key)
    {
        return _llmQuery.ComputeHash(key);
    }

    public async Task TranslateAsync(string plainText, string title, MlArticle? article, Action<MlArticle> updateAction, CancellationToken ct)
    {
        var batchText = string.Empty;
        var opts = ((MlTranslatorLlmApiOptions)_llmQuery.QueryOptions.ApiOptions);
        var sourceLang = opts.SourceLang;
        var targetLangs = opts.TargetLangs;
        // A passed-in article is continued: its title is kept if set, and new sentences are
        // appended to Paragraphs[0], which must exist.
        article ??= new MlArticle()
        {
            SourceLang = sourceLang, TargetLangs = targetLangs, Paragraphs = [new()]
        };

        var sentence = new MlText() { SourceLang = sourceLang };
        var isEnd = false;
        // The exact search returns null when the last sentence is missing or appears more than
        // once; only then does the fuzzy search run. An empty article makes both return the whole
        // text.
        var restText = GetUnTranslatedText(plainText, article) ?? await FuzzyGetUnTranslatedTextAsync(plainText, article);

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
        await _llmQuery.QueryAsync(BuildQueryString(restText, title), s =>
        {
            if (s.Length == 0)
            {
                isEnd = true;
                s = "\n";
            }

            batchText += s;
            
            var line = ReadLines(batchText, out batchText);
            foreach (var text in ParseLines(line))
            {
                if (!text.IsEmpty)
                {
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

                            // Counts all stored source characters against the whole input,
                            // including sentences from an earlier run. This rate is not capped, so
                            // it is assigned only while below 1.
                            var n = CalcFinishedRate(plainText, article);
                            if (n < 1)
                            {
                                article.FinishedRate = n;
                            }
                        }

                        updateArticleTaskSequence.Add(article, false);
                        sentence = new MlText() { SourceLang = sourceLang };
                    }

                    sentence.LangTexts.Add(text);
                }
            }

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

                    // Final progress is measured from the text left after the last translated
                    // sentence, found by fuzzy match when it is missing or repeated. Fewer than 10
                    // characters left counts as complete.
                    int unTranslatedCount = (GetUnTranslatedText(plainText, article) ?? FuzzyGetUnTranslatedTextAsync(plainText, article).GetAwaiter().GetResult()).Length;
                    int totalCount = plainText.Length;
                    // Example: with 500 input characters and 100 left, the rate is 1 − 0.2 = 0.8;
                    // with 8 left, it is set to 1.
                    double rate = totalCount == 0 ? 0 : (double)unTranslatedCount / totalCount;
                    article.FinishedRate = unTranslatedCount < 10 ? 1 : Math.Max(0, 1 - rate);
                }
                updateArticleTaskSequence.Add(article, false);
            }
        }, ct);
        await updateArticleTaskSequence.WaitAllTasksCompletedAsync();
    }

    public async Task<MlArticle?> TranslateAsync(string plainText, string title)
    {
        var json = await _llmQuery.QueryAsync(BuildQueryString(plainText, title));
        return DeserializeJson(json);
    }
    
    public async Task<string> TranslateToJsonAsync(string plainText, string title, bool formatOutput)
    {
        var json = await _llmQuery.QueryAsync(BuildQueryString(plainText, title));
        return formatOutput ? JsonUtils.Format(json) : json;
    }

    public MlArticle? DeserializeJson(string json)
    {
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

    /// <summary>
    /// Slides a window the length of the joined recent source sentences (up to five per paragraph)
    /// over the reversed input, and scores each offset with FuzzySharp's Ratio. Only a strictly
    /// higher score replaces the best, so on ties the earliest reversed offset wins, which is the
    /// match nearest the end of the original text.
    /// </summary>
    private static async Task<string> FuzzyGetUnTranslatedTextAsync(string text, MlArticle article)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        
        if (article.IsEmpty)
        {
            return text;
        }

        var sents = article.GetLastSentences(5).Select(x => x.Source?.Text ?? string.Empty).ToList();
        if (sents.Count == 0)
        {
            return text;
        }

        var index = -1;
        var target = new string(string.Join(' ', sents).Reverse().ToArray());
        var windowSize = target.Length;
        var bestScore = -1;
        var reversedText = new string(text.Reverse().ToArray());
        // If the text is shorter than the joined sentences, the loop never runs; index stays -1
        // and the whole text is returned.
        for (var i = 0; i <= reversedText.Length - windowSize; i++)
        {
            var window = reversedText.Substring(i, Math.Min(windowSize, text.Length - i));
            var score = await Task.Run(() =>
            {
                using var _ = FuzzLock.EnterScope();
                return Fuzz.Ratio(window, target);
            });
            if (score > bestScore)
            {
                bestScore = score;
                index = i;
            }
        }
        
        if (index != -1)
        {
            // Maps the window start in the reversed text back to the end of the matched part in
            // the original. A match at reversed offset 0 maps to the end of the text.
            index =  text.Length - index;
        }
        
        // Example: in a 100-character text, a best window at reversed offset 30 gives index 70, so
        // the trimmed text from position 70 on is returned.
        if (index >= 0 && index < text.Length)
        {
            return text.Substring(index).Trim();   
        }
        else
        {
            return index == text.Length ? string.Empty : text;
        }
    }
    
    /// <summary>
    /// Searches for the last stored sentence's source text, ignoring case. The text after it counts
    /// as untranslated only when that sentence occurs exactly once. Example: for "A. B. C." with
    /// last sentence "B.", it returns "C.". Null tells the caller to fall back to the fuzzy search.
    /// </summary>
    private static string? GetUnTranslatedText(string text, MlArticle article)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        
        if (article.IsEmpty)
        {
            return text;
        }

        var sents = article.GetLastSentences(5).Select(x => x.Source?.Text ?? string.Empty).ToList();
        if (sents.Count == 0)
        {
            return text;
        }

        var index = -1;
        var last = sents.LastOrDefault();
        if (!string.IsNullOrEmpty(last))
        {
            var t = text.IndexOf(last, StringComparison.InvariantCultureIgnoreCase);
            if (t >= 0 && t == text.LastIndexOf(last, StringComparison.InvariantCultureIgnoreCase))
            {
                index = t + last.Length;
            }
        }

        if (index >= 0 && index < text.Length)
        {
            return text.Substring(index).Trim();   
        }
        else if (index == text.Length)
        {
            return string.Empty;
        }

        return null;
    }
    
    /// <summary>
    /// Example: with 200 input characters and 50 stored source characters, progress is 0.25. Only
    /// paragraph sentences are summed, so the title is not counted.
    /// </summary>
    private static double CalcFinishedRate(string plainText, MlArticle article)
    {
        int total = plainText.Length;
        int currLength = 0;
        foreach (var p in article.Paragraphs)
        {
            foreach (var s in p.Sentences)
            {
                currLength += s.Source?.Text.Length ?? 0;
            }
        }

        return total == 0 ? 0.0 : (double) currLength / total;
    }

    public async Task<WordArticleWrap?> TranslateToArticleWrapAsync(string plainText, string title)
    {
        return await TranslateToWrapAsync(plainText, title);
    }
    
    /// <summary>
    /// Returns all complete lines up to the last newline and keeps the trailing partial line in
    /// leftover. Without a newline it returns an empty string.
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
    /// A recognised language tag before the first colon yields that language's trimmed text.
    /// Otherwise the whole line is kept without a language.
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
    /// The title comes first, then a blank line, then the text.
    /// </summary>
    private static string BuildQueryString(string plainText, string title)
    {
        return title + "\n\n" + plainText;
    }
    
    /// <summary>
    /// Any exception is logged and gives null. JSON errors are handled inside the parser, which
    /// leaves WordArticle null.
    /// </summary>
    private async Task<WordArticleWrap?> TranslateToWrapAsync(string plainText, string title)
    {
        try
        {
            var json= await TranslateToJsonAsync(plainText, title, false);

            var parser = new MlArticleJsonParser(_logger);
            var article = parser.ParseJson(json);
            return new WordArticleWrap(){WordArticle = article, SourceWords = Array.Empty<string>()};
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error in TranslateToWrapAsync");
        }

        return null;
    }
}
