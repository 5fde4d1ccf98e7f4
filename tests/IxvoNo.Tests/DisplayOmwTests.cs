/*
 * Tests the lexicon layer end to end. OMW tab text is parsed and written to .omw files, which are
 * opened as single lexicons and as an OmwLexiconGroup for cross-language lookup. Display blocks
 * are rendered to HTML and plain text and round-tripped through JSON, and text, key-value,
 * lite-lemma and kbase sources are turned into display entries. The helpers WriteOmw and WriteText
 * build fixtures in a temp folder and are reused by the other two classes in the file.
 * OverviewLexiconTests and WnOmwLexiconTests change process-wide state (IXVONO_DATA_DIR with
 * IxvoNoDataPath, and WnContext.DictDir), so each joins an xUnit collection and restores that
 * state on dispose.
 */
#nullable enable

using IxvoNo.Common;
using IxvoNo.Internal.Bson;
using IxvoNo.Internal.File;
using IxvoNo.Lexicon;
using IxvoNo.Lexicon.Display;
using IxvoNo.Lexicon.Display.Builders;
using IxvoNo.Lexicon.Index;
using IxvoNo.Lexicon.Kbase;
using IxvoNo.Lexicon.Kv;
using IxvoNo.Lexicon.Overview;
using IxvoNo.Omw;
using IxvoNo.WordNet;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public class DisplayOmwTests : IDisposable
{
    private readonly TempDir _dir = new();
    private readonly IFileStore _fs;

    public DisplayOmwTests()
    {
        // The file store is rooted at the temp folder, and every fixture path comes from P.
        _fs = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });
    }

    public void Dispose() => _dir.Dispose();

    private string P(string name) => Path.Combine(_dir.Path, name);

    /// <summary>Parses OMW tab text and writes it as an .omw lexicon file.</summary>
    internal static string WriteOmw(IFileStore fs, string path, string tabText)
    {
        // The parser is run to completion before its header, lemma entries and synset entries go
        // to the writer, which needs all three.
        using var parser = new OmwTabParserFactory().CreateParser(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(tabText)), NullLogger.Instance);
        parser.ParseAsync(CancellationToken.None).GetAwaiter().GetResult();
        new OmwLexiconWriterFactory(fs, NullLogger<OmwLexiconWriter>.Instance)
            .CreateWriter(parser.HeaderBuilder, parser.LemmaEntries, parser.SynsetEntries).CreateLexiconFile(path);
        return path;
    }

    [Fact]
    public void Omw_TabFileToLexiconThenTranslate()
    {
        // In this fixture chien sits under a noun and a verb synset, the noun synset has a
        // definition with sub id 0 and a second lemma, and chat and Chat belong to two different
        // synsets.
        var fra = WriteOmw(_fs, P("omw/wn-data-fra.omw"),
            "# Wolf\tfra\thttp://127.0.0.1/wolf\tCeCILL-C\n" +
            "02084071-n\tlemma\tchien\n" +
            "02084071-n\tfra:def\t0\tanimal domestique\n" +
            "02084071-n\tlemma\tcabot\n" +
            "01234567-v\tlemma\tchien\n" +
            "02121620-n\tlemma\tchat\n" +
            "02121621-n\tlemma\tChat\n");
        var eng = WriteOmw(_fs, P("omw/wn-data-eng.omw"),
            "# Princeton\teng\thttp://127.0.0.1/pwn\twordnet\n" +
            "02084071-n\tlemma\tdog\n" +
            "02121620-n\tlemma\tcat\n");

        using (var lexicon = new OmwLexiconFactory(_fs, NullLogger<OmwLexiconReader>.Instance).OpenLexicon(fra, useMemStream: false))
        {
            // ToLangTag comes out as eng even though the header names only fra.
            Assert.Equal(("Wolf", "fra", "eng"), (lexicon.Name, lexicon.FromLangTag, lexicon.ToLangTag));
            var lemmas = lexicon.LookupLemmas("chien");
            // Both of the lemma's synsets are returned, noun before verb, each with the
            // part-of-speech byte shown as its letter.
            Assert.Equal([(2084071, 'n'), (1234567, 'v')], lemmas.Select(l => (l.SynsetOffset, PartOfSpeechDef.ByteToChar(l.PosByte))));
            Assert.All(lemmas, l => Assert.Equal("fra", l.LangCode));
            // A part-of-speech flag limits the DAWG lookup to that part; an absent word gives an
            // empty result.
            Assert.Equal([1234567], lexicon.DawgLookupLemmas("chien", PartOfSpeechFlag.Verb).Select(l => l.SynsetOffset));
            Assert.Empty(lexicon.DawgLookupLemmas("loup"));
            // chat and Chat are in different synsets, yet the DAWG lookup for chat returns both.
            Assert.Equal([2121620, 2121621], lexicon.DawgLookupLemmas("chat").Select(l => l.SynsetOffset));
            var synset = lexicon.LookupSynsets(2084071, PartOfSpeechFlag.Noun);
            // Synset items keep file order: lemma, definition, lemma.
            Assert.Equal(["chien", "animal domestique", "cabot"], synset.Select(s => s.Content));
            Assert.Equal([OmwItemAttribute.Lemma, OmwItemAttribute.Defination, OmwItemAttribute.Lemma], synset.Select(s => s.Attribute));
            Assert.Empty(lexicon.LookupSynsets(2084071, PartOfSpeechFlag.Verb));
            // The HTML result's content is the synset id in offset-pos form.
            Assert.Equal("02084071-n", lexicon.LookupHtmlResult("chien").HtmlContent);
        }

        using var group = new OmwLexiconGroup(_fs);
        // The missing path is skipped, leaving two lexicons; a null filter keeps every language.
        group.Open([eng, fra, P("omw/none.omw")], (string[]?)null);
        Assert.Equal(2, group.Lexicons.Count());
        // The search word is trimmed, matched through the shared synset, and the target lemmas are
        // joined with "; ".
        Assert.Equal("chien; cabot", group.Lookup(" dog ", "eng", "fra"));
        Assert.Equal("dog", group.Lookup("cabot", "fra", "eng"));
        // No match gives an empty string, not null.
        Assert.Equal("", group.Lookup("wolf", "eng", "fra"));
        // The filter "FRA" still keeps the fra lexicon, so it matches regardless of case.
        group.Open([eng, fra], "FRA");
        Assert.Equal(["fra"], group.Lexicons.Select(l => l.FromLangTag));
    }

    private static LexiconDisplayEntry Entry(params DisplayBlock[] blocks) => new()
    {
        HeadWord = "walk", SourceId = "src", SourceName = "Source", FromLangTag = "en", ToLangTag = "zh", Blocks = [.. blocks],
    };

    private static TextBlock T(string content, string? role = null, TextEmphasis emphasis = default) => new() { Content = content, Role = role, Emphasis = emphasis };

    [Fact]
    public void Renderers_HtmlAndPlainText()
    {
        // The blocks cover a section with a styled heading, an ordered list containing a group, an
        // unordered list, a table, and two raw HTML blocks with CSS.
        var entry = Entry(
            new SectionBlock
            {
                Role = "pos-entry",
                Heading = T("verb", "pos-label", TextEmphasis.Bold | TextEmphasis.Italic),
                Children = [new ListBlock { Ordered = true, Items = [T("to go on foot"), new GroupBlock { Children = [T("to stroll"), T("<slowly>", emphasis: TextEmphasis.Muted)] }] }],
            },
            new ListBlock { Items = [T("walked")] },
            new TableBlock { Headers = ["form", "word"], Rows = [[T("past"), T("walked")]], CssClass = "forms" },
            new RawHtmlBlock { HtmlContent = "<b>raw</b>", EmbeddedCss = "color:red", Metadata = new() { ["k"] = "a\"b" } },
            new RawHtmlBlock { HtmlContent = "<i>two</i>", EmbeddedCss = "color:blue" });

        var html = new HtmlDisplayRenderer().RenderEntry(entry);
        // Ordered lists become ol, emphasis flags become lex-bold, lex-italic and lex-muted
        // classes, and text is HTML-escaped while raw HTML is not. Each raw block gets its own
        // numbered scope class for its CSS, and its metadata becomes data- attributes with quotes
        // escaped.
        Assert.Equal("<article class=\"lexicon-entry\" data-source=\"src\" data-lang-from=\"en\" data-lang-to=\"zh\">"
            + "<section class=\"lex-role-pos-entry\"><h3><span class=\"lex-role-pos-label lex-bold lex-italic\">verb</span></h3>"
            + "<ol><li><span>to go on foot</span></li><li><div><span>to stroll</span><span class=\"lex-muted\">&lt;slowly&gt;</span></div></li></ol></section>"
            + "<ul><li><span>walked</span></li></ul>"
            + "<table class=\"forms\"><thead><tr><th>form</th><th>word</th></tr></thead><tbody><tr><td><span>past</span></td><td><span>walked</span></td></tr></tbody></table>"
            + "<style>.lex-scope-0 {color:red}</style><div class=\"lex-scope-0\" data-k=\"a&quot;b\"><b>raw</b></div>"
            + "<style>.lex-scope-1 {color:blue}</style><div class=\"lex-scope-1\"><i>two</i></div></article>", html);

        var text = new PlainTextDisplayRenderer().RenderEntry(entry);
        // Plain text starts with the head word and [SourceName], numbers ordered items with a
        // two-space indent, places a group's later children under the number, joins table cells
        // with " | ", and copies raw HTML as it is; line endings are normalized before comparing.
        Assert.Equal("walk\n[Source]\nverb\n  1. to go on foot\n  2. to stroll\n  <slowly>\n- walked\nform | word\npast | walked\n<b>raw</b>\n<i>two</i>\n",
            text.Replace("\r\n", "\n"));
    }

    [Fact]
    public void BlockTree_JsonRoundTrip()
    {
        DisplayBlock tree = new SectionBlock
        {
            Role = "pos-entry",
            Heading = T("verb", emphasis: TextEmphasis.Bold),
            Actions = [new DisplayAction { Kind = "tts", Params = new() { ["text"] = "walk" } }],
            Children =
            [
                new ListBlock { Ordered = true, Items = [T("to go")] },
                new GroupBlock { Children = [new TableBlock { Rows = [[T("past"), new RawHtmlBlock { HtmlContent = "<b>walked</b>" }]] }] },
            ],
        };
        // The JSON starts with a $type discriminator. Serializing the parsed tree again must give
        // identical JSON, and both trees must render to the same HTML.
        var json = DisplayBlockJsonConverter.Serialize(tree);
        Assert.StartsWith("{\"$type\":\"section\"", json);
        var back = DisplayBlockJsonConverter.Deserialize(json);
        Assert.Equal(json, DisplayBlockJsonConverter.Serialize(back));
        var html = new HtmlDisplayRenderer().RenderBlock(back);
        Assert.Equal(new HtmlDisplayRenderer().RenderBlock(tree), html);

        // IsKnownType accepts "RawHTML" and rejects "video".
        Assert.True(DisplayBlockJsonConverter.IsKnownType("RawHTML"));
        Assert.False(DisplayBlockJsonConverter.IsKnownType("video"));
        // An unknown $type becomes a RawHtmlBlock with role unknown-block that keeps the original
        // type name and the full JSON in Metadata; when $type is missing, original-type is the
        // string "null".
        var unknown = Assert.IsType<RawHtmlBlock>(DisplayBlockJsonConverter.Deserialize("{\"$type\":\"video\",\"src\":\"a.mp4\"}"));
        Assert.Equal(("unknown-block", "video", "{\"$type\":\"video\",\"src\":\"a.mp4\"}"), (unknown.Role, unknown.Metadata!["original-type"], unknown.Metadata["original-json"]));
        Assert.Equal("null", ((RawHtmlBlock)DisplayBlockJsonConverter.Deserialize("{\"Content\":\"x\"}")).Metadata!["original-type"]);
    }

    /// <summary>Writes a text lexicon of (key, definition) pairs with a binary index.</summary>
    internal static string WriteText(IFileStore fs, string path, params (string key, string def)[] entries)
    {
        // The header declares a binary index on the default data set, which the reader uses to
        // find keys.
        var header = new LexiconHeader.Builder
        {
            ShortName = "ced", Name = "CE Dict", SourceLangCode = "en", TargetLangCode = "zh",
            DataSetInfos = { [LexiconDef.DefaultDataSetName] = new DataSetInfo.Builder { IndexInfos = { [IndexType.Binary] = new IndexInfo { Config = new IndexConfig { Type = IndexType.Binary } } } } },
        };
        // Each pair becomes one entry whose key holds a single content string.
        var rows = entries.Select(e => { var d = new DataSetEntry<string, string> { Key = e.key }; d.AddContent(e.def); return (IDataSetEntry<string, string>)d; });
        new TextLexiconWriterFactory(fs, NullLogger<TextLexiconWriter>.Instance)
            .CreateWriter(header, new Dictionary<string, IEnumerable<IDataSetEntry<string, string>>> { [LexiconDef.DefaultDataSetName] = rows.ToList() }).CreateLexiconFile(path);
        return path;
    }

    [Fact]
    public void LookupDisplay_OnALexiconAndAGroup()
    {
        var text = new TextLexiconFactory(_fs, NullLogger<TextLexiconReader>.Instance).OpenLexicon(WriteText(_fs, P("t.lexicon"), ("walk", "to go")), useMemStream: false);
        var entry = text.LookupDisplay("walk")!;
        Assert.Equal(("walk", "ced", "CE Dict", "en", "zh"), (entry.HeadWord, entry.SourceId, entry.SourceName, entry.FromLangTag, entry.ToLangTag));
        // Without a builder the stored HTML is wrapped in one RawHtmlBlock with role legacy-html.
        var raw = Assert.IsType<RawHtmlBlock>(Assert.Single(entry.Blocks));
        Assert.Equal(("legacy-html", "<div class='entry'><div>to go</div>\n</div>\n"), (raw.Role, raw.HtmlContent));
        // A missing key gives null rather than an empty entry.
        Assert.Null(text.LookupDisplay("run"));
        // After Title is set, the builder path reports it as SourceName and tags the block
        // text-entry, with the same HTML as before.
        text.Title = "Concise";
        var built = text.LookupDisplay("walk", new TextLexiconDisplayModelBuilder())!;
        Assert.Equal(("Concise", "text-entry", raw.HtmlContent), (built.SourceName, built.Blocks[0].Role, ((RawHtmlBlock)built.Blocks[0]).HtmlContent));
        Assert.Null(new TextLexiconDisplayModelBuilder().Build("run", text));

        var kv = new KvSqliteLexiconFactory(new ServiceCollection().AddSingleton(_fs).BuildServiceProvider()).OpenLexicon(P("kv.db3"));
        kv.InitTable();
        kv.BatchCreateOrUpdate([new KvEntity.Builder { Key = "walk", Value = "<b>walk</b>" }.Build()]);
        using var group = new GroupLiteralLexicon { Lexicons = [text, kv] };
        // The selector returns a builder only for the text lexicon; for kv it returns null, and kv
        // falls back to the legacy-html block.
        var result = group.LookupCompositeDisplay("walk", lex => lex == text ? new TextLexiconDisplayModelBuilder() : null);
        Assert.Equal("walk", result.SearchString);
        // Entries follow the order of the group's lexicons, each tagged with its source's short
        // name.
        Assert.Equal([("text-entry", "ced"), ("legacy-html", kv.ShortName)], result.Entries.Select(e => (e.Blocks[0].Role!, e.SourceId)));
        Assert.True(group.LookupCompositeDisplay("run").IsEmpty);
        // A group with no lexicons also gives an empty result.
        Assert.True(new GroupLiteralLexicon().LookupCompositeDisplay("walk").IsEmpty);
        // Pooled SQLite connections are cleared so the database file is released before the temp
        // folder is deleted.
        SqliteConnection.ClearAllPools();
    }

    [Fact]
    public void EntityBuilders_LiteLemmaAndKbase()
    {
        // Def holds one part of speech per line, each tab-separated into a label followed by its
        // senses.
        var lemma = new LiteLemmaEntity.Builder { Key = "walk", Id = "w1", Def = "v.\t走\t步行\nn.\t散步", PhoneticA = "wɔk", PhoneticB = "wɔːk", FreqRank = 2 }.Build();
        var entry = new LiteLemmaDisplayModelBuilder().Build("walk", lemma, "lite", "Lite");
        // Each phonetic is shown in brackets, then the rank, then every part of speech with its
        // senses numbered from 1.
        Assert.Equal("walk\n[Lite]\n[wɔk]\n[wɔːk]\nRank: 2\nv.\n  1. 走\n  2. 步行\nn.\n  1. 散步\n", new PlainTextDisplayRenderer().RenderEntry(entry).Replace("\r\n", "\n"));
        // The group's second child is the UK phonetic (PhoneticB), which carries a tts action with
        // the head word and en-GB.
        var uk = ((GroupBlock)entry.Blocks[0]).Children[1];
        Assert.Equal(("UK", "walk", "en-GB"), (uk.Metadata!["variant"], uk.Actions![0].Params!["text"], uk.Actions[0].Params!["lang"]));
        Assert.Contains("<span class=\"lex-role-freq-rank lex-small lex-muted\">Rank: 2</span>", new HtmlDisplayRenderer().RenderEntry(entry));
        // With no definition, phonetics or rank, no blocks are produced.
        Assert.Empty(new LiteLemmaDisplayModelBuilder().Build("x", new LiteLemmaEntity.Builder { Key = "x", Id = "x" }.Build(), "lite", "Lite").Blocks);

        var krid = new MongoId(Enumerable.Range(1, 12).Select(i => (byte)i).ToArray());
        var content = new KbaseDictEntryContent.Builder { Krid = krid, RefId = krid, HeadWord = "run", Phonetic = "rʌn", Definition = "to move fast" }.Build();
        var kbase = new KbaseDictDisplayModelBuilder().Build("run", content, "kb", "Kbase");
        // Only the fields that are present produce blocks, phonetic before definition; the head
        // word does not become a block.
        Assert.Equal([("phonetic", "rʌn"), ("definition", "to move fast")], kbase.Blocks.Cast<TextBlock>().Select(b => (b.Role!, b.Content)));
        Assert.Equal([("definition", "past of run")], new KbaseDictDisplayModelBuilder()
            .Build("ran", new KbaseDictEntryContent.Builder { Krid = krid, Definition = "past of run" }.Build(), "kb", "Kbase").Blocks.Cast<TextBlock>().Select(b => (b.Role!, b.Content)));
    }

    /// <summary>
    /// A DisplayBlock subclass that neither renderer handles.
    /// </summary>
    private sealed class VideoBlock : DisplayBlock
    {
    }

    [Fact]
    public void Renderers_UnknownBlockIsAPlaceholder()
    {
        var video = new VideoBlock { Role = "video", Metadata = new() { ["src"] = "a.mp4" } };
        // Both renderers print a placeholder for it; HTML keeps the role as a class and adds
        // lex-unknown.
        Assert.Equal("<div class=\"lex-role-video lex-unknown\">[unknown block]</div>", new HtmlDisplayRenderer().RenderBlock(video));
        Assert.Equal("[unknown block]" + Environment.NewLine, new PlainTextDisplayRenderer().RenderBlock(video));
    }

    /// <summary>
    /// Empty input throws ArgumentException; a data line before the header, or a header with only
    /// three fields, throws FormatException.
    /// </summary>
    [Theory]
    [InlineData("", typeof(ArgumentException))]
    [InlineData("02084071-n\tlemma\tchien\n# Wolf\tfra\thttp://127.0.0.1/\tCeCILL-C\n", typeof(FormatException))]
    [InlineData("# Wolf\tfra\thttp://127.0.0.1/\n02084071-n\tlemma\tchien\n", typeof(FormatException))]
    public async Task OmwTabParser_RejectsAFileWithoutAHeader(string tabText, Type exception)
    {
        using var parser = new OmwTabParserFactory().CreateParser(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(tabText)), NullLogger.Instance);
        await Assert.ThrowsAsync(exception, () => parser.ParseAsync(CancellationToken.None));
    }

    [Fact]
    public async Task OmwTabParser_SkipsBadLinesAndKeepsPerLineLanguages()
    {
        // Each line before "chien" is skipped: a seven-digit offset, the unknown part x, a
        // non-numeric offset, the unknown attribute word, a non-numeric sub id, a blank lemma, and
        // a lemma line with no value. The "# a comment" line after the header is ignored too.
        using var parser = new OmwTabParserFactory().CreateParser(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
            "# Wolf\tfra\thttp://127.0.0.1/\tCeCILL-C\n# a comment\n" +
            "0208407-n\tlemma\tshort id\n02084071-x\tlemma\tbad pos\nabcdefgh-n\tlemma\tbad offset\n02084071-n\tword\tbad attribute\n" +
            "02084071-n\tdef\tzz\tbad sub id\n02084071-n\tlemma\t \n02084071-n\tlemma\n" +
            "02084071-n\tlemma\tchien\n02084071-n\teng:lemma\tdog\n02084071-n\texe\t2\tle chien aboie\n00001740-s\tlemma\tcapable\n")), NullLogger.Instance);
        await parser.ParseAsync(CancellationToken.None);

        Assert.Equal(("Wolf", "fra", "CeCILL-C"), (parser.HeaderBuilder.Name, parser.HeaderBuilder.SourceLangCode, parser.HeaderBuilder.License));
        // Lemma keys come out sorted: capable, chien, dog.
        Assert.Equal(["capable", "chien", "dog"], parser.LemmaEntries.Select(e => e.Key));
        // The eng: prefix adds a language to the table after the header's fra, in the order first
        // seen.
        Assert.Equal(["fra", "eng"], parser.HeaderBuilder.LanguageTable);
        Assert.Equal("eng", parser.LemmaEntries.Last().Contents.Single().LangCode);
        // A satellite is stored as an adjective; keys sort by part of speech, then offset.
        Assert.Equal([(PartOfSpeechFlag.Noun, 2084071), (PartOfSpeechFlag.Adj, 1740)], parser.SynsetEntries.Select(e => (PartOfSpeechDef.ByteToFlag(e.Key.Item1), e.Key.Item2)));
        // The last item of the noun synset is the exe line, stored as an Example with sub id 2.
        var example = parser.SynsetEntries.First().Contents.Last();
        Assert.Equal((OmwItemAttribute.Example, (byte)2, "le chien aboie"), (example.Attribute, example.SubId, example.Content));
    }

    [Fact]
    public void OmwReaderAndGroup_ErrorPaths()
    {
        var fra = WriteOmw(_fs, P("fra.omw"), "# Wolf\tfra\thttp://127.0.0.1/\tCeCILL-C\n02084071-n\tlemma\tchien\n");
        File.WriteAllText(P("broken.omw"), "not a lexicon");

        using var lexicon = new OmwLexiconFactory(_fs, NullLogger<OmwLexiconReader>.Instance).OpenLexicon(File.OpenRead(fra), useMemStream: true);
        // An Unknown part-of-speech flag is rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => lexicon.LookupSynsets(2084071, PartOfSpeechFlag.Unknown));
        // A blank search word gives an empty result rather than throwing.
        Assert.True(lexicon.LookupHtmlResult(" ").IsEmpty);
        Assert.Empty(lexicon.LookupLemmas("chien", PartOfSpeechFlag.Verb));

        // A broken file is skipped; the good one is kept.
        using var group = new OmwLexiconGroup(_fs);
        // broken.omw is not a lexicon, so the group skips it and keeps only Wolf.
        group.Open([P("broken.omw"), fra], "fra");
        Assert.Equal(["Wolf"], group.Lexicons.Select(l => l.Name));
        // With no eng lexicon in the group, translating into eng gives an empty string.
        Assert.Equal("", group.Lookup("chien", "fra", "eng"));
    }
}

/// <summary>OverviewLexicon opens its databases under IxvoNoDataPath, set by the process-wide IXVONO_DATA_DIR.</summary>
[Collection("DataDir")]
public class OverviewLexiconTests : IDisposable
{
    private readonly TempDir _dir = new();
    /// <summary>
    /// The previous value is kept so Dispose can restore it.
    /// </summary>
    private readonly string? _saved = Environment.GetEnvironmentVariable("IXVONO_DATA_DIR");
    private readonly IServiceProvider _ioC;

    public OverviewLexiconTests()
    {
        Directory.CreateDirectory(Path.Combine(_dir.Path, "Lexicons"));
        // Setting the variable and calling Reset points every IxvoNoDataPath path into the temp
        // folder before any source is written.
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _dir.Path);
        IxvoNoDataPath.Reset();
        var fs = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });
        // The provider supplies the file store and a morphology factory; the second Overview test
        // leaves out the morphology factory on purpose.
        _ioC = new ServiceCollection().AddSingleton<IFileStore>(fs).AddSingleton<IWordMorphFactory>(new WordMorphFactory()).BuildServiceProvider();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("IXVONO_DATA_DIR", _saved);
        IxvoNoDataPath.Reset();
        // Pooled SQLite connections hold the database files, so they are cleared before the folder
        // is deleted.
        SqliteConnection.ClearAllPools();
        _dir.Dispose();
    }

    private void Rows(string path, params (string key, string def)[] rows)
    {
        // Writes key/definition rows as a LiteLemmaDs table at the path; several sources reuse it
        // with JSON or tab text as the definition.
        using var ds = new LiteLemmaDs.Factory(_ioC).CreateDs(path);
        ds.InitTable();
        ds.CreateOrUpdateAll(rows.Select(r => new LiteLemmaEntity.Builder { Key = r.key, Def = r.def }.Build()).ToList());
    }

    [Fact]
    public void Overview_OpensPresentSourcesAndLooksUpByLemma()
    {
        // walks points to walk through RefId, which the walks lookup below relies on.
        using (var lite = new LiteLemmaDsLexiconFactory(_ioC, new WordMorphFactory()).OpenEditableLexicon(IxvoNoDataPath.LiteLemmaLexiconFilePath, "en", "zh"))
            lite.BatchCreateOrUpdate([
                new LiteLemmaEntity.Builder { Key = "walk", Id = "w1", Def = "v.\t走\t步行", PhoneticA = "wɔk", FreqRank = 2 }.Build(),
                new LiteLemmaEntity.Builder { Key = "walks", Id = "w2", RefId = "w1", Def = "n.\t散步" }.Build()]);
        // The JSON shapes must match what OverviewLexicon parses; each value supplies one field
        // the lookup checks.
        Rows(IxvoNoDataPath.ErEngRelativeFilePath, ("walk", """{"s":[{"pos":"v","hws":["stroll"]}]}"""));
        Rows(IxvoNoDataPath.ErEngInflectionFilePath, ("walk", """[{"t":"ps","hw":"walked"}]"""));
        Rows(IxvoNoDataPath.ErEngCmnFilePath, ("walk", "v.\t走路"));
        Rows(IxvoNoDataPath.ErEngCmnAuthFilePath, ("walk", """{"hw":"walk","posVbDefs":[{"pos":"verb","vbDefs":[{"blDefs":[{"l1":"to go on foot","l2":"走"}]}]}]}"""));
        var webExs = IxvoNoDataPath.EnZhWebExsFilePath;
        // Examples and the lemma-to-example index are stored in the same database file, one table
        // each.
        using (var exses = new ExsDs.Factory(_ioC).CreateDs(webExs))
        {
            exses.InitTable();
            exses.CreateOrUpdateAll([new ExsEntity.Builder { Iid = 1, Text = "We walk.", Trans = "我们走。", Src = "t", Id = "e1" }.Build()]);
        }
        using (var index = new LemmaExsesDs.Factory(_ioC).CreateDs(webExs))
        {
            index.InitTable();
            index.CreateOrUpdateAll([new LemmaExsesEntity.Builder { Lemma = "walk", ExsIds = [1] }.Build()]);
        }
        DisplayOmwTests.WriteText(_ioC.GetRequiredService<IFileStore>(), IxvoNoDataPath.CeDictFilePath, ("walk", "走 zǒu"));

        using var overview = OverviewLexicon.Open(_ioC);
        // Every source whose file exists is available, listed in this order; EngEng has no file
        // and stays unavailable.
        Assert.Equal(["LiteLemma", "Relatives", "Inflections", "EngCmn", "EngCmnAuth", "WebExs", "CeDict"],
            overview.SourceStatuses.Where(s => s.IsAvailable).Select(s => s.SourceId));
        Assert.False(overview.SourceStatuses.Single(s => s.SourceId == "EngEng").IsAvailable);

        var entry = overview.Lookup("walk");
        // Each source fills its own part of the entry: synonyms, inflections, English–Chinese
        // definitions, the authoritative definition and web examples.
        Assert.Equal(("walk", "stroll", "walked", "走路", "to go on foot", "We walk."), (entry.TitleLemma, entry.Relatives!.Synonyms[0].Headwords[0],
            entry.Inflections![0].Headword, entry.EngCmnDefs![0].Defs[0], entry.EngCmnAuthDef!.PosVerboseDefs[0].VerboseDefs[0].BlDefs[0].SourceText, entry.WebExses![0].Text));
        Assert.Contains("走 zǒu", entry.CeDef);
        Assert.Null(entry.EngEngDefs);

        // The display builder emits blocks in this order of roles.
        var display = new OverviewDisplayModelBuilder().Build("walk", entry, "overview", "Overview");
        Assert.Equal(["ov-title", "ov-basic-defs", "ov-relatives", "ov-inflections", "ov-web-examples", "ov-cedict", "ov-eng-cmn", "ov-auth"], display.Blocks.Select(b => b.Role));
        var text = new PlainTextDisplayRenderer().RenderEntry(display).Replace("\r\n", "\n");
        Assert.Contains("\nInflections\n  Past Tense\n  walked\n", text);
        Assert.Contains("\n  US\n  /wɔk/\n  #2\n", text);

        // Looked up by its lemma, the inflected form finds the lemma's data; a variant names its headword.
        var walked = overview.Lookup("walked");
        // Looking up walked finds walk's entity and inflections, but CeDef stays null because the
        // CeDict lexicon has only walk.
        Assert.Equal(("walk", "walked", null), (walked.LiteLemmaEntity!.Key, walked.Inflections![0].Headword, walked.CeDef));
        // A variant entry reports the head word it refers to.
        Assert.Equal("walk", overview.Lookup("walks").RefHw);
        Assert.True(overview.Lookup("run").IsEmpty);
    }

    [Fact]
    public void Overview_ABadSourceDropsOnlyItsOwnPart()
    {
        // Without a morphology service the lemma lexicon can't open; bad JSON drops only the inflections.
        new LiteLemmaDsLexiconFactory(_ioC, new WordMorphFactory()).OpenEditableLexicon(IxvoNoDataPath.LiteLemmaLexiconFilePath, "en", "zh").Dispose();
        // Malformed JSON for one key breaks only the inflections part.
        Rows(IxvoNoDataPath.ErEngInflectionFilePath, ("walk", "[{not json"));
        Rows(IxvoNoDataPath.ErEngEngFilePath, ("walk", "v.\tto go on foot"));
        // This provider has no IWordMorphFactory, so the lemma source cannot open, while the
        // others still can.
        var ioC = new ServiceCollection().AddSingleton(_ioC.GetRequiredService<IFileStore>()).BuildServiceProvider();

        var overview = OverviewLexicon.Open(ioC);
        // The source without its service is unavailable, but Inflections and EngEng stay available
        // despite the bad JSON.
        Assert.Equal([("LiteLemma", false), ("Inflections", true), ("EngEng", true)],
            overview.SourceStatuses.Where(s => s.SourceId is "LiteLemma" or "Inflections" or "EngEng").Select(s => (s.SourceId, s.IsAvailable)));
        var entry = overview.Lookup("walk");
        Assert.Equal(("walk", null), (entry.TitleLemma, entry.Inflections));
        Assert.Equal(["to go on foot"], entry.EngEngDefs!.Single().Defs);

        overview.Dispose();
        // After Dispose, lookups return an empty entry rather than throwing.
        Assert.True(overview.Lookup("walk").IsEmpty);
    }
}

/// <summary>WnOmwLexicon opens the WordNet database named by the process-wide WnContext.DictDir.</summary>
[Collection("WnContext")]
public class WnOmwLexiconTests : IDisposable, ILexiconFilePathResolver
{
    private readonly TempDir _dir = new();
    private readonly List<string> _omwPaths = [];

    public void Dispose()
    {
        // DictDir is cleared so later tests in the WnContext collection start without a dictionary
        // folder.
        WnContext.DictDir = null;
        _dir.Dispose();
    }

    /// <summary>
    /// The test class itself is registered as the resolver, handing the lexicon the OMW files it
    /// writes.
    /// </summary>
    public IReadOnlyList<string> GetOmwFilePaths() => _omwPaths;

    [Fact]
    public void WnOmw_LooksUpAForeignWordAndGivesTranslations()
    {
        // One noun synset, after the licence lines.
        var o = $"{WordNetDawgCommonWnTests.Licence.Length:d8}";
        // The only synset starts right after the licence, so its byte offset equals the licence
        // length, written as eight digits; the index line points to that offset.
        _dir.File("wn/data.noun", $"{WordNetDawgCommonWnTests.Licence}{o} 05 n 02 dog 0 domestic_dog 0 000 | a member of the genus Canis; \"the dog barked\"\n");
        _dir.File("wn/index.noun", $"{WordNetDawgCommonWnTests.Licence}dog n 1 0 1 0 {o}\n");
        // DictDir has to be set before the lexicon opens, since WnOmwLexicon reads it from the
        // process-wide WnContext.
        WnContext.DictDir = Path.Combine(_dir.Path, "wn");
        var fs = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path });
        // Both OMW files use the same offset-n id as the WordNet synset, so they attach to it.
        _omwPaths.Add(DisplayOmwTests.WriteOmw(fs, _dir.File("omw/fra.omw"),
            $"# Wolf\tfra\thttp://127.0.0.1/\tCeCILL-C\n{o}-n\tlemma\tchien\n{o}-n\tdef\tanimal domestique\n"));
        _omwPaths.Add(DisplayOmwTests.WriteOmw(fs, _dir.File("omw/jpn.omw"), $"# JWN\tjpn\thttp://127.0.0.1/\tjwn\n{o}-n\tlemma\t犬\n"));
        var ioC = new ServiceCollection().AddSingleton<IFileStore>(fs).AddSingleton<ILexiconFilePathResolver>(this).BuildServiceProvider();

        // Opens the wn folder translating from fr with en as the target.
        using var lexicon = (WnOmwLexicon)new WnOmwLexicon.Factory(ioC, new WordMorphFactory()).OpenLexicon("wn", "fr", ["en"]);
        var entry = lexicon.Lookup("chien", "fra");
        // No English word of the synset is the search word: the head word is the search word.
        Assert.Equal("chien", entry.Hw);
        var synset = entry.PosEntries.Single().SynsetEntries.Single();
        // The underscore in domestic_dog comes out as a space.
        Assert.Equal(["dog", "domestic dog"], synset.Words);
        // OMW entries are keyed by name and language joined with a tab, in the order the files
        // were added.
        Assert.Equal(["Wolf\tfra", "JWN\tjpn"], synset.OmwEntries.Keys);
        Assert.Equal(["chien"], synset.OmwEntries["Wolf\tfra"].Words);
        // A definition ends with a newline.
        Assert.Equal("animal domestique\n", synset.OmwEntries["Wolf\tfra"].Definition);
        Assert.Equal(["犬"], synset.OmwEntries["JWN\tjpn"].Words);

        // A foreign word found in no OMW file gives no entries.
        Assert.Empty(lexicon.Lookup("chat", "fra").PosEntries);
        // English goes to WordNet itself.
        Assert.Equal("dog", lexicon.Lookup("dog", "eng").Hw);
    }
}
