// Stands in for an OpenAI-compatible chat-completions service (POST /v1/chat/completions, streamed
// as server-sent events). No model runs here: each answer is computed
// from the request, in the form the IxvoNo caller parses, with each translation shown as
// "[lang] source text".
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace IxvoNo.StandIn;

public static class ChatCompletions
{
    private static readonly JsonSerializerOptions JsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Map(StandInServer server)
    {
        server.Map("/v1/chat/completions", (context, _) => HandleAsync(context));
    }

    private static async Task HandleAsync(HttpListenerContext context)
    {
        var request = JsonNode.Parse(context.Request.InputStream)!;
        var messages = request["messages"]!.AsArray();
        string Content(string role) => messages.LastOrDefault(m => (string)m!["role"] == role)?["content"]?.GetValue<string>() ?? "";
        var answer = Answer(Content("system"), Content("user"), request["response_format"]);

        context.Response.ContentType = "text/event-stream";
        context.Response.SendChunked = true;
        var id = "chatcmpl-" + Guid.NewGuid().ToString("N");
        var created = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var model = (string)request["model"] ?? "";
        async Task SendAsync(object delta, string finishReason)
        {
            var chunk = new { id, @object = "chat.completion.chunk", created, model, choices = new[] { new { index = 0, delta, finish_reason = finishReason } } };
            var bytes = Encoding.UTF8.GetBytes($"data: {JsonSerializer.Serialize(chunk, JsonOptions)}\n\n");
            await context.Response.OutputStream.WriteAsync(bytes);
            await context.Response.OutputStream.FlushAsync();
        }

        await SendAsync(new { role = "assistant", content = "" }, null);
        // A piece ends after each blank or comma, so JSON values and lines arrive split up.
        foreach (var piece in Regex.Split(answer, @"(?<=[\s,])").Where(p => p.Length > 0))
            await SendAsync(new { content = piece }, null);
        await SendAsync(new { }, "stop");
        await context.Response.OutputStream.WriteAsync("data: [DONE]\n\n"u8.ToArray());
    }

    /// <summary>
    /// Picks the job from the response format (schema name, JSON object) or, for free text, from
    /// the format the system prompt asks for.
    /// </summary>
    private static string Answer(string system, string user, JsonNode responseFormat)
    {
        var format = (string)responseFormat?["type"];
        var schema = responseFormat?["json_schema"];
        var targets = TargetTags(system);
        if (format == "json_object")
            return Numbered(user);
        if (format == "json_schema" && (string)schema!["name"] == "multilingual_translation")
            return ArticleJson(system, user, targets);
        if (format == "json_schema" && (string)schema!["name"] == "multilingual_essay")
            return EssayJson(system, Words(user), targets);
        if (format == "json_schema" && schema!["schema"]?["properties"]?["words"] != null)
            return WordsJson(schema["schema"]["properties"]["words"]["items"]["properties"].AsObject(), Words(user), targets);
        if (system.Contains("jsonl"))
            return WordMem(system, user.Trim());
        var tabColumns = Regex.Match(system, @"separated by a tab: ([^\n]*)");
        if (tabColumns.Success)
            return string.Concat(Words(user).Select(w => string.Join('\t', tabColumns.Groups[1].Value.Split(", ").Select(c => Column(c, w))) + "\n"));
        if (system.Contains("The output format is"))
            return system.Contains("provided words") ? EssayLines(system, Words(user), targets) : ArticleLines(system, user, targets);
        return $"[{Regex.Match(system, @"into [^(\n]*\(([^)]+)\)").Groups[1].Value}] {user}";
    }

    private static string SourceTag(string system) => Regex.Match(system, @"source language: [^(\n]*\(([^)]+)\)").Groups[1].Value;

    private static List<string> TargetTags(string system) =>
        Regex.Matches(Regex.Match(system, @"target languages: ([^\n]*)").Groups[1].Value, @"\(([^)]+)\)").Select(m => m.Groups[1].Value).ToList();

    private static List<string> Words(string user) => user.Split(',').Select(w => w.Trim()).Where(w => w.Length > 0).ToList();

    private static IEnumerable<string> Sentences(string paragraph) => Regex.Split(paragraph.Trim(), @"(?<=[.!?])\s+").Where(s => s.Length > 0);

    /// <summary>
    /// The user text: the first line the title, the other non-blank lines the paragraphs.
    /// </summary>
    private static (string Title, List<string> Paragraphs) SplitArticle(string user)
    {
        var lines = user.Split('\n');
        return (lines[0].Trim(), lines.Skip(1).Where(l => !string.IsNullOrWhiteSpace(l)).ToList());
    }

    private static object MlText(string text, List<string> targets, Func<string, string> translate = null) => new
    {
        txt = text,
        txts = targets.Select(t => new { lang = t, txt = $"[{t}] {(translate ?? (s => s))(text)}" })
    };

    private static string ArticleJson(string system, string user, List<string> targets)
    {
        var (title, paragraphs) = SplitArticle(user);
        // The prompt asks for a title from the content when none is given.
        title = title.Length > 0 ? title : paragraphs.SelectMany(Sentences).FirstOrDefault() ?? "";
        return JsonSerializer.Serialize(new
        {
            sourceLangTag = SourceTag(system),
            targetLangTags = targets,
            title = MlText(title, targets),
            paras = paragraphs.Select(p => new { ss = Sentences(p).Select(s => MlText(s, targets)) }),
            words = Array.Empty<object>()
        }, JsonOptions);
    }

    /// <summary>
    /// The words as title, then one sentence a word, highlighted when the prompt asks for it.
    /// </summary>
    private static string EssayJson(string system, List<string> words, List<string> targets)
    {
        var bold = system.Contains("<b>");
        return JsonSerializer.Serialize(new
        {
            sourceLangTag = SourceTag(system),
            targetLangTags = targets,
            title = MlText(string.Join(", ", words), targets),
            paras = new[] { new { ss = words.Select(w => MlText(bold ? $"<b>{w}</b>." : $"{w}.", targets, _ => bold ? $"<b w=\"{w}\">{w}</b>." : $"{w}.")) } },
            words = words.Select(w => MlText(w, targets))
        }, JsonOptions);
    }

    /// <summary>
    /// A group of lines a sentence ("en: text", then "zh: [zh] text"); the title first when given.
    /// </summary>
    private static string ArticleLines(string system, string user, List<string> targets)
    {
        var (title, paragraphs) = SplitArticle(user);
        var sentences = paragraphs.SelectMany(Sentences).Prepend(title).Where(s => s.Length > 0);
        return string.Concat(sentences.Select(s => Group(SourceTag(system), s, targets)));
    }

    private static string EssayLines(string system, List<string> words, List<string> targets) =>
        string.Concat(words.Select(w => $"{w}.").Prepend(string.Join(", ", words)).Select(s => Group(SourceTag(system), s, targets)));

    private static string Group(string source, string text, List<string> targets) =>
        $"{source}: {text}\n" + string.Concat(targets.Select(t => $"{t}: [{t}] {text}\n"));

    private static string WordsJson(JsonObject fields, List<string> words, List<string> targets) =>
        JsonSerializer.Serialize(new
        {
            words = words.Select(w => fields.ToDictionary(f => f.Key, f => f.Key == "txts"
                ? (object)targets.Select(t => new { lang = t, txt = $"[{t}] {w}" })
                : Column(f.Key, w)))
        }, JsonOptions);

    /// <summary>
    /// A word column: the word, its lemma (lower case), a part of speech from its ending, its IPA
    /// ("/word/"), or a translation into "Name(tag)".
    /// </summary>
    private static string Column(string column, string word) => column switch
    {
        "word" => word,
        "lemma" => word.ToLowerInvariant(),
        "pos" => word.EndsWith("ly") ? "ADV" : word.EndsWith("ing") || word.EndsWith("ed") ? "VERB" : "NOUN",
        "ipa" => $"/{word.ToLowerInvariant()}/",
        _ => $"[{Regex.Match(column, @"\(([^)]+)\)").Groups[1].Value}] {word}"
    };

    /// <summary>
    /// One JSON line for each {"key": "description"} line of the prompt's format, every value a
    /// string; a Bilingual one is the text, a newline and its translation.
    /// </summary>
    private static string WordMem(string system, string word)
    {
        var target = Regex.Match(system, @"Translation of the text in ([^\n]*)").Groups[1].Value.Trim();
        var lines = Regex.Matches(system, @"^\{""(\w+)"": ""(.*)""\}$", RegexOptions.Multiline).Select(m =>
        {
            var (key, description) = (m.Groups[1].Value, m.Groups[2].Value);
            var value = key switch
            {
                "word" or "lemma" or "pos" or "ipa" => Column(key, word),
                "similar" => $"{word}s, {word}ed",
                _ when description.Contains("Bilingual") => $"{word}\n[{target}] {word}",
                _ => $"[{target}] {word}"
            };
            return JsonSerializer.Serialize(new Dictionary<string, string> { [key] = value }, JsonOptions) + "\n";
        });
        return string.Concat(lines);
    }

    /// <summary>
    /// The numbered sentences are the JSON object on the prompt's last line; the target language
    /// is named in "to {language}.".
    /// </summary>
    private static string Numbered(string user)
    {
        var target = Regex.Match(user, @" to ([^.\n]+)\.").Groups[1].Value;
        var sentences = JsonSerializer.Deserialize<Dictionary<string, string>>(user.Trim().Split('\n')[^1]);
        return JsonSerializer.Serialize(sentences.ToDictionary(p => p.Key, p => $"[{target}] {p.Value}"), JsonOptions);
    }
}
