/*
 * Turns a list of sentences into a numbered prompt for a chat model, then maps the model's
 * numbered JSON reply back to those sentences. BuildPrompt gives the sentences keys "1", "2", … in
 * list order and returns a number-to-sentence dictionary. The caller must keep that dictionary,
 * because MapResponse and MapSinglePair both need it later. MapResponse handles a whole parsed
 * reply, while MapSinglePair handles one key at a time as streamed pairs arrive.
 */
using System.Text.Json;

namespace IxvoNo.Translation;

/// <summary>
/// Unified numbered-sentence translation protocol.
/// </summary>
public static class NumberedProtocol
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    // ── Prompt building ──

    public sealed record PromptResult(
        string SystemPrompt,
        string UserPrompt,
        string SentenceJson,
        Dictionary<string, SentenceInfo> NumberToSentence);

    /// <summary>
    /// Builds a system + user prompt pair from a list of sentences.
    /// System message: role + output format.
    /// User message: language pair + instructions + the sentence JSON ({number: text}).
    /// </summary>
    public static PromptResult BuildPrompt(
        IReadOnlyList<SentenceInfo> sentences,
        string sourceLang,
        string targetLang)
    {
        var numberToSentence = new Dictionary<string, SentenceInfo>(sentences.Count);
        var jsonEntries = new Dictionary<string, string>(sentences.Count);

        for (var i = 0; i < sentences.Count; i++)
        {
            // Keys are 1-based decimal strings, so three sentences serialize as
            // {"1":…,"2":…,"3":…}. The reply must use these same strings as its keys.
            var number = (i + 1).ToString();
            numberToSentence[number] = sentences[i];
            jsonEntries[number] = sentences[i].Text;
        }

        var sentenceJson = JsonSerializer.Serialize(jsonEntries, JsonOptions);

        var sourceDisplay = GetLanguageDisplayName(sourceLang);
        var targetDisplay = GetLanguageDisplayName(targetLang);

        var systemPrompt = $"""
            You are a professional translator. Return valid JSON only.
            """;

        // An unrecognized language code appears verbatim in the prompt, because the display-name
        // lookup falls back to the code itself.
        var userPrompt = $"""
            Translate these {sourceDisplay} sentences to {targetDisplay}.
            Return JSON: key = sentence number, value = translation.
            Translate in order. Do not skip any sentence. Do not return original text in values.
            Keep translations natural and concise.

            {sentenceJson}
            """;

        return new PromptResult(systemPrompt, userPrompt, sentenceJson, numberToSentence);
    }

    // ── Response mapping ──

    public sealed record MappedResponse(
        Dictionary<string, string> Translated,
        List<SentenceInfo> Missing);

    /// <summary>
    /// Maps the raw AI JSON response back to sentence entities using original text as key.
    /// Missing items are explicitly tracked for retry.
    /// </summary>
    public static MappedResponse MapResponse(
        Dictionary<string, string> aiResponse,
        Dictionary<string, SentenceInfo> numberToSentence)
    {
        // Results are keyed by source text, so two sentences with identical text share one entry,
        // and whichever is written last wins.
        var translated = new Dictionary<string, string>(StringComparer.Ordinal);
        var missing = new List<SentenceInfo>();

        foreach (var (number, sentence) in numberToSentence)
        {
            // A number that is absent from the reply, or whose value is null or empty, counts as
            // missing. Reply keys that BuildPrompt never assigned are ignored.
            if (aiResponse.TryGetValue(number, out var translation) && !string.IsNullOrEmpty(translation))
                translated[sentence.Text] = translation;
            else
                missing.Add(sentence);
        }

        return new MappedResponse(translated, missing);
    }

    // ── Single-pair mapping (preview streaming) ──

    public sealed record SinglePairResult(
        SentenceInfo Sentence,
        string OriginalText,
        string Translation);

    /// <summary>
    /// Maps a single numbered key + translation back to a SentenceInfo entity.
    /// </summary>
    public static SinglePairResult? MapSinglePair(
        string numberKey,
        string translation,
        Dictionary<string, SentenceInfo> numberToSentence)
    {
        // Returns null for a key that BuildPrompt did not produce. The translation is passed
        // through unchanged, even when it is empty.
        if (!numberToSentence.TryGetValue(numberKey, out var sentence)) return null;
        return new SinglePairResult(sentence, sentence.Text, translation);
    }

    // ── Helpers ──

    private static string GetLanguageDisplayName(string langCode) => langCode switch
    {
        "en" => "English",
        "zh" or "zh-CN" => "Simplified Chinese",
        "zh-TW" or "zh-HK" => "Traditional Chinese",
        "ja" => "Japanese",
        "ko" => "Korean",
        "fr" => "French",
        "de" => "German",
        "es" => "Spanish",
        "it" => "Italian",
        "pt" => "Portuguese",
        "ru" => "Russian",
        "ar" => "Arabic",
        "nl" => "Dutch",
        "sv" => "Swedish",
        "pl" => "Polish",
        "tr" => "Turkish",
        "vi" => "Vietnamese",
        "th" => "Thai",
        "hi" => "Hindi",
        _ => langCode,
    };
}
