/*
 * Round-trips each kind of lexicon in the codebase: text lexicon files from TextLexiconWriter,
 * Kbase dictionaries, Webster files, key-value SQLite stores, lite lemma stores with their layered
 * form, lemma data sets under several formatters, example-sentence stores and a group of lexicons,
 * plus a few helpers. Every test writes under its own TempDir, and a FileStore rooted there is the
 * only service registered in _ioC. Writers take a LexiconHeader builder and a table mapping data
 * set names to entries; readers come from factories by path or stream. WnLexiconTests sits in its
 * own collection because it sets the process-wide WnContext.DictDir, which it clears again in
 * Dispose.
 */
using IxvoNo.Common;
using IxvoNo.Internal.Bson;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Index;
using IxvoNo.Lexicon.Kbase;
using IxvoNo.Lexicon.Kv;
using IxvoNo.WordNet;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class LexiconTests : IDisposable
{
    private readonly TempDir _dir = new();
    /// <summary>
    /// Rooted at the temp directory, so every store the factories open lands inside it.
    /// </summary>
    private readonly IFileStore _fs;
    private readonly IServiceProvider _ioC;

    public LexiconTests()
    {
        _fs = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });
        _ioC = new ServiceCollection().AddSingleton(_fs).BuildServiceProvider();
    }

    public void Dispose()
    {
        // Pooled SQLite connections can keep the .db3 files open, so the pools are cleared first
        // or deleting the directory could fail.
        SqliteConnection.ClearAllPools();
        _dir.Dispose();
    }

    /// <summary>
    /// Names with "/" place the file in a subdirectory, and the tests expect the code that writes
    /// the file to create that subdirectory.
    /// </summary>
    private string P(string name) => Path.Combine(_dir.Path, name);

    /// <summary>
    /// Each of these three properties builds a new factory on every access; the factories hold no
    /// state the tests rely on.
    /// </summary>
    private TextLexiconWriterFactory TextWriters => new(_fs, NullLogger<TextLexiconWriter>.Instance);

    private TextLexiconFactory TextReaders => new(_fs, NullLogger<TextLexiconReader>.Instance);

    private LiteLemmaDsLexiconFactory LiteLemmas => new(_ioC, new WordMorphFactory());

    /// <summary>A header with one data set "main" indexed by one index of the given type.</summary>
    private static LexiconHeader.Builder Header(string indexType, bool links = false) => new()
    {
        ShortName = "test",
        Name = "Test",
        SourceLangCode = "en",
        TargetLangCode = "zh",
        DataSetInfos =
        {
            [LexiconDef.DefaultDataSetName] = new DataSetInfo.Builder
            {
                Config = new DataSetConfig { HasLinks = links, PrimaryIndexName = indexType },
                IndexInfos = { [indexType] = new IndexInfo { Config = new IndexConfig { Type = indexType } } },
            },
        },
    };

    /// <summary>
    /// Each content becomes one definition, in the order given; E("Banana", "a yellow fruit", "a
    /// plant") yields two.
    /// </summary>
    private static DataSetEntry<string, T> E<T>(string key, params T[] contents)
    {
        var entry = new DataSetEntry<string, T> { Key = key };
        entry.AddContents(contents);
        return entry;
    }

    /// <summary>
    /// Puts all entries into the default data set, the one data set Header declares.
    /// </summary>
    private static Dictionary<string, IEnumerable<IDataSetEntry<string, T>>> Table<T>(params IDataSetEntry<string, T>[] entries)
        => new() { [LexiconDef.DefaultDataSetName] = entries };

    /// <summary>
    /// Writes a binary-indexed text lexicon without links and returns its path.
    /// </summary>
    private string WriteText(string name, params IDataSetEntry<string, string>[] entries)
    {
        var path = P(name);
        TextWriters.CreateWriter(Header(IndexType.Binary), Table(entries)).CreateLexiconFile(path);
        return path;
    }

    /// <summary>
    /// FreqRank defaults to 0, which SampleByMaxFreqRank in LiteLemma_LookupsOnAWrittenLexicon is
    /// expected not to return.
    /// </summary>
    private static LiteLemmaEntity Lemma(string key, string def, string id, string? title = null, string? refId = null, int rank = 0)
        => new LiteLemmaEntity.Builder { Key = key, Def = def, Id = id, Title = title, RefId = refId, FreqRank = rank }.Build();

    [Theory]
    [InlineData("binary", false)]
    [InlineData("dawg", true)]
    public void TextLexicon_WriteThenLookup(string indexType, bool viaStream)
    {
        // One case writes a binary index to a file, the other a DAWG index to a memory stream, so
        // both indexes and both open paths are covered.
        var writer = TextWriters.CreateWriter(Header(indexType),
            Table(E("apple", "a fruit"), E("Banana", "a yellow fruit", "a plant"), E("cherry", "red")));
        ISimpleLexiconReader lexicon;
        if (viaStream)
        {
            var stream = new MemoryStream();
            writer.WriteLexiconStream(stream);
            lexicon = TextReaders.OpenLexicon(stream, useMemStream: true);
        }
        else
        {
            writer.CreateLexiconFile(P("t/text.lexicon"));
            // The writer is expected to create the "t" directory and leave nothing in it but the
            // lexicon.
            Assert.Equal([P("t/text.lexicon")], Directory.GetFiles(P("t")));
            lexicon = TextReaders.OpenLexicon(P("t/text.lexicon"), useMemStream: false);
        }

        using (lexicon)
        {
            Assert.True(lexicon.IsOpen);
            Assert.Equal(("Test", "en", "zh"), (lexicon.Name, lexicon.FromLangTag, lexicon.ToLangTag));
            // FindAll returns keys in written order with their case kept.
            Assert.Equal(["apple", "Banana", "cherry"], lexicon.GetDataSet<string, string>(LexiconDef.DefaultDataSetName).FindAll().Select(p => p.Key));
            // Lookup trims and ignores case, so " BANANA " finds the "Banana" entry and reports
            // its stored spelling.
            var text = lexicon.LookupTextResult(" BANANA ");
            Assert.Equal("Banana", text.HeadWord);
            Assert.Equal(["a yellow fruit", "a plant"], text.Definitions);
            // The first entry sits at content offset 0, which the DAWG index stores specially.
            Assert.Equal("<div class='entry'><div>a fruit</div>\n</div>\n", lexicon.LookupHtmlResult("apple").HtmlContent);
            // A miss gives an empty result rather than null.
            Assert.True(lexicon.LookupTextResult("durian").IsEmpty());
            Assert.True(lexicon.LookupHtmlResult("durian").IsEmpty);
        }
    }

    [Fact]
    public void TextLexicon_LinksMergeContentsAndEntriesEnumerate()
    {
        var colour = E("colour", "British spelling");
        colour.AddLink("color");
        var path = P("links.lexicon");
        TextWriters.CreateWriter(Header(IndexType.Binary, links: true),
            Table(E("color", "a hue"), colour, E("gray", "a colour"))).CreateLexiconFile(path);

        using var lexicon = TextReaders.OpenLexicon(path, useMemStream: false);
        // The data set's size reaches past its index to the end of the file.
        var info = ((LexiconReader)lexicon).DataSetInfos[LexiconDef.DefaultDataSetName];
        Assert.Equal(new FileInfo(path).Length, info.Offset + info.Size);
        // A linked entry's lookup returns its own contents first, then those of the entry it links
        // to.
        Assert.Equal(["British spelling", "a hue"], lexicon.LookupTextResult("colour").Definitions);
        // The link runs one way: "color" gets nothing from "colour".
        Assert.Equal(["a hue"], lexicon.LookupTextResult("color").Definitions);

        var all = lexicon.GetDataSet<string, string>(LexiconDef.DefaultDataSetName).FindAll().ToList();
        Assert.Equal(["color", "colour", "gray"], all.Select(p => p.Key));
        // FindAll reports the same merged contents that lookup does.
        Assert.Equal(["British spelling", "a hue"], all[1].Value.Contents);

        // A Kbook lexicon is a text lexicon under its own factory.
        using var kbook = new KbookLexiconFactory(_fs, NullLogger<KbookLexiconReader>.Instance).OpenLexicon(path, true);
        Assert.Equal(["a colour"], kbook.LookupTextResult("gray").Definitions);
    }

    [Fact]
    public void LexiconReader_ClosedOrWrongUse()
    {
        // Opening a missing file does not throw; the reader is closed, lookups come back empty,
        // and only GetDataSet throws.
        var missing = TextReaders.OpenLexicon(P("none.lexicon"), useMemStream: false);
        Assert.False(missing.IsOpen);
        Assert.True(missing.LookupTextResult("walk").IsEmpty());
        Assert.Throws<InvalidOperationException>(() => missing.GetDataSet<string, string>("main"));

        // Length-prefixed strings in place of a lexicon header; the writer leaves the stream open
        // so it can be reused below.
        var foreign = new MemoryStream();
        using (var w = new BinaryWriter(foreign, System.Text.Encoding.UTF8, true))
        {
            w.Write("NOTALEXICON");
            w.Write("{}");
        }
        File.WriteAllBytes(P("foreign.lexicon"), foreign.ToArray());
        // The same bad bytes give a closed reader when opened from a file but a
        // LexiconFormatException when opened from a stream.
        Assert.False(TextReaders.OpenLexicon(P("foreign.lexicon"), useMemStream: false).IsOpen);
        Assert.Throws<LexiconFormatException>(() => TextReaders.OpenLexicon(foreign, useMemStream: false));

        using var lexicon = TextReaders.OpenLexicon(WriteText("ok.lexicon", E("walk", "go")), useMemStream: false);
        // An unknown data set name yields null, while a known one read with the wrong value type
        // throws.
        Assert.Null(lexicon.GetDataSet<string, string>("other"));
        Assert.Throws<InvalidCastException>(() => lexicon.GetDataSet<string, int>("main"));
    }

    [Fact]
    public void LexiconWriter_FailuresLeaveNoFile()
    {
        // Three failing writes: an empty table, an unknown index type and a link to a key that
        // does not exist.
        var path = P("w/bad.lexicon");
        Assert.Throws<ArgumentException>(() =>
            TextWriters.CreateWriter(Header(IndexType.Binary), new Dictionary<string, IEnumerable<IDataSetEntry<string, string>>>()).CreateLexiconFile(path));
        Assert.ThrowsAny<Exception>(() => TextWriters.CreateWriter(Header("btree"), Table(E("a", "x"))).CreateLexiconFile(path));
        var linked = E("a", "x");
        linked.AddLink("missing");
        Assert.ThrowsAny<Exception>(() => TextWriters.CreateWriter(Header(IndexType.Binary, links: true), Table(linked)).CreateLexiconFile(path));
        // No file may be left behind, yet the directory must exist, since Directory.GetFiles
        // throws on a missing one.
        Assert.Empty(Directory.GetFiles(P("w")));
    }

    [Fact]
    public void Kbase_WriteThenLookup()
    {
        var krid = new MongoId(Enumerable.Range(1, 12).Select(i => (byte)i).ToArray());
        var refId = new MongoId(Enumerable.Repeat((byte)9, 12).ToArray());
        var run = E("run", new KbaseDictEntryContent.Builder { Krid = krid, RefId = refId, HeadWord = "run", Phonetic = "rʌn", Definition = "to move fast" }.Build());
        // This entry leaves out HeadWord and Phonetic, and its Krid is the shared ref id.
        var ran = E("ran", new KbaseDictEntryContent.Builder { Krid = refId, RefId = refId, Definition = "past of run" }.Build());
        var path = P("kbase1_cmn.lexicon");
        new KbaseDictWriterFactory(_fs, NullLogger<KbaseDictWriter>.Instance).CreateWriter(Header(IndexType.Binary), Table(run, ran)).CreateLexiconFile(path);

        using var dict = new KbaseDictFactory(_fs, NullLogger<KbaseDictReader>.Instance).OpenLexicon(path, useMemStream: true);
        // As with text lexicons, the key is trimmed and case is ignored.
        var c = dict.Lookup(" Run ");
        Assert.Equal((krid, refId, "run", "rʌn", "to move fast"), (c.Krid, c.RefId, c.HeadWord, c.Phonetic, c.Definition));
        // Fields left out are read back from the key and the Krid.
        var c2 = dict.Lookup("ran");
        Assert.Equal((refId, "ran", "", "past of run"), (c2.RefId, c2.HeadWord, c2.Phonetic, c2.Definition));
        Assert.True(dict.Lookup("walk").IsEmpty);
        // The HTML holds the phonetic and the definition, each in its own div, but not the
        // headword.
        Assert.Equal("<div class='entry'><div>rʌn</div>\n<div>to move fast</div>\n</div>\n", dict.LookupHtmlResult("run").HtmlContent);
    }

    [Fact]
    public void Webster_LookupFallsBackToEnglishMorphology()
    {
        // Definitions keep their <hw> markup as plain text; "Bill" is stored only capitalised.
        var path = WriteText("webster.lexicon", E("walk", "<hw>walk</hw> to go on foot"), E("Bill", "<hw>Bill</hw> a name"));
        using var webster = new WebsterLexiconFactory(_fs, new WordMorphFactory(), NullLogger<WebsterLexiconReader>.Instance)
            .OpenLexicon(path, useMemStream: false);

        // "walked" is not a key, so the lookup falls back to its base form "walk".
        var entry = webster.Lookup("walked");
        Assert.Equal("walk", entry.Hw);
        Assert.Equal(["<hw>walk</hw> to go on foot"], entry.Definitions);
        Assert.Equal("walk", webster.Lookup("walk's").Hw);
        // A base form found only as a proper noun is not taken.
        Assert.Empty(webster.Lookup("bills").Definitions);

        // The HTML result wraps the entry in a full page with a style block in the head.
        var html = ((ISimpleLexiconReader)webster).LookupHtmlResult("walk").HtmlContent;
        Assert.StartsWith("<html><head><style>", html);
        Assert.EndsWith("<body><div class='entry'><div><hw>walk</hw> to go on foot</div>\n</div>\n</body></html>", html);
    }

    [Fact]
    public void KvSqlite_StoresHtmlByKey()
    {
        // Opens, or creates, the database in a "kv" subdirectory, and InitTable makes the table
        // before any write.
        using var kv = new KvSqliteLexiconFactory(_ioC).OpenLexicon(P("kv/kv.db3"));
        kv.InitTable();
        kv.BatchCreateOrUpdate([new KvEntity.Builder { Key = "hello", Value = "<b>hi</b>" }.Build(), new KvEntity.Builder { Key = "bye", Value = "<i>bye</i>" }.Build()]);
        // Writing an existing key replaces its value.
        kv.BatchCreateOrUpdate([new KvEntity.Builder { Key = "hello", Value = "<b>hello</b>" }.Build()]);

        var html = kv.LookupHtmlResult("hello");
        Assert.Equal(("hello", "<b>hello</b>"), (html.HeadWord, html.HtmlContent));
        // Unlike text lexicons, this store matches keys exactly, and it gives no text result at
        // all.
        Assert.True(kv.LookupHtmlResult("Hello").IsEmpty);
        Assert.True(kv.LookupTextResult("hello").IsEmpty());
    }

    [Fact]
    public void LiteLemma_LookupsOnAWrittenLexicon()
    {
        var path = P("lite/EnZhCcDict.db3");
        // Written with target "zh" but reopened as "zh-Hans"; ToLangTag reports the tag passed
        // when opening.
        using (var edit = LiteLemmas.OpenEditableLexicon(path, "en", "zh"))
        {
            // Def holds one line per part of speech with tab-separated senses: GetDefs returns the
            // three senses alone, while the text result gives "v. 走; 步行" and "n. 散步".
            edit.CreateOrUpdate(Lemma("walk", "v.\t走\t步行\nn.\t散步", "w1", rank: 2));
            // "walks" refers to walk's id, "bill" is marked as a proper noun, and "talk" has rank
            // 5.
            edit.BatchCreateOrUpdate([Lemma("walks", "n.\t散步", "w2", refId: "w1"), Lemma("bill", "PROPN\t比尔", "b1", title: "Bill"), Lemma("talk", "v.\t说", "t1", rank: 5)]);
        }

        using var lexicon = LiteLemmas.OpenLexicon(path, "en", "zh-Hans");
        var walk = lexicon.Lookup("walk");
        Assert.Equal(("w1", "zh-Hans", 2), (walk.Id, walk.ToLangTag, walk.FreqRank));
        Assert.Equal(["走", "步行", "散步"], walk.GetDefs());
        // Morphology ignores case, taking "Walked" to "walk".
        Assert.Equal("walk", lexicon.LookupWithMorph("Walked").Key);
        // A base form found only as a proper noun is not taken.
        Assert.True(lexicon.Lookup("bill").IsProperNoun);
        Assert.True(lexicon.LookupWithMorph("bills").IsEmpty);

        Assert.Equal("walk", lexicon.LookupById("w1").Key);
        // Iid is assigned on write, so it is read from the looked-up entry.
        Assert.Equal("walk", lexicon.LookupByIid(walk.Iid!.Value).Key);
        // Both the entry with id w1 and the one referring to it come back.
        Assert.Equal(["walk", "walks"], lexicon.LookupByRefId("w1").Select(e => e.Key));
        // Keys with no entry are dropped; keys are sorted because the dictionary's order is not
        // relied on.
        Assert.Equal(["talk", "walk"], lexicon.BatchLookup(["walk", "talk", "none"]).Keys.Order());
        Assert.Equal(["t1", "w1"], lexicon.BatchLookupIds(["w1", "t1"]).Keys.Order());
        // Only walk comes back: talk's rank 5 is above 3, and the entries left at rank 0 are not
        // returned either.
        Assert.Equal(["walk"], lexicon.SampleByMaxFreqRank(3, 10).Select(e => e.Key));
        Assert.Contains("Rank: 2", lexicon.LookupHtmlResult("walk").HtmlContent);
        Assert.Equal(["v. 走; 步行", "n. 散步"], lexicon.LookupTextResult("walk").Definitions);
    }

    [Fact]
    public void ExLiteLemma_LayersUserMainAndCache()
    {
        using (var main = LiteLemmas.OpenEditableLexicon(P("main.db3"), "en", "zh"))
            main.BatchCreateOrUpdate([Lemma("walk", "v.\t走", "w1"), Lemma("talk", "v.\t说", "t1")]);

        // Three stores: the read-only main lexicon and two editable ones, the last receiving
        // CreateOrUpdateInUserDict.
        using var ex = new ExLiteLemmaLexicon(LiteLemmas.OpenLexicon(P("main.db3"), "en", "zh"),
            LiteLemmas.OpenEditableLexicon(P("ex.db3"), "en", "zh"), LiteLemmas.OpenEditableLexicon(P("user.db3"), "en", "zh"));
        ex.CreateOrUpdateInUserDict(Lemma("walk", "v.\t行走", "w1"));
        ex.CreateOrUpdate(Lemma("run", "v.\t跑", "r1"));

        // The user dictionary's walk hides main's.
        Assert.Equal(["v. 行走"], ex.LookupTextResult("walk").Definitions);
        Assert.Equal("t1", ex.Lookup("talk").Id);
        // "run" exists in neither main nor the user dictionary, yet key, morphology and id lookups
        // all find it.
        Assert.Equal("r1", ex.LookupWithMorph("run").Id);
        var byId = ex.BatchLookupIds(["w1", "t1", "r1"]);
        Assert.Equal(["行走", "说", "跑"], new[] { "w1", "t1", "r1" }.Select(id => byId[id].GetDefs().Single()));
        var byKey = ex.BatchLookup(["walk", "talk", "run"]);
        Assert.Equal(["行走", "说", "跑"], new[] { "walk", "talk", "run" }.Select(k => byKey[k].GetDefs().Single()));
        Assert.Equal(2, ex.LookupByRefId("w1").Count);
    }

    [Fact]
    public void LemmaDs_LookupWithEachFormatter()
    {
        var path = P("lemma/er_eng_cmn.db3");
        using (var ds = new LiteLemmaDs.Factory(_ioC).CreateDs(path))
        {
            ds.InitTable();
            LiteLemmaEntity Row(string key, string def) => new LiteLemmaEntity.Builder { Key = key, Def = def }.Build();
            // Each row's Def is in the format one formatter expects: tab-separated senses, JSON
            // for the auth, web, relatives and inflection formatters.
            ds.CreateOrUpdateAll([
                Row("walk", "v.\t走 <fast>"),
                Row("auth", """{"hw":"walk","posVbDefs":[{"pos":"verb","vbDefs":[{"blDefs":[{"l1":"to go on foot","l2":"走"}],"blExs":[{"l1":"We walked.","l2":"我们走了。"}]}],"idmDefs":[{"title":"walk out","blDef":{"l1":"leave","l2":"离开"}}]}]}"""),
                Row("web", """[{"href":{"title":"Site","url":"http://127.0.0.1/"},"def":"a stroll","html":"<p>detail</p>"}]"""),
                Row("rel", """{"s":[{"pos":"v","hws":["stroll","march"]}]}"""),
                Row("infl", """[{"t":"past-tense-verb","hw":"walked"}]"""),
            ]);
        }

        var factory = new LemmaDsLexiconFactory(_ioC);
        using (var plain = factory.OpenLexicon(path))
        {
            Assert.Equal("v.\t走 <fast>", plain.Lookup("walk").Def);
            // With no formatter, the HTML result is the raw Def, unescaped, and the text result
            // turns the tab into a space.
            Assert.Equal("v.\t走 <fast>", plain.LookupHtmlResult("walk").HtmlContent);
            Assert.Equal(["v. 走 <fast>"], plain.LookupTextResult("walk").Definitions);
            Assert.True(plain.LookupTextResult("run").IsEmpty());
        }

        // Opens the store with the given formatter, takes one key's HTML and disposes the lexicon
        // again.
        string Html(ILemmaEntityFormatter<LemmaEntity> formatter, string key)
        {
            using var lexicon = factory.OpenLexicon(path, formatter);
            return lexicon.LookupHtmlResult(key).HtmlContent;
        }
        // This formatter escapes the angle brackets the raw Def kept.
        Assert.Contains("<div class='col s10'>走 &lt;fast&gt;</div>", Html(new PosMultipleDefsFormatter(), "walk"));
        var auth = Html(new AuthDefFormatter(NullLogger<AuthDefFormatter>.Instance), "auth");
        Assert.Contains("<div class=\"def-example-lang2\">我们走了。</div>", auth);
        Assert.Contains("<span class=\"def-num\">verb 1) </span><span class=\"def-title\">walk out</span></div><span>离开</span>", auth);
        // The auth formatter returns an empty string for a Def that is not its JSON.
        Assert.Equal("", Html(new AuthDefFormatter(NullLogger<AuthDefFormatter>.Instance), "walk"));
        Assert.Contains("<div><p>detail</p></div><div class='def-href right-align'>Site</div>", Html(new WebDefsFormatter(NullLogger<WebDefsFormatter>.Instance), "web"));
        Assert.Contains("<div class='inline-group-title'>Synonyms</div><div class='inline-group-content'><div class='pos'>v</div> <div class='rel-word'>stroll</div>; ", Html(new RelativesFormatter(), "rel"));
        Assert.Equal("<div class='inline-group-content'><div class='inline-title'>past-tense-verb</div> <div class='word'>walked</div>; </div>", Html(new InflectionFormatter(), "infl"));
    }

    [Fact]
    public void ExampleSentences_FillThenLookupByLemma()
    {
        // Sentences and the lemma index are two tables in the same file.
        var path = P("exs/EnZhWebExs.db3");
        ExsEntity Exs(long iid, string text, string trans, string id) => new ExsEntity.Builder { Iid = iid, Text = text, Trans = trans, Src = "test", Id = id }.Build();
        using (var exses = new ExsDs.Factory(_ioC).CreateDs(path))
        {
            exses.InitTable();
            exses.CreateOrUpdateAll([Exs(1, "We walk.", "我们走。", "e1"), Exs(2, "They walked home.", "他们走回家。", "e2")]);
        }
        using (var index = new LemmaExsesDs.Factory(_ioC).CreateDs(path))
        {
            index.InitTable();
            // Ids are listed out of order and include 99, which has no sentence.
            index.CreateOrUpdateAll([new LemmaExsesEntity.Builder { Lemma = "walk", ExsIds = [2, 1, 99] }.Build()]);
        }

        using var lexicon = new ExsLexiconFactory(_ioC).Create(path);
        // "Web" appears only in the file name, and the lexicon reports the Web category; ItemCount
        // counts the two sentences.
        Assert.Equal(("Web Exses", ExsCategory.Web, 2), (lexicon.Name, lexicon.Category, lexicon.ItemCount));
        // Sentences come back in the index's order, and the missing id 99 is skipped.
        Assert.Equal(["They walked home.", "We walk."], lexicon.LookupExses("walk").Select(e => e.Text));
        Assert.Empty(lexicon.LookupExses("run"));
        Assert.Equal("我们走。", lexicon.GetExs(1).Trans);
        Assert.Equal("They walked home.", lexicon.GetExs("e2").Text);
        // Id 0 matches nothing and gives an empty sentence.
        Assert.True(lexicon.GetExs(0).IsEmpty);
        // A missing file yields the dummy lexicon rather than an exception.
        Assert.IsType<DummyExsLexicon>(new ExsLexiconFactory(_ioC).Create(P("exs/none.db3")));
    }

    [Fact]
    public void GroupLiteralLexicon_MergesItsLexicons()
    {
        var text = TextReaders.OpenLexicon(WriteText("g.lexicon", E("walk", "to go")), useMemStream: false);
        // The Title set here is the name shown in the group's HTML; the key-value lexicon shows
        // "kvmain".
        text.Title = "Text";
        var kv = new KvSqliteLexiconFactory(_ioC).OpenLexicon(P("g.db3"));
        kv.InitTable();
        kv.BatchCreateOrUpdate([new KvEntity.Builder { Key = "walk", Value = "<b>walk</b>" }.Build()]);

        using var group = new GroupLiteralLexicon { Lexicons = [text, kv] };
        var html = group.LookupHtmlResult("walk");
        Assert.Equal("walk", html.HeadWord);
        // Each lexicon with a result adds one list item, in Lexicons order.
        Assert.Equal("<ul><li class='lexicon'><div class='lexicon-name'>Text</div><div><div class='entry'><div>to go</div>\n</div>\n</div></li>"
            + "<li class='lexicon'><div class='lexicon-name'>kvmain</div><div><b>walk</b></div></li></ul>", html.HtmlContent);
        var textResult = group.LookupTextResult("walk");
        Assert.Equal("walk", textResult.HeadWord);
        // Only the text lexicon contributes, since the key-value store gives no text result.
        Assert.Equal(["to go"], textResult.Definitions);
        Assert.True(group.LookupHtmlResult("run").IsEmpty);
    }

    [Theory]
    [InlineData(0.5, 1)]
    [InlineData(0.005, 2)]
    [InlineData(0.0015, 3)]
    [InlineData(0.0007, 4)]
    [InlineData(0.0003, 5)]
    [InlineData(0.00015, 6)]
    [InlineData(0.00005, 7)]
    [InlineData(0, 0)]
    public void FreqRank_FromRatio(double ratio, int rank) => Assert.Equal(rank, FreqRankUtils.FreqRatioToRank(ratio));

    [Fact]
    public void BilingualText_ParsesLines()
    {
        // Lines map to source, target and second target in turn; a fourth line is ignored and a
        // missing target is null.
        var text = BilingualText.Parse("walk\n走\n步行\nextra");
        Assert.Equal(("walk", "走", "步行"), (text.SourceText, text.TargetText, text.SecondTargetText));
        Assert.Null(BilingualText.Parse("walk").TargetText);
    }
}

/// <summary>WnLexicon opens the database named by the process-wide WnContext.DictDir.</summary>
[Collection("WnContext")]
public class WnLexiconTests : IDisposable
{
    private readonly TempDir _dir = new();

    public void Dispose()
    {
        // Resets the process-wide directory so later tests do not open this test's files.
        WnContext.DictDir = null;
        _dir.Dispose();
    }

    /// <summary>Writes data.{pos} with the synsets at their byte offsets and an index line for the lemma.</summary>
    private void WriteWordNet(string pos, string lemma, params (string words, string gloss)[] synsets)
    {
        // Each data line takes the byte offset where it starts, the lexicographer file 05, the
        // first letter of the part of speech, a two-digit hex word count, each word with lex id 0,
        // no pointers and the gloss after "|". The index line gives the lemma, part of speech,
        // synset count, zero pointers, sense count, zero tagged senses and those offsets.
        var data = new System.Text.StringBuilder(WordNetDawgCommonWnTests.Licence);
        var offsets = new List<string>();
        foreach (var (words, gloss) in synsets)
        {
            // Offsets are byte positions, so the UTF-8 byte count of everything written so far is
            // used, not its character count.
            offsets.Add($"{System.Text.Encoding.UTF8.GetByteCount(data.ToString()):d8}");
            var ws = words.Split(' ');
            data.Append($"{offsets[^1]} 05 {pos[0]} {ws.Length:x2} {string.Join(" ", ws.Select(w => w + " 0"))} 000 | {gloss}\n");
        }
        _dir.File("wordnet/data." + pos, data.ToString());
        _dir.File("wordnet/index." + pos, $"{WordNetDawgCommonWnTests.Licence}{lemma} {pos[0]} {synsets.Length} 0 {synsets.Length} 0 {string.Join(" ", offsets)}\n");
    }

    [Fact]
    public void WnLexicon_LookupByBaseForm()
    {
        WriteWordNet("noun", "dog", ("dog domestic_dog", "a member of the genus Canis; \"the dog barked all night\""));
        WriteWordNet("verb", "dog", ("chase dog", "go after with the intent to catch"));
        WnContext.DictDir = Path.Combine(_dir.Path, "wordnet");
        var fs = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });

        using var lexicon = (WnLexicon)new WnLexicon.Factory(fs, new WordMorphFactory()).OpenLexicon("wn", "en", ["zh"]);
        // Not found as written, the word is looked up by its base form.
        var dogs = lexicon.Lookup("dogs", "eng");
        // "dog" has one synset as a noun and one as a verb, giving two part-of-speech entries.
        Assert.Equal(("dog", 2), (dogs.Hw, dogs.PosEntries.Count));
        // With "fra" as the language, the same word yields no entries.
        Assert.Empty(lexicon.Lookup("dog", "fra").PosEntries);
    }
}
