/*
 * Reads an ePUB as a ZIP archive through an IFileStore taken from the service provider, reopening
 * the file for every read. Parse calls GetPackageContents, which takes the package path from
 * META-INF/container.xml and then reads that package file's metadata, manifest and spine, caching
 * the result; Parse then hashes the whole file with MD5 and reads its length to build an
 * EbookInfo. Each spine item gets its index and a CFI, and a map from href to index is built from
 * them. GetNaviItems and GetTocItems use that map and the spine to turn an EPUB 3 nav document or
 * an NCX document into nested items. LoadXml and LoadHtml open single entries; most read failures
 * are logged and become null, while CalcEpubFileHash rethrows.
 */
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.Exceptions;
using IxvoNo.Internal.File;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace IxvoNo.Ebook.Epub
{
    /// <summary>
    /// Представляет собой алгоритм парсинга ePUB-файла и извлечения из него разного рода данных о книге.
    /// </summary>
    public class EpubParser : IEbookfileParser
    {
        private readonly ILogger _logger;


        /// <summary>
        /// Конструктор класс.
        /// </summary>
        /// <param name="logger">Объект для записи информации в лог.</param>
        /// <param name="ioC">Раствор зависимостей для открытия файла (файл может быть в менеджере временных файлов).</param>
        /// <param name="epubFilePath">Файл, в котором находятся epub-файл.</param>
        public EpubParser(ILogger<EpubParser> logger, IServiceProvider ioC, string epubFilePath)
        {
            _logger = logger;
            // The provider is kept instead of the store, so every read below resolves IFileStore
            // again and opens its own stream.
            IoC = ioC;
            FilePath = epubFilePath;
        }
        /// <summary>
        /// Раствор зависимостей, в котором может находится файл, подлежащий парсингу.
        /// </summary>
        public IServiceProvider IoC { get; }

        /// <summary>
        /// Файл, в котором находятся epub-файл.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// Парсинг файла
        /// </summary>
        public bool Parse(out IEbookInfo ebookInfo)
        {
            // After the first successful call this returns the cached package; null means
            // container.xml or the package file could not be read, and Parse then reports false
            // with null info.
            var package = GetPackageContents();
            if (package == null)
            {
                ebookInfo = null;
                return false;
            }

            // Reads the whole file through a separate stream; an exception it rethrows leaves
            // Parse instead of turning into a false result.
            var epubHash = CalcEpubFileHash(FilePath);

            long fileSize;
            try
            {
                // Opened a further time only to read Length.
                using var epubStream = IoC.GetRequiredService<IFileStore>().OpenRead(FilePath);
                fileSize = epubStream.Length;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error reading epub file");
                ebookInfo = null;
                return false;
            }


            // Title falls back to empty here; the other metadata strings already come back as
            // empty from ParseMetaData when their tag is missing. ContentDir is the package file's
            // directory inside the archive, and CoverPath is already prefixed with it.
            ebookInfo = new EbookInfo()
            {
                Title = package.MetaData?.BookTitle ?? string.Empty,
                Author = package.MetaData?.Creator,
                Description = package.MetaData?.Description,
                PubDate = package.MetaData?.PubDate,
                Publisher = package.MetaData?.Publisher,
                Identifier = package.MetaData?.Identifier,
                Language = package.MetaData?.Language,
                Rights = package.MetaData?.Rights,
                ModifiedDate = package.MetaData?.ModifiedDate,
                ContentDir = package.PackageDir,
                CoverPath = package.CoverImagePath,
                FileType = "epub",
                FileSize = fileSize,
                FileHash = epubHash,
            };

            return true;
        }

        /// <summary>
        /// Маленький обход о того, что доступ к дочерним элементам XElement (как и к дочерним элемента XML) реализован в LINQ-версии посредством протяжки лайф-линка, размазанного по всему классу.
        /// </summary>
        /// <param name="element">Элемент XML-файла.</param>
        /// <param name="tag">Имя тега.</param>
        /// <param name="predicate">Условие выбора элемента</param>
        /// <returns>Найденный элемент или null </returns>
        private XElement QueryChildElement(XElement element, string tag, Func<XElement, bool> predicate)
        {
            // Only direct children whose name is in the parent's own namespace are searched, and
            // the first one that matches the predicate is returned, or null.
            var ns = element.Name.Namespace;
            var elements = element.Elements(ns + tag);
            return elements.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Маленький обход о того, что доступ к дочерним элементам XElement (как и к дочерним элемента XML) реализован в LINQ-версии посредством протяжки лайф-линка, размазанного по всему классу.
        /// </summary>
        /// <param name="element">Элемент XML-файла.</param>
        /// <param name="tag">Имя тега, который ищем.</param>
        /// <param name="attr">Имя атрибута.</param>
        /// <param name="attrValue">Значение атрибута.</param>
        /// <returns>Элемент.</returns>
        private XElement QueryChildElementByAttr(XElement element, string tag, string attr, string attrValue)
        {
            // A null value returns null at once, so callers can chain lookups such as the cover id
            // without checking each step for null.
            if (attrValue == null)
            {
                return null;
            }

            return QueryChildElement(
                element,
                tag,
                item =>
                {
                    // The match is exact and case-sensitive with no trimming, so an attribute of "
                    // nav" would not equal "nav".
                    var value = item.Attribute(attr)?.Value;
                    return value != null && value == attrValue;
                });
        }


        /// <summary>
        /// Извлечь контент силами GetPackageContents
        /// </summary>
        public EpubPackage GetPackageContents()
        {
            // Only a non-null result is cached, so after a failure each call reopens and reparses
            // the file.
            if (_package != null)
            {
                return _package;
            }

            // The container only supplies the package file's full path inside the archive.
            var container = ParseContainerFile();
            _package = container != null
                ? ParsePackageFile(container.FullPath)
                : null;
            return _package;
        }

        private EpubPackage _package;

        /// <summary>
        /// Собственно, парсинг контейнера 
        /// </summary>
        /// <returns>Контейнер, либо null </returns>
        private EpubContainer ParseContainerFile()
        {
            try
            {
                // Открывает epub-файл
                using var epubStream = IoC.GetRequiredService<IFileStore>().OpenRead(FilePath);
                // Получает поток данных из ZIP-файла
                using var containerStream = GetFileStreamFromZipFile("META-INF/container.xml", epubStream);
                // Парсит XML-файл
                var root = XDocument.Load(containerStream).Root;
                var ns = root.Name.Namespace;
                // Only the first rootfile is used. First throws when there is none, and a missing
                // container.xml makes Load fail on a null stream; both land in the catch and yield
                // null.
                var rootfile = root.Descendants(ns + "rootfile").First();
                return new EpubContainer
                {
                    FullPath = (string)rootfile.Attribute("full-path"),
                    MediaType = (string)rootfile.Attribute("media-type"),
                };
            }
            catch (Exception ex)
            {
                // Logged only as a warning; the caller sees just the null.
                _logger.LogWarning("{Error}", ex.ToLongString());
                return null;
            }
        }

        /// <summary>
        /// Интересующие нас операции в ZIP-файлах сводятся к вылавливанию определенных файлов из ePUB-файла. 
        /// Данный метод обеспечивает "расшаманивание" ePUB-файла, как ZIP-файла и получения из него потока данных на чтение некоторого файла-сущности.
        /// </summary>
        /// <param name="entryPath">Файл-сущность для извлечения.</param>
        /// <param name="epubStream">Поток данных на чтения для epub-файла</param>
        /// <returns></returns>
        private Stream GetFileStreamFromZipFile(string entryPath, Stream epubStream)
        {
            try
            {
                // The archive is opened over the caller's stream and not disposed here, and the
                // returned entry stream reads through it, so the caller must keep epubStream open
                // until it is done with the entry; callers declare epubStream first so the using
                // declarations dispose it last.
                var zip = new ZipArchive(epubStream);

                // The entry name must match the full path inside the archive exactly; a missing
                // entry gives null instead of an exception.
                var entry = zip.GetEntry(entryPath);
                return entry?.Open();
            }
            catch (Exception ex)
            {
                _logger.LogError("GetFileStreamFromZipFile('{EntryPath}') in '{FilePath}') failed: {Error}",
                    entryPath, FilePath, ex.ToLongString());
                // Rethrown after logging so the caller's own catch decides the result.
                throw;
            }
        }


        /// <summary>
        /// Собственно, парсинг пакетного файла
        /// </summary>
        /// <param name="packagePath">Путь на пакетный файл.</param>
        private EpubPackage ParsePackageFile(string packagePath)
        {
            // Null when the rootfile had no full-path attribute.
            if (packagePath == null)
            {
                return null;
            }

            try
            {
                // Открывает epub-файл
                using var epubStream = IoC.GetRequiredService<IFileStore>().OpenRead(FilePath);
                // Получает поток данных из ZIP-файла
                using var packageStream = GetFileStreamFromZipFile(packagePath, epubStream);

                // A missing package entry returns null without logging.
                if (packageStream == null)
                {
                    return null;
                }

                // Парсит XML-файл.
                var root = XDocument.Load(packageStream).Root;
                if (root == null)
                {
                    return null;
                }

                var ns = root.Name.Namespace;

                // Metadata is optional because ParseMetaData turns a null element into an empty
                // object, whereas manifest and spine below are required.
                var metadataElem = root.Element(ns + "metadata");
                var metadata = ParseMetaData(metadataElem);

                var manifestElem = root.Element(ns + "manifest");
                if (manifestElem == null)
                {
                    _logger.LogWarning("{Element} not found", ns + "manifest");
                    return null;
                }

                var manifest = ParseManifest(manifestElem);

                var spineElem = root.Element(ns + "spine");
                if (spineElem == null)
                {
                    _logger.LogWarning("{Element} not found", ns + "spine");
                    return null;
                }

                var spine = ParseSpine(spineElem, manifest);
                // Keys are manifest hrefs relative to the package directory, for example
                // "text/ch1.xhtml" mapped to 0; if two spine items share an href, the later index
                // wins.
                var spineIndexByUrl = new Dictionary<string, int>();
                foreach (var spineItem in spine)
                {
                    spineIndexByUrl[spineItem.Href] = spineItem.Index;
                }

                // В packageDir - содержится путь относительно корня, где лежит пакетный файл (и прочая контентная информация).
                var packageDir = Path.GetDirectoryName(
                    Path.Combine(packagePath.Split('/')));

                // Thrown only when no directory can be derived; the catch below turns it into a
                // null package.
                if (packageDir == null)
                {
                    throw new InvalidOperationException();
                }

                // Nav and toc hrefs are found on the raw manifest element and then prefixed with
                // packageDir, so they become full archive paths usable with LoadXml.
                var navPath = GetFullPath(packageDir, FindNavPath(manifestElem));
                var tocPath = GetFullPath(packageDir, FindTocPath(manifestElem, spineElem));
                var coverPath = GetFullPath(packageDir, FindCoverImagePath(root));
                return new EpubPackage
                {
                    MetaData = metadata,
                    Manifest = manifest,
                    Spine = spine,
                    PackageDir = packageDir,
                    TocPath = tocPath,
                    NavPath = navPath,
                    CoverImagePath = coverPath,
                    SpineIndexByUrl = spineIndexByUrl,
                };
            }
            catch (Exception ex)
            {
                // Every failure here, including a spine idref with no manifest item, ends as a
                // logged warning and a null package.
                _logger.LogWarning("{Error}", ex.ToLongString());
                return null;
            }
        }

        private static string GetFullPath(string packageDir, string pathInPackage)
        {
            // Null or empty paths pass through unchanged, so a missing nav, toc or cover stays
            // missing instead of becoming the bare package directory.
            if (string.IsNullOrEmpty(pathInPackage))
            {
                return pathInPackage;
            }

            return PathExt.ToUnixPath(PathExt.Combine(new[] { packageDir, pathInPackage }));
        }

        private string FindNavPath(XElement manifestNode)
        {
            // The whole properties value must be "nav" after trimming, so an item with several
            // tokens such as "nav scripted" is not found.
            bool ValidNavItem(XElement item)
            {
                var value = item.Attribute("properties")?.Value;
                return value != null && value.Trim() == "nav";
            }

            return QueryChildElement(manifestNode, "item", ValidNavItem)?
                .Attribute("href")?.Value;
        }

        private string FindTocPath(XElement manifestNode, XElement spineNode)
        {
            // The NCX is found first by its media type; only when no item has that type is the
            // spine's toc attribute used as a manifest id.
            var tocItem = QueryChildElementByAttr(manifestNode, "item", "media-type", "application/x-dtbncx+xml");

            if (tocItem == null)
            {
                var tocAttr = spineNode.Attribute("toc")?.Value;
                if (tocAttr != null)
                {
                    tocItem = QueryChildElementByAttr(manifestNode, "item", "id", tocAttr);
                }
            }

            return tocItem?.Attribute("href")?.Value;
        }

        private string FindCoverImagePath(XElement root)
        {
            string coverHref;
            var ns = root.Name.Namespace;
            var manifestNode = root.Element(ns + "manifest");
            if (manifestNode == null)
            {
                return null;
            }

            // Only a version of exactly "2.0" uses the meta/cover route; any other value, or no
            // version attribute, looks for the cover-image property.
            if (root.Attribute("version")?.Value == "2.0")
            {
                var metadataNode = root.Element(ns + "metadata");
                if (metadataNode == null)
                {
                    return null;
                }

                // For example, a meta with name "cover" and content "img1" leads to the manifest
                // item with id "img1", and that item's href is returned.
                var coverMetaElem = QueryChildElementByAttr(metadataNode, "meta", "name", "cover");
                var coverItemid = coverMetaElem?.Attribute("content")?.Value;
                coverHref = QueryChildElementByAttr(manifestNode, "item", "id", coverItemid)?.Attribute("href")?.Value;
            }
            else
            {
                // The properties value must be exactly "cover-image", with no other tokens.
                coverHref = QueryChildElementByAttr(manifestNode, "item", "properties", "cover-image")?.Attribute("href")?.Value;
            }

            return coverHref;
        }

        private EpubMetaData ParseMetaData(XElement metaDataElem)
        {
            // An empty object instead of null lets Parse read its fields without further checks.
            if (metaDataElem == null)
            {
                return new EpubMetaData();
            }

            // Title, creator and the other text fields are matched by local name only, so any
            // namespace prefix is accepted, and only the first of each counts; with two creators
            // only the first is kept. The meta lookups must share the metadata element's namespace
            // and match their property value exactly.
            return new EpubMetaData
            {
                BookTitle = GetChildElementTextWithoutNs(metaDataElem, "title"),
                Creator = GetChildElementTextWithoutNs(metaDataElem, "creator"),
                Description = GetChildElementTextWithoutNs(metaDataElem, "description"),
                PubDate = GetChildElementTextWithoutNs(metaDataElem, "date"),
                Publisher = GetChildElementTextWithoutNs(metaDataElem, "publisher"),
                Identifier = GetChildElementTextWithoutNs(metaDataElem, "identifier"),
                Language = GetChildElementTextWithoutNs(metaDataElem, "language"),
                Rights = GetChildElementTextWithoutNs(metaDataElem, "rights"),
                ModifiedDate = QueryChildTextByTagAndAttr(metaDataElem, "meta", "property", "dcterms:modified"),
                Layout = QueryChildTextByTagAndAttr(metaDataElem, "meta", "property", "rendition:layout"),
                Orientation =
                    QueryChildTextByTagAndAttr(metaDataElem, "meta", "property", "rendition:orientation"),
                Spread = QueryChildTextByTagAndAttr(metaDataElem, "meta", "property", "rendition:spread"),
            };
        }

        private string GetChildElementTextWithoutNs(XElement element, string tag)
        {
            // Only direct children are checked, and Value joins the text of all descendants of the
            // first match.
            var child = element.Elements()
                .Where(el => el.Name.LocalName == tag)
                .FirstOrDefault();
            return child?.Value ?? string.Empty;
        }

        private string QueryChildTextByTagAndAttr(XElement element, string tagName, string attrName, string attrValue)
        {
            // A missing element gives an empty string, never null.
            var item = QueryChildElementByAttr(element, tagName, attrName, attrValue);
            return item?.Value ?? string.Empty;
        }


        private IReadOnlyDictionary<string, IEbookfileManifestItem> ParseManifest(XElement manifestElem)
        {
            var result = new Dictionary<string, IEbookfileManifestItem>();
            var ns = manifestElem.Name.Namespace;
            foreach (var item in manifestElem.Elements(ns + "item"))
            {
                // Items without an id are skipped, a repeated id overwrites the earlier entry, and
                // missing href, media-type or properties become empty strings.
                var id = item.Attribute("id")?.Value;
                if (id != null)
                {
                    var href = item.Attribute("href")?.Value ?? string.Empty;
                    var type = item.Attribute("media-type")?.Value ?? string.Empty;
                    var value = item.Attribute("properties")?.Value ?? string.Empty;
                    result[id] = new EpubManifestItem()
                    {
                        Href = href,
                        Type = type,
                        Properties = value,
                    };
                }
            }
            return result;
        }


        IReadOnlyList<EpubSpineItem> ParseSpine(XElement spineElem, IReadOnlyDictionary<string, IEbookfileManifestItem> manifest)
        {
            var ns = spineElem.Name.Namespace;
            var itemrefs = spineElem.Elements(ns + "itemref");
            // The number of sibling elements before the spine in the package root is passed to the
            // CFI generator as the document position.
            var docIndex = spineElem.ElementsBeforeSelf().Count();
            var epubCfi = new EpubCfi();

            var spine = new List<EpubSpineItem>();
            // Only itemrefs with an idref advance this counter, so Index runs 0, 1, 2 and so on
            // and always equals the item's position in the list; GetNaviItems and GetTocItems rely
            // on this when they index bookSpine.
            int secNum = 0;
            foreach (var item in itemrefs)
            {
                var id = item.Attribute("idref")?.Value;
                if (id != null)
                {
                    var cfiBase = epubCfi.GenerateChapterComponent(docIndex, secNum, id);
                    var properties = item.Attribute("properties")?.Value ?? string.Empty;
                    // Split on single spaces, so doubled spaces leave empty tokens in the array.
                    var propertiesArr = properties.Length > 0 ? properties.Split(' ') : [];
                    // An idref with no manifest entry makes this indexer throw
                    // KeyNotFoundException, which ParsePackageFile catches, so the whole package
                    // becomes null.
                    var manifestProps = manifest[id].Properties ?? string.Empty;
                    var manifestPropsArr = manifestProps.Length > 0 ? manifestProps.Split(' ') : [];

                    var spineItem = new EpubSpineItem()
                    {
                        Id = id,
                        Linear = item.Attribute("linear")?.Value ?? string.Empty,
                        Properties = propertiesArr,
                        ManifestProperties = manifestPropsArr,
                        Href = manifest[id].Href ?? string.Empty,
                        Index = secNum,
                        CfiBase = cfiBase,
                        Cfi = "epubcfi(" + cfiBase + ")",
                    };
                    spine.Add(spineItem);

                    secNum++;
                }
            }

            return spine;
        }


        /// <summary>
        /// Метод позволяет вычислить MD5-хеш epub-файла с целью его идентфиикации.
        /// </summary>
        /// <param name="epubFilePath">Путь на epub-файл.</param>
        /// <returns>Вычисленный MD5-хеш</returns>
        private string CalcEpubFileHash(string epubFilePath)
        {
            // The whole file is hashed, so identical bytes give the same value whatever the file
            // name.
            using var algorithm = MD5.Create();
            byte[] hash;
            try
            {
                using var stream = IoC.GetRequiredService<IFileStore>().OpenRead(epubFilePath);
                hash = algorithm.ComputeHash(stream);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error computing epub file hash");
                throw;
            }

            // The 16 MD5 bytes become 32 lowercase hex characters.
            return ToLowerHexString(hash);
        }



        public List<EpubNaviItem> GetNaviItems(XDocument navDoc, IReadOnlyDictionary<string, int> spineIndexByUrl, IReadOnlyList<IEbookfileSpineItem> bookSpine)
        {
            var root = Check.NotNull(navDoc, nameof(navDoc)).Root;
            // A document without a root, or below without a toc nav, yields an empty list instead
            // of null.
            if (root == null)
            {
                _logger.LogWarning("No Root found");
                return new List<EpubNaviItem>();
            }

            // Matches a type attribute in any namespace, which is how epub:type="toc" is found.
            var navElement = QueryTocItemInNav(root);
            if (navElement == null)
            {
                return new List<EpubNaviItem>();
            }

            // Calls the private overload, which recurses through the nested lists.
            return GetNaviItems(navElement, spineIndexByUrl, bookSpine);
        }

        private XElement QueryTocItemInNav(XElement root)
        {
            var ns = root.Name.Namespace;
            // Only nav elements in the root's namespace are searched, and the first toc nav in
            // document order is used.
            return root.Descendants(ns + "nav")
                       .Where(el => el.Attributes()
                                      .Where(attr => attr.Name.LocalName == "type" && attr.Value == "toc")
                                      .Any())
                       .FirstOrDefault();
        }


        private List<EpubNaviItem> GetNaviItems(XElement navElem, IReadOnlyDictionary<string, int> spineIndexByUrl, IReadOnlyList<IEbookfileSpineItem> bookSpine)
        {
            var result = new List<EpubNaviItem>();
            // Null when this element has no direct ol child; this also ends the recursion for leaf
            // entries.
            var liItems = QueryLiItemInNav(navElem);
            if (liItems != null)
            {
                var ns = navElem.Name.Namespace;
                foreach (var li in liItems)
                {
                    // A span is accepted as an entry with no href, so it keeps an empty href and
                    // its label.
                    var a = li.Element(ns + "a") ?? li.Element(ns + "span");
                    if (a != null)
                    {
                        var href = a.Attribute("href")?.Value ?? string.Empty;
                        var label = a.Value;

                        // The fragment is dropped before the lookup: "ch1.xhtml#sec2" looks up
                        // "ch1.xhtml".
                        var docHref = href.Split('#')[0];

                        int spinePosInt;
                        // An href missing from the map falls back to 0, so the entry points at the
                        // first spine item and takes its CFI; GetTocItem instead leaves the CFI
                        // empty in that case.
                        spinePosInt = spineIndexByUrl.TryGetValue(docHref, out var spinePos) ? spinePos : 0;


                        // The range check keeps an empty spine from being indexed and leaves the
                        // CFI empty.
                        var spineItem = spinePosInt >= 0 && spinePosInt < bookSpine.Count
                            ? bookSpine[spinePosInt] : null;

                        var cfi = spineItem != null ? spineItem.Cfi : string.Empty;

                        // Recursing on the li finds a nested ol under it; an li without one gives
                        // an empty child list.
                        var naviItems = GetNaviItems(li, spineIndexByUrl, bookSpine);

                        result.Add(new EpubNaviItem()
                        {
                            Href = href,
                            Label = label,
                            SpinePos = spinePosInt,
                            RealSubitems = naviItems,
                            Cfi = cfi,
                        });
                    }
                }
            }
            return result;
        }

        private IList<XElement> QueryLiItemInNav(XElement navElem)
        {
            // Elements are matched by local name only, and only the first ol is read.
            var ol = navElem.Elements()
                .Where(el => el.Name.LocalName == "ol")
                .FirstOrDefault();

            if (ol != null)
            {
                return ol.Elements()
                    .Where(el => el.Name.LocalName == "li")
                    .ToList();
            }
            else
            {
                return null;
            }

        }

        public IReadOnlyList<EpubTocItem> GetTocItems(XDocument tocDoc, IReadOnlyDictionary<string, int> spineIndexByUrl, IReadOnlyList<IEbookfileSpineItem> bookSpine)
        {
            var result = new List<EpubTocItem>();

            // A null document or root gives an empty list.
            if (tocDoc?.Root != null)
            {
                var root = tocDoc.Root;
                var ns = root.Name.Namespace;
                // Descendants come in document order, so every parent navPoint is handled before
                // the navPoints nested in it.
                var navPoints = root.Descendants(ns + "navPoint").ToArray();
                var parsedIds = new Dictionary<string, EpubTocItem>();

                foreach (var point in navPoints)
                {
                    var epubTocItem = GetTocItem(point, spineIndexByUrl, bookSpine);
                    // NavPoints that GetTocItem rejects are left out entirely.
                    if (epubTocItem?.Id != null)
                    {
                        parsedIds[epubTocItem.Id] = epubTocItem;
                        // Only navPoints sitting directly under a navPoint have a Parent; all
                        // others become top-level entries.
                        if (epubTocItem.Parent == null)
                        {
                            result.Add(epubTocItem);
                        }
                        else
                        {
                            // GetTocItem writes generated ids back onto the navPoint, so a child
                            // whose parent had no id still reads that generated id here and finds
                            // the parent.
                            parsedIds[epubTocItem.Parent].RealSubitems.Add(epubTocItem);
                        }
                    }
                }

            }
            return result;
        }

        private EpubTocItem GetTocItem(XElement item, IReadOnlyDictionary<string, int> spineIndexByUrl, IReadOnlyList<IEbookfileSpineItem> bookSpine)
        {
            var ns = item.Name.Namespace;
            var contentElement = item.Element(ns + "content");
            var labelElement = item.Element(ns + "navLabel");
            var contentSrc = (string)contentElement?.Attribute("src");
            // A navPoint needs both content with a src and a navLabel; otherwise it is skipped.
            if (contentElement == null || labelElement == null || contentSrc == null)
            {
                return null;
            }

            var label = GetChildElementTextWithoutNs(labelElement, "text");

            // As in the nav case, "ch1.xhtml#p3" is looked up as "ch1.xhtml".
            var docHref = contentSrc.Split('#')[0];
            // A navPoint whose target is not in the spine gets position 0 and no spine item, so
            // its CFI stays empty.
            var found = spineIndexByUrl.TryGetValue(docHref, out var spinePos);
            var spineObject = found ? bookSpine[spinePos] : null;

            var subitems = new List<EpubTocItem>();
            var spineCfi = spineObject != null ? spineObject.Cfi : "";
            var itemId = item.Attribute("id")?.Value;

            // When a navPoint has no id, a nonzero spine position borrows that spine item's id. A
            // target missing from the spine leaves spinePos at 0, so it gets a generated id, and
            // so does a target that really is spine item 0.
            if (itemId == null)
            {
                if (spinePos != 0)
                {
                    spineObject = bookSpine[spinePos];
                    itemId = spineObject.Id;
                    spineCfi = spineObject.Cfi;
                }
                else
                {
                    // We take the approach used by epub.js and just generate a unique
                    // id if one does not exist.
                    itemId = "epubjs-autogen-toc-id-" + Guid.NewGuid().ToString();
                    // The generated id is written into the caller's XDocument, so children see it
                    // as their Parent and a later call on the same document reuses it.
                    item.SetAttributeValue("id", itemId);
                }
            }

            string parentId = null;
            XElement parent = item.Parent;
            // Only an immediately enclosing navPoint counts as the parent; top-level navPoints sit
            // under navMap and get none.
            if (parent != null && parent.Name.LocalName == "navPoint")
            {
                parentId = parent.Attribute("id")?.Value;
            }

            return new EpubTocItem
            {
                Id = itemId,
                Href = contentSrc,
                Label = label,
                SpinePos = spinePos,
                RealSubitems = subitems,
                Parent = parentId,
                Cfi = spineCfi
            };
        }

        public XDocument LoadXml(string pathInEpubFile)
        {
            try
            {
                // Открывает epub-файл
                using var epubStream = IoC.GetRequiredService<IFileStore>().OpenRead(FilePath);
                // Получает поток данных из ZIP-файла
                using var entryStream = GetFileStreamFromZipFile(pathInEpubFile, epubStream);
                // The path is a full archive path such as TocPath; a missing entry gives null, and
                // a parse error is logged and gives null too.
                return entryStream != null ? XDocument.Load(entryStream) : null;
            }
            catch (Exception ex)
            {
                _logger.LogWarning("{Error}", ex.ToLongString());
                return null;
            }
        }

        public async Task<IHtmlDocument> LoadHtml(string pathInEpubFile)
        {
            try
            {
                // A default AngleSharp parser is created for each call.
                var parser = new HtmlParser();

                // Открывает epub-файл
                using var epubStream = IoC.GetRequiredService<IFileStore>().OpenRead(FilePath);
                // Получает поток данных из ZIP-файла
                using var entryStream = GetFileStreamFromZipFile(pathInEpubFile, epubStream);
                if (entryStream == null)
                {
                    return null;
                }

                _logger.LogDebug("Begin parsing '{PathInEpubFile}'. If there are many System.ArgumentExceptions, just ignore them", pathInEpubFile);
                // The await stays inside the using scope, so both streams remain open until
                // parsing has finished.
                var result = await parser.ParseDocumentAsync(entryStream);
                _logger.LogDebug("End parsing '{PathInEpubFile}'", pathInEpubFile);

                return result;
            }
            catch (Exception ex)
            {
                _logger.LogWarning("{Error}", ex.ToLongString());
                return null;
            }
        }

        internal static string ToLowerHexString(byte[] bytes)
        {
            // Null input gives null instead of an empty string.
            if (bytes == null)
            {
                return null;
            }

            var sb = new StringBuilder();
            foreach (var t in bytes)
            {
                // Each byte becomes two lowercase hex digits, so 0x0A gives "0a".
                sb.Append($"{t:x2}");
            }

            return sb.ToString();
        }

    }

}
