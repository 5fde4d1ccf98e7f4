/*
 * Builds small EPUB archives in a temporary directory from in-memory XML strings, then runs
 * EpubParser over them and checks what it reports. Each test takes a fresh Book() entry set, may
 * alter one entry by string replacement, and zips it with MakeEpub. It then builds a parser whose
 * service provider holds only a FileStore rooted at that directory. Parse yields the book facts,
 * and GetPackageContents reads the package file; GetNaviItems and GetTocItems take the nav or NCX
 * document with the package's spine map. Broken archives are expected to make Parse return false
 * and GetPackageContents return null.
 */
using System.IO.Compression;
using System.Text;
using IxvoNo.Ebook;
using IxvoNo.Ebook.Epub;
using IxvoNo.Internal.File;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

public sealed class EbookTests : IDisposable
{
    /// <summary>
    /// Owned by the test instance and deleted in Dispose; every archive and plain file the tests
    /// write lives under it.
    /// </summary>
    private readonly TempDir _dir = new();
    private readonly IServiceProvider _services;

    /// <summary>
    /// Points readers at OEBPS/content.opf, which is why the content directory is expected to be
    /// "OEBPS" and manifest hrefs resolve relative to it.
    /// </summary>
    private const string Container = """
        <?xml version="1.0"?>
        <container version="1.0" xmlns="urn:oasis:names:tc:opendocument:xmlns:container">
          <rootfiles><rootfile full-path="OEBPS/content.opf" media-type="application/oebps-package+xml"/></rootfiles>
        </container>
        """;

    /// <summary>
    /// The cover href climbs out of the content directory with "../", and Parse is expected to
    /// report it as "images/cover.png". Item c1 carries properties both in the spine and in the
    /// manifest so the two can be checked apart, and the second itemref is non-linear.
    /// </summary>
    private const string Opf = """
        <?xml version="1.0"?>
        <package xmlns="http://www.idpf.org/2007/opf" version="3.0">
          <metadata xmlns:dc="http://purl.org/dc/elements/1.1/">
            <dc:title>Pride and Prejudice</dc:title>
            <dc:creator>Jane Austen</dc:creator>
            <dc:description>A novel.</dc:description>
            <dc:date>1813-01-28</dc:date>
            <dc:publisher>T. Egerton</dc:publisher>
            <dc:identifier>urn:test:1342</dc:identifier>
            <dc:language>en</dc:language>
            <dc:rights>Public domain</dc:rights>
            <meta property="dcterms:modified">2022-06-13T12:53:35Z</meta>
            <meta property="rendition:layout">pre-paginated</meta>
          </metadata>
          <manifest>
            <item id="nav" href="nav.xhtml" media-type="application/xhtml+xml" properties="nav"/>
            <item id="ncx" href="toc.ncx" media-type="application/x-dtbncx+xml"/>
            <item id="cover" href="../images/cover.png" media-type="image/png" properties="cover-image"/>
            <item id="c1" href="text/ch1.xhtml" media-type="application/xhtml+xml" properties="svg"/>
            <item id="c2" href="text/ch2.xhtml" media-type="application/xhtml+xml"/>
          </manifest>
          <spine toc="ncx">
            <itemref idref="c1" properties="page-spread-left"/>
            <itemref idref="c2" linear="no"/>
          </spine>
        </package>
        """;

    /// <summary>
    /// A landmarks nav comes before the toc nav, so the parser must choose the nav by its epub:type
    /// rather than take the first one. The last entry is a span with no link.
    /// </summary>
    private const string Nav = """
        <?xml version="1.0"?>
        <html xmlns="http://www.w3.org/1999/xhtml" xmlns:epub="http://www.idpf.org/2007/ops"><body>
          <nav epub:type="landmarks"><ol><li><a href="text/ch2.xhtml">Not the toc</a></li></ol></nav>
          <nav epub:type="toc"><ol>
            <li><a href="text/ch1.xhtml">Chapter 1</a>
              <ol><li><a href="text/ch2.xhtml#s1">Section 1.1</a></li></ol></li>
            <li><span>Part without link</span></li>
          </ol></nav>
        </body></html>
        """;

    /// <summary>
    /// The last two navPoints have no id, and the last one points back at the first spine document,
    /// which drives the id fallback checked in GetTocItems_BuildsTheNestedNcxToc.
    /// </summary>
    private const string Ncx = """
        <?xml version="1.0"?>
        <ncx xmlns="http://www.daisy.org/z3986/2005/ncx/" version="2005-1"><navMap>
          <navPoint id="p1"><navLabel><text>Chapter 1</text></navLabel><content src="text/ch1.xhtml"/>
            <navPoint id="p1a"><navLabel><text>Section 1.1</text></navLabel><content src="text/ch2.xhtml#s1"/></navPoint>
          </navPoint>
          <navPoint><navLabel><text>Chapter 2</text></navLabel><content src="text/ch2.xhtml"/></navPoint>
          <navPoint><navLabel><text>Start again</text></navLabel><content src="text/ch1.xhtml"/></navPoint>
        </navMap></ncx>
        """;

    /// <summary>
    /// The h1 id "s1" matches the "#s1" fragment used in the nav and NCX, and
    /// LoadXmlAndHtml_ReadEntriesOfTheArchive finds the heading by that id.
    /// </summary>
    private static string Chapter(string title) =>
        $"<?xml version=\"1.0\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>{title}</title></head>" +
        $"<body><h1 id=\"s1\">{title}</h1><p>It is a truth universally acknowledged.</p></body></html>";

    public EbookTests()
    {
        // The parser resolves its file store from this provider, so it is the only registration.
        _services = new ServiceCollection()
            .AddSingleton<IFileStore>(new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions { AppDataRoot = _dir.Path }))
            .BuildServiceProvider();
    }

    public void Dispose() => _dir.Dispose();

    /// <summary>
    /// Writes each entry as UTF-8 text into a new zip at the given name under the temp directory
    /// and returns the full path.
    /// </summary>
    private string MakeEpub(string name, Dictionary<string, string> entries)
    {
        var path = _dir.File(name);
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        foreach (var (entryName, text) in entries)
        {
            // Each writer is disposed before the next entry is created, because a zip opened in
            // Create mode allows only one entry stream open at a time.
            using var w = new StreamWriter(zip.CreateEntry(entryName).Open(), Encoding.UTF8);
            w.Write(text);
        }
        return path;
    }

    /// <summary>
    /// Returns a new dictionary on each call, so a test can replace or remove entries without
    /// affecting the others.
    /// </summary>
    private static Dictionary<string, string> Book() => new()
    {
        ["mimetype"] = "application/epub+zip",
        ["META-INF/container.xml"] = Container,
        ["OEBPS/content.opf"] = Opf,
        ["OEBPS/nav.xhtml"] = Nav,
        ["OEBPS/toc.ncx"] = Ncx,
        ["OEBPS/text/ch1.xhtml"] = Chapter("Chapter 1"),
        ["OEBPS/text/ch2.xhtml"] = Chapter("Chapter 2"),
    };

    private EpubParser Parser(string path) => new(NullLogger<EpubParser>.Instance, _services, path);

    [Fact]
    public void Parse_GivesTheBookFacts()
    {
        var path = MakeEpub("book.epub", Book());

        Assert.True(Parser(path).Parse(out var info));

        // Comparing two arrays reports every mismatched field in one failure instead of stopping
        // at the first.
        Assert.Equal(
            ["Pride and Prejudice", "Jane Austen", "A novel.", "1813-01-28", "T. Egerton", "urn:test:1342", "en",
             "Public domain", "2022-06-13T12:53:35Z", "OEBPS", "images/cover.png", "epub"],
            [info.Title, info.Author, info.Description, info.PubDate, info.Publisher, info.Identifier, info.Language,
             info.Rights, info.ModifiedDate, info.ContentDir, info.CoverPath, info.FileType]);
        Assert.Equal(new FileInfo(path).Length, info.FileSize);
        // FileHash is expected as the lowercase hex MD5 of the whole archive's bytes.
        var md5 = Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(path)));
        Assert.Equal(md5, info.FileHash);
    }

    [Fact]
    public void GetPackageContents_ReadsManifestSpineAndPaths()
    {
        var package = Parser(MakeEpub("book.epub", Book())).GetPackageContents();

        Assert.Equal("pre-paginated", package.MetaData.Layout);
        // Metadata missing from the package comes back as an empty string, not null.
        Assert.Equal("", package.MetaData.Orientation);
        Assert.Equal(5, package.Manifest.Count);
        Assert.Equal("image/png", package.Manifest["cover"].Type);
        // Nav and toc paths carry the "OEBPS/" prefix and are archive-root paths, while spine
        // hrefs stay relative to the content directory.
        Assert.Equal("OEBPS/nav.xhtml", package.NavPath);
        Assert.Equal("OEBPS/toc.ncx", package.TocPath);

        Assert.Equal(["c1", "c2"], package.Spine.Select(s => s.Id));
        var first = package.Spine[0];
        Assert.Equal("text/ch1.xhtml", first.Href);
        Assert.Equal(["page-spread-left"], first.Properties);
        Assert.Equal(["svg"], first.ManifestProperties);
        // The spine is the package root's third child: step 6; the second itemref: step 4.
        Assert.Equal("epubcfi(/6/2[c1])", first.Cfi);
        // CfiBase is the bare step path; Cfi wraps it, so c1's "/6/2[c1]" becomes
        // "epubcfi(/6/2[c1])".
        Assert.Equal("/6/4[c2]", package.Spine[1].CfiBase);
        Assert.Equal("no", package.Spine[1].Linear);
        // The spine map is keyed by the manifest href relative to the content directory.
        Assert.Equal(1, package.SpineIndexByUrl["text/ch2.xhtml"]);
    }

    [Fact]
    public void GetPackageContents_Epub2FindsCoverThroughMetaAndTocThroughSpine()
    {
        var book = Book();
        // Turns the package into version 2, announces the cover through a meta naming item c2, and
        // changes the NCX media type so the toc can only be found through the spine's toc="ncx"
        // attribute.
        book["OEBPS/content.opf"] = Opf
            .Replace("version=\"3.0\"", "version=\"2.0\"")
            .Replace("<dc:title>", "<meta name=\"cover\" content=\"c2\"/><dc:title>")
            .Replace("application/x-dtbncx+xml", "text/xml");
        var package = Parser(MakeEpub("book2.epub", book)).GetPackageContents();

        // In this version 2 package the meta-named item wins over the manifest's cover-image
        // property, and the path is reported from the archive root.
        Assert.Equal("OEBPS/text/ch2.xhtml", package.CoverImagePath);
        Assert.Equal("OEBPS/toc.ncx", package.TocPath);
    }

    [Fact]
    public void GetNaviItems_BuildsTheNestedEpub3Toc()
    {
        var parser = Parser(MakeEpub("book.epub", Book()));
        var package = parser.GetPackageContents();

        var items = parser.GetNaviItems(parser.LoadXml(package.NavPath), package.SpineIndexByUrl, package.Spine);

        // Only the toc nav's top-level entries appear; the landmarks entry is skipped.
        Assert.Equal(["Chapter 1", "Part without link"], items.Select(i => i.Label));
        Assert.Equal("epubcfi(/6/2[c1])", items[0].Cfi);
        var sub = Assert.Single(items[0].TocItems);
        Assert.Equal("Section 1.1", sub.Label);
        Assert.Equal("text/ch2.xhtml#s1", sub.Href);
        // The position comes from the spine map with the "#s1" fragment dropped, while Href keeps
        // the fragment and the CFI is the whole spine item's.
        Assert.Equal(1, sub.SpinePos);
        Assert.Equal("epubcfi(/6/4[c2])", sub.Cfi);
        // An entry without a link points at the first spine item.
        Assert.Equal(0, items[1].SpinePos);
        // A document with no toc nav yields an empty list rather than an error.
        Assert.Empty(parser.GetNaviItems(new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("html")), package.SpineIndexByUrl, package.Spine));
    }

    [Fact]
    public void GetTocItems_BuildsTheNestedNcxToc()
    {
        var parser = Parser(MakeEpub("book.epub", Book()));
        var package = parser.GetPackageContents();

        var items = parser.GetTocItems(parser.LoadXml(package.TocPath), package.SpineIndexByUrl, package.Spine);

        Assert.Equal(["Chapter 1", "Chapter 2", "Start again"], items.Select(i => i.Label));
        var sub = Assert.Single(items[0].TocItems);
        Assert.Equal(("Section 1.1", 1, "epubcfi(/6/4[c2])"), (sub.Label, sub.SpinePos, sub.Cfi));
        // Without an id, an entry past the first spine item takes that item's id; one at the
        // first gets a generated id.
        Assert.Equal("c2", items[1].Id);
        Assert.StartsWith("epubjs-autogen-toc-id-", items[2].Id);

        // An entry whose document is not in the spine gets position 0 and no CFI.
        var book = Book();
        // The match ends in "\"/>", so only the Chapter 2 navPoint is redirected; the "#s1" entry
        // still points at ch2.
        book["OEBPS/toc.ncx"] = Ncx.Replace("text/ch2.xhtml\"/>", "text/notes.xhtml\"/>");
        parser = Parser(MakeEpub("notes.epub", book));
        // The earlier package's toc path and spine map are reused, which holds because this
        // archive keeps the same package file.
        items = parser.GetTocItems(parser.LoadXml(package.TocPath), package.SpineIndexByUrl, package.Spine);
        Assert.Equal(("Chapter 2", 0, ""), (items[1].Label, items[1].SpinePos, items[1].Cfi));
    }

    [Fact]
    public async Task LoadXmlAndHtml_ReadEntriesOfTheArchive()
    {
        var parser = Parser(MakeEpub("book.epub", Book()));

        // Paths given to LoadXml are archive-root paths, including the content directory.
        Assert.Equal("package", parser.LoadXml("OEBPS/content.opf").Root!.Name.LocalName);
        var html = await parser.LoadHtml("OEBPS/text/ch2.xhtml");
        Assert.Equal("Chapter 2", html.GetElementById("s1")!.TextContent);

        // A missing entry gives null from both loaders instead of an exception.
        Assert.Null(parser.LoadXml("OEBPS/missing.xml"));
        Assert.Null(await parser.LoadHtml("OEBPS/missing.xhtml"));
    }

    [Theory]
    [InlineData("not a zip")]
    [InlineData("no package file")]
    [InlineData("no spine")]
    [InlineData("spine id missing from the manifest")]
    public void Parse_FailsOnABrokenFile(string fault)
    {
        var book = Book();
        switch (fault)
        {
            case "no package file": book.Remove("OEBPS/content.opf"); break;
            // Renaming every "spine" to "spline" leaves the package with no spine element at all.
            case "no spine": book["OEBPS/content.opf"] = Opf.Replace("spine", "spline"); break;
            // The second itemref now names an id that the manifest lacks.
            case "spine id missing from the manifest": book["OEBPS/content.opf"] = Opf.Replace("idref=\"c2\"", "idref=\"c9\""); break;
        }
        // For "not a zip" the file holds plain text; every other case is a valid zip with one
        // fault in its package.
        var path = fault == "not a zip" ? _dir.File("broken.epub", "plain text") : MakeEpub("broken.epub", book);

        var parser = Parser(path);
        // Failure is signalled by the return value and a null info, not by an exception.
        Assert.False(parser.Parse(out var info));
        Assert.Null(info);
        Assert.Null(parser.GetPackageContents());
    }
}
