/*
 * Runs the LLM-based translators, article generator, word lookups and translation coordinator
 * against a chat server started in-process on a loopback port. As the assertions show, the server
 * answers by prefixing the user text with the target language in brackets, as in '[de] Good
 * morning, dear friend.', and it streams each answer in several pieces. One ChatStandIn serves
 * every test in LlmTranslationTests through the class fixture, and Options points each client at
 * it. Setting lineMode turns off the JSON schema, so the code under test reads line-based answers
 * instead. Storage comes from a temp folder or an in-memory cache made inside the test.
 */
using IxvoNo.Article;
using IxvoNo.Common;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.Llm;
using IxvoNo.Mnemonics;
using IxvoNo.StandIn;
using IxvoNo.Translation;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

/// <summary>
/// The stand-in server's chat completions, started in-process on a free loopback port.
/// </summary>
public sealed class ChatStandIn : IDisposable
{
    private readonly StandInServer _server = new();

    public ChatStandIn()
    {
        // Routes are mapped before Start, so the server can answer from the first request.
        ChatCompletions.Map(_server);
        _server.Start();
    }

    public string BaseUrl => _server.BaseUrl;

    /// <summary>
    /// The OpenAI package posts to {Endpoint}/chat/completions.
    /// </summary>
    public string V1 => BaseUrl + "/v1";

    public void Dispose() => _server.Dispose();
}

/// <summary>
/// xUnit passes the shared fixture to the primary constructor, so every test reaches the same
/// server through chat.
/// </summary>
public class LlmTranslationTests(ChatStandIn chat) : IClassFixture<ChatStandIn>
{
    private static readonly ILoggerFactory Log = NullLoggerFactory.Instance;
    private const string Text = "One apple fell. Two birds sang. Three cats slept.";

    /// <summary>
    /// Every client gets the same API name, key and model, plus the server's /v1 endpoint; lineMode
    /// only sets DisableJsonSchema.
    /// </summary>
    private T Options<T>(bool lineMode = false) where T : LlmApiOptions, new()
        => new() { ApiName = "openai", ApiKey = "test-key", Model = "stand-in", Endpoint = chat.V1, DisableJsonSchema = lineMode };

    private MlTranslatorLlmApiOptions MlOptions(bool lineMode = false)
    {
        var options = Options<MlTranslatorLlmApiOptions>(lineMode);
        options.SourceLang = "en";
        options.TargetLangs = ["zh", "ja"];
        return options;
    }

    /// <summary>
    /// Builds a multilingual text holding a single English entry, the shape of a source sentence.
    /// </summary>
    private static MlText En(string s) => new() { LangTexts = { new LangText(s, "en") } };

    /// <summary>
    /// Flattens an article to its source sentences in order across paragraphs, giving null where a
    /// sentence has no source.
    /// </summary>
    private static IEnumerable<string> Sources(MlArticle a) => a.Paragraphs.SelectMany(p => p.Sentences).Select(s => s.Source?.Text);

    [Fact]
    public async Task LlmQuery_StreamsTheAnswerInPieces_AndAnEmptyPromptOnlyEnds()
    {
        var options = new LLmQueryOptions("q")
        {
            SystemPrompt = "Translate the provided text from English(en) into German(de).",
            ApiOptions = Options<LlmApiOptions>()
        };
        var query = new LlmQueryFactory(Log).Create("openai", "test-key", options);
        var pieces = new List<string>();

        // Every streamed piece goes to pieces. The pieces join to the returned text, and the last
        // one is an empty string that marks the end.
        var text = await query.QueryAsync("Good morning, dear friend.", pieces.Add);

        Assert.Equal("[de] Good morning, dear friend.", text);
        Assert.True(pieces.Count > 3);
        Assert.Equal("", pieces[^1]);
        Assert.Equal(text, string.Concat(pieces));
        pieces.Clear();
        // An empty prompt returns an empty answer and sends only the end marker.
        Assert.Equal("", await query.QueryAsync("", pieces.Add));
        Assert.Equal([""], pieces);
    }

    [Fact]
    public async Task MlTranslator_JsonMode_KeepsParagraphsAndTranslatesIntoEachTarget()
    {
        var translator = new MlTranslatorFactory(Log).Create(MlOptions());

        // The line break splits the text into two paragraphs, the first with two sentences and the
        // second with one. The title is translated into each target like a sentence.
        var article = await translator.TranslateAsync("One apple fell. Two birds sang.\nThree cats slept.", "Spring");

        Assert.Equal("Spring", article!.Title.SourceText);
        Assert.Equal("[ja] Spring", article.Title.GetLangText("ja")?.Text);
        Assert.Equal(["One apple fell.", "Two birds sang."], article.Paragraphs[0].Sentences.Select(s => s.SourceText));
        Assert.Equal("[zh] Three cats slept.", article.Paragraphs[1].Sentences[0].GetLangText("zh")?.Text);
        // With the third argument true, the JSON holds line breaks. Reading it back gives one
        // paragraph of three sentences, since Text has no line break.
        var json = await translator.TranslateToJsonAsync(Text, "Spring", true);
        Assert.Contains("\n", json);
        Assert.Equal(3, translator.DeserializeJson(json)!.Paragraphs[0].Sentences.Count);
        // With an empty title, the first sentence becomes the title.
        var wrap = await translator.TranslateToArticleWrapAsync(Text, "");
        Assert.Equal("One apple fell.", wrap!.WordArticle.Title.SourceText);
    }

    [Fact]
    public async Task MlTranslator_LineMode_StreamsGroups_AndResumesAfterTheTranslatedPart()
    {
        var translator = new MlTranslatorFactory(Log).Create(MlOptions(lineMode: true));
        MlArticle streamed = null;

        // In line mode the article is handed to the callback as groups arrive. After the last
        // group every sentence is translated and FinishedRate reaches 1.
        await translator.TranslateAsync(Text, "Spring", null, a => streamed = a, CancellationToken.None);

        Assert.Equal("Spring", streamed.Title.Source?.Text);
        Assert.Equal(["One apple fell.", "Two birds sang.", "Three cats slept."], Sources(streamed));
        Assert.Equal("[ja] Two birds sang.", streamed.Paragraphs[0].Sentences[1].GetLangText("ja")?.Text);
        Assert.Equal(1, streamed.FinishedRate);

        // The last translated sentence differs from the text, so the rest is found by fuzzy match.
        var article = new MlArticle
        {
            SourceLang = "en", TargetLangs = ["zh", "ja"], Title = En("Spring"),
            Paragraphs = [new MlParagraph { Sentences = [En("One apple fell."), En("Two birds sung.")] }]
        };
        // The existing sentences stay as given, 'sung' included, and only the third sentence of
        // Text is appended after them.
        await translator.TranslateAsync(Text, "", article, _ => { }, CancellationToken.None);
        Assert.Equal(["One apple fell.", "Two birds sung.", "Three cats slept."], Sources(article));

        // An answer cut short, its last sentence not word for word in the text, is not finished.
        var cutShort = new MlTranslator(NullLogger<MlTranslator>.Instance, new AnswerQuery(MlOptions(), "en: Spring\nzh: x\nen: One apple fell!\nzh: y\n"));
        await cutShort.TranslateAsync(Text, "Spring", null, a => streamed = a, CancellationToken.None);
        Assert.True(streamed.FinishedRate < 0.5);
    }

    /// <summary>
    /// A model that streams a fixed answer, then the end.
    /// </summary>
    private sealed class AnswerQuery(LlmApiOptions options, string answer) : ILlmQuery
    {
        public LLmQueryOptions QueryOptions { get; } = new("q") { ApiOptions = options };

        public string ComputeHash(string key) => key;

        /// <summary>
        /// Sends the whole answer in one piece, then the empty end marker that the streaming client
        /// also sends last, and returns the answer at once.
        /// </summary>
        public Task<string> QueryAsync(string userPrompt, Action<string>? updateAction = null, CancellationToken ct = default)
        {
            updateAction?.Invoke(answer);
            updateAction?.Invoke("");
            return Task.FromResult(answer);
        }
    }

    [Fact]
    public async Task MlArticleGenerator_WritesWithTheWords_AsJsonAndStreamed()
    {
        var factory = new MlArticleGeneratorFactory(Log);
        string[] words = ["apple", "river"];

        // Each word gets a sentence with the word in bold. The translation marks the word with a w
        // attribute naming the source word, and the words are kept on the article in order.
        var article = await factory.Create(MlOptions()).GenerateAsync(words);
        Assert.Equal(["<b>apple</b>.", "<b>river</b>."], Sources(article!));
        Assert.Equal("[zh] <b w=\"river\">river</b>.", article!.Paragraphs[0].Sentences[1].GetLangText("zh")?.Text);
        Assert.Equal(words, article.Words.Select(w => w.SourceText));
        // An article in the older layout moves into the current one on Normalize.
        var older = factory.Create(MlOptions()).DeserializeJson("""{"paragraphs":[[{"txts":[{"txt":"Hi.","lang":"en"}]}]]}""")!;
        // After Normalize, the paragraph read from the older array layout sits in a list that
        // takes new paragraphs.
        older.Normalize();
        older.Paragraphs.Add(new MlParagraph());
        Assert.Equal(2, older.Paragraphs.Count);

        MlArticle streamed = null;
        // In line mode the title joins the words with a comma and a space, and the streamed
        // sentences carry no bold tags.
        await factory.Create(MlOptions(lineMode: true)).GenerateAsync(words, a => streamed = a, CancellationToken.None);
        Assert.Equal("apple, river", streamed.Title.Source?.Text);
        Assert.Equal(["apple.", "river."], Sources(streamed));
        Assert.Equal(1, streamed.FinishedRate);
    }

    [Fact]
    public async Task PlainTextTranslator_TranslatesBetweenTheGivenLanguages()
    {
        var options = Options<PlainTextTranslatorLlmApiOptions>();
        options.SourceLang = "en";
        options.TargetLang = "fr";

        var text = await new PlainTextTranslatorFactory(Log).Create(options).TranslateAsync("See you soon.");

        Assert.Equal("[fr] See you soon.", text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task WordTranslator_ReadsJson_OrTabLinesWithALeftOutColumn(bool tabLines)
    {
        // The same call runs once against a JSON answer and once, in line mode, against
        // tab-separated lines.
        var options = Options<WordTranslatorLlmApiOptions>(tabLines);
        options.SourceLang = "en";
        options.TargetLangs = ["zh", "ja"];
        // In tab lines, the left-out lemma shifts the later columns.
        options.NoLemma = tabLines;

        // With NoLemma in tab mode the lemma column is absent, so Lemma stays null while part of
        // speech and IPA are still read from the right columns. Translations come back one per
        // target, in TargetLangs order.
        var words = await new WordTranslatorFactory(Log).Create(options).TranslateAsync(["Apple", "Quickly"], CancellationToken.None);

        Assert.Equal(["Apple", "Quickly"], words.Select(w => w.Word));
        Assert.Equal(tabLines ? null : "quickly", words[1].Lemma);
        Assert.Equal("ADV", words[1].Pos);
        Assert.Equal("/quickly/", words[1].Ipa);
        Assert.Equal([new LangText("[zh] Quickly", "zh"), new LangText("[ja] Quickly", "ja")], words[1].Translations);
    }

    [Fact]
    public async Task WordLookupService_AsksTheCacheThenTheLexiconThenTheAi_AndCachesWhatItFinds()
    {
        using var dir = new TempDir();
        var fileStore = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = dir.Path });
        // The lexicon factory gets the file store from a service provider built only for this
        // test.
        var lexicons = new LiteLemmaDsLexiconFactory(new ServiceCollection().AddSingleton<IFileStore>(fileStore).BuildServiceProvider(), new WordMorphFactory());
        // The editable lexicon is disposed before the read-only one opens the same file. Its
        // definition, 'v.' followed by a tab and a word, comes back as the word alone.
        using (var edit = lexicons.OpenEditableLexicon(dir.File("EnZh.db3"), "en", "zh"))
            edit.CreateOrUpdate(new LiteLemmaEntity.Builder { Key = "walk", Def = "v.\t走", Id = "w1" }.Build());
        using var lexicon = lexicons.OpenLexicon(dir.File("EnZh.db3"), "en", "zh");
        using var cache = new SqliteWordLookupCache(dir.File("cache/words.db3"));
        // The cached record's model differs from the request's only in case, and it still answers
        // for Apple.
        await cache.SaveAsync([new WordLookupCacheRecord
        {
            ProviderId = "openai", Model = "Stand-In", SourceLang = "en", TargetLang = "zh",
            Result = new WordLookupResult { WordKey = "apple", Headword = "apple", Definitions = ["苹果"] }
        }]);
        var service = new WordLookupService(new WordTranslatorFactory(Log), [lexicon], cache);
        // Keys are lower-cased and blanks dropped, so Zebra and zebra collapse into one lookup and
        // the five words give three results. apple comes from the cache, walked from the lexicon
        // through its lemma walk, and zebra from the AI, with no part of speech at the light
        // level.
        var request = new WordLookupRequest { Words = ["Apple", "walked", "Zebra", " ", "zebra"], ApiKey = "test-key", Endpoint = chat.V1, Model = "stand-in" };

        var found = (await service.LookupAsync(request)).Results;

        Assert.Equal((WordLookupSource.Cache, "苹果"), (found["apple"].Source, found["apple"].Definition));
        Assert.Equal((WordLookupSource.Lexicon, "walk", "走"), (found["walked"].Source, found["walked"].Lemma, found["walked"].Definition));
        Assert.Equal((WordLookupSource.Ai, "[zh] zebra", null), (found["zebra"].Source, found["zebra"].Definition, found["zebra"].Pos));
        // With the AI off, all three now come from the cache, so the lexicon and AI results were
        // saved there.
        var again = await service.LookupAsync(request with { EnableAi = false });
        Assert.Equal([WordLookupSource.Cache], again.Results.Values.Select(r => r.Source).Distinct());
        Assert.Equal(3, again.Results.Count);

        // Full detail: the light entries only stand in until the AI gives the full ones.
        var partial = await service.LookupAsync(request with { DetailLevel = WordLookupDetailLevel.Full, EnableAi = false });
        Assert.Equal(["apple", "walked", "zebra"], partial.UpgradeRequiredWords);
        // With the AI on, walked is answered again in full, with part of speech and phonetic, and
        // no word is left to upgrade.
        var full = await service.LookupAsync(request with { DetailLevel = WordLookupDetailLevel.Full });
        Assert.Equal((WordLookupSource.Ai, "VERB", "/walked/"), (full.Results["walked"].Source, full.Results["walked"].Pos, full.Results["walked"].Phonetic));
        Assert.Empty(full.UpgradeRequiredWords);
        // Pooled SQLite connections keep the database files open; clearing the pools lets the temp
        // folder be deleted.
        SqliteConnection.ClearAllPools();
    }

    [Fact]
    public async Task WordMemQuery_FillsTheCardFromJsonLinesAsTheyStream()
    {
        var options = Options<WordMemQueryOptions>();
        options.SourceLang = "en";
        options.TargetLang = "zh";
        var query = new WordMemQueryFactory(Log).Create(options);
        var updates = new List<WordMem>();

        // The answer is JSON lines, and each line fills more of the card. updates therefore holds
        // partial cards, and the last one carries the sample sentence.
        var raw = await query.QueryAsync("Running", updates.Add, CancellationToken.None);

        // Deserialize builds the card from the raw text returned, not from the updates.
        var card = query.Deserialize(raw)!;
        Assert.Equal(("Running", "running", "VERB", "/running/"), (card.Word, card.Lemma, card.PartOfSpeech, card.PhoneticIpa));
        Assert.Equal(("Running", "[Chinese] Running"), (card.Meaning.SourceText, card.Meaning.TargetText));
        Assert.Equal("[Chinese] Running", card.Mnemonics.MentalStory);
        Assert.Equal(["Runnings", "Runninged"], card.SimilarWords.Select(w => w.Word));
        Assert.True(updates.Count > 2);
        Assert.Equal("[Chinese] Running", updates[^1].Sample.TargetText);

        // The options' own replacements reach the prompt.
        options.AddReplacement("Chinese", "Japanese");
        Assert.Contains("[Japanese] Running", await new WordMemQueryFactory(Log).Create(options).QueryAsync("Running", _ => { }, CancellationToken.None));
    }

    /// <summary>
    /// A translation cache in memory, as a caller would hand one in.
    /// </summary>
    private sealed class MemoryCache : ITranslationCache
    {
        /// <summary>
        /// Keyed by sentence id only; the content id and languages are ignored, which is enough for
        /// one book and one language pair.
        /// </summary>
        public readonly Dictionary<string, string> Stored = new();

        /// <summary>
        /// Returns the stored entries whose ids were asked for.
        /// </summary>
        public Task<IReadOnlyDictionary<string, string>> LoadAsync(string contentId, IReadOnlyList<string> sentenceIds, string sourceLang, string targetLang, CancellationToken ct = default)
            => Task.FromResult<IReadOnlyDictionary<string, string>>(Stored.Where(p => sentenceIds.Contains(p.Key)).ToDictionary());

        public Task SaveAsync(string contentId, string sentenceId, string sourceLang, string targetLang, string translation, CancellationToken ct = default)
        {
            lock (Stored) Stored[sentenceId] = translation;
            return Task.CompletedTask;
        }

        public Task InvalidateAsync(string contentId, IReadOnlyList<string> sentenceIds, string sourceLang, string targetLang, CancellationToken ct = default)
        {
            foreach (var id in sentenceIds) Stored.Remove(id);
            return Task.CompletedTask;
        }

        public Task InvalidateAllAsync(string contentId, string sourceLang, string targetLang, CancellationToken ct = default)
        {
            Stored.Clear();
            return Task.CompletedTask;
        }
    }

    [Fact]
    public async Task TranslationCoordinator_DeliversCachedThenTranslatedSentencesWithPreviews()
    {
        // Sentence ids are built as p, the paragraph, then s, the sentence, so p0s0 is the first
        // sentence, which is already cached.
        var cache = new MemoryCache { Stored = { ["p0s0"] = "cached hello" } };
        var coordinator = new TranslationCoordinator(new HttpClient { Timeout = TimeSpan.FromSeconds(10) }, cache);
        // The last sentence repeats the second one's text.
        List<SentenceInfo> sentences = [new(0, 0, "Hello."), new(0, 1, "Good night, my friend."), new(1, 0, "See you."), new(1, 1, "Good night, my friend.")];
        // Builds the request around a given key, so the same sentences can be sent later with a
        // blank key.
        TranslationRequest Request(string key) => new()
        {
            ContentId = "book", SourceLang = "en", TargetLang = "zh", Sentences = sentences, ApiKey = key, Endpoint = chat.BaseUrl
        };
        var ready = new List<(string Id, string Text)>();
        var previews = new List<(string Id, string Text)>();
        IReadOnlyList<SentenceInfo> submitted = null;

        // The cached sentence is delivered before anything is sent. The other three go in one
        // submission, including the repeat of sentence two, and partial translations arrive as
        // previews while the answer streams.
        await coordinator.TranslateAsync(Request("test-key"), (s, t) => { ready.Add((s.Id, t)); return Task.CompletedTask; },
            (s, t) => { previews.Add((s.Id, t)); return Task.CompletedTask; }, onApiSubmit: s => submitted = s);

        Assert.Equal(("p0s0", "cached hello"), ready[0]);
        Assert.Equal(["p0s1", "p1s0", "p1s1"], submitted.Select(s => s.Id));
        Assert.Equal(("p1s0", "[Simplified Chinese] See you."), ready.Single(r => r.Id == "p1s0"));
        Assert.Equal(4, ready.Count);
        Assert.Contains(previews, p => p.Id == "p0s1" && p.Text == "[Simplified ");
        // Translations from the API are written back to the caller's cache.
        Assert.Equal("[Simplified Chinese] Good night, my friend.", cache.Stored["p1s1"]);
        // The coordinator keeps its own view of all four. Invalidating sentence two removes it
        // from that view and from the cache, and invalidating all empties both.
        Assert.Equal(4, coordinator.GetCachedTranslations("book", sentences, "en", "zh").Count);
        await coordinator.InvalidateCacheAsync("book", "en", "zh", [sentences[1]]);
        Assert.Equal((3, 3), (coordinator.GetCachedTranslations("book", sentences, "en", "zh").Count, cache.Stored.Count));
        await coordinator.InvalidateAllCacheAsync("book", "en", "zh");
        Assert.Equal((0, 0), (coordinator.GetCachedTranslations("book", sentences, "en", "zh").Count, cache.Stored.Count));

        TranslationError error = null;
        // A key of only whitespace counts as missing and is reported through onError.
        await coordinator.TranslateAsync(Request(" "), (_, _) => Task.CompletedTask, onError: e => { error = e; return Task.CompletedTask; });
        Assert.Equal(TranslationErrorKind.ApiKeyMissing, error.Kind);
    }

    [Fact]
    public async Task TranslationCoordinator_RefusedConnection_ReportsANetworkErrorAndLeavesTheSentencesToRetry()
    {
        // Binding to port 0 gets a free port, and stopping the listener leaves nothing there, so
        // connecting is refused.
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        var closedPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var coordinator = new TranslationCoordinator(new HttpClient { Timeout = TimeSpan.FromSeconds(10) });
        List<SentenceInfo> sentences = [new(0, 0, "Hello.")];
        var request = new TranslationRequest
        {
            ContentId = "book", SourceLang = "en", TargetLang = "zh", Sentences = sentences, ApiKey = "test-key", Endpoint = $"http://127.0.0.1:{closedPort}"
        };
        TranslationError error = null;
        IReadOnlyList<SentenceInfo> submitted = null;

        // The refused connection is reported as a network error. The second call submits the same
        // sentence again, since the failure cached nothing.
        await coordinator.TranslateAsync(request, (_, _) => Task.CompletedTask, onError: e => { error = e; return Task.CompletedTask; });
        await coordinator.TranslateAsync(request, (_, _) => Task.CompletedTask, onApiSubmit: s => submitted = s);

        Assert.Equal(TranslationErrorKind.NetworkError, error.Kind);
        Assert.Equal(sentences, submitted);
    }

    [Fact]
    public void TranslationQueue_DequeuesLowestPriorityFirst_NewestAmongEquals()
    {
        var queue = new TranslationQueue();
        // With priorities 1, 0, 1, 0 for a, b, c, d, the zeros come first, d before b as the
        // newer, then c before a. An empty queue then gives null.
        foreach (var (id, priority) in new[] { ("a", 1), ("b", 0), ("c", 1), ("d", 0) })
            queue.Enqueue(new TranslationJob(id, [], "en", "zh", priority));

        Assert.Equal(["d", "b", "c", "a"], Enumerable.Range(0, 4).Select(_ => queue.TryDequeue()!.RequestId));
        Assert.Null(queue.TryDequeue());
    }
}
