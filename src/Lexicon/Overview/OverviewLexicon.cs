/*
 * Opens up to eight optional dictionary sources from the file store and merges their data for one
 * search string into a single entry. Open tries each source in turn, records one status per source
 * whether or not it opened, and keeps every opened source for disposal. Lookup queries LiteLemma
 * first, and its headword key then drives the next six sources, while CeDict always uses the raw
 * search string. Each source is guarded separately, so a missing file or failing lookup only
 * leaves its part of the entry null and logs a message. After Dispose, Lookup returns entries
 * holding only the search string.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using IxvoNo.Common;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Overview;

/// <summary>
/// Instances come only from Open, as the constructor is private.
/// </summary>
public class OverviewLexicon : IDisposable
{
    private readonly ILogger _logger;
    /// <summary>
    /// Holds each opened source in opening order; an item is added only after OpenLexicon or Create
    /// has returned, so a source that failed to open is never here.
    /// </summary>
    private readonly List<IDisposable> _disposables = new();
    /// <summary>
    /// Open fills this with eight statuses in a fixed order, LiteLemma through CeDict; Dispose
    /// leaves it intact.
    /// </summary>
    private readonly List<OverviewSourceStatus> _sourceStatuses = new();

    /// <summary>
    /// Each source field stays null when its file is absent or failed to open, and Lookup skips
    /// null sources.
    /// </summary>
    private ILiteLemmaLexicon? _liteLemma;
    private ILemmaLexicon<LemmaEntity>? _relatives;
    private ILemmaLexicon<LemmaEntity>? _inflections;
    private ILemmaLexicon<LemmaEntity>? _engCmn;
    private ILemmaLexicon<LemmaEntity>? _engEng;
    private ILemmaLexicon<LemmaEntity>? _engCmnAuth;
    private IExsLexicon? _webExs;
    private ISimpleLexiconReader? _ceDict;

    public IReadOnlyList<OverviewSourceStatus> SourceStatuses => _sourceStatuses;

    private OverviewLexicon(ILogger logger) => _logger = logger;

    public static OverviewLexicon Open(IServiceProvider serviceProvider)
    {
        // Uses the registered logger factory when there is one, else a null logger, so no logging
        // registration is needed.
        var logger = serviceProvider.GetService<ILoggerFactory>()
                         ?.CreateLogger<OverviewLexicon>()
                     ?? NullLogger<OverviewLexicon>.Instance;

        var lexicon = new OverviewLexicon(logger);
        // This is the one required service outside the per-source guards: if no IFileStore is
        // registered, Open throws before any source is tried.
        var fileStore = serviceProvider.GetRequiredService<IFileStore>();

        // LiteLemma
        lexicon.RecordOpen("LiteLemma", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("LiteLemma", IxvoNoDataPath.LiteLemmaLexiconFilePath, fileStore,
                path =>
                {
                    // Resolving IWordMorphFactory happens inside TryOpen's guard, so a missing
                    // registration only marks LiteLemma unavailable and logs a warning.
                    var factory = new LiteLemmaDsLexiconFactory(serviceProvider,
                        serviceProvider.GetRequiredService<IWordMorphFactory>());
                    var db = factory.OpenLexicon(path, "en", "zh");
                    lexicon._liteLemma = db;
                    lexicon._disposables.Add(db);
                }));

        // Relatives
        lexicon.RecordOpen("Relatives", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("Relatives", IxvoNoDataPath.ErEngRelativeFilePath, fileStore,
                path =>
                {
                    var factory = new LemmaDsLexiconFactory(serviceProvider);
                    var db = factory.OpenLexicon(path);
                    lexicon._relatives = db;
                    lexicon._disposables.Add(db);
                }));

        // Inflections
        lexicon.RecordOpen("Inflections", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("Inflections", IxvoNoDataPath.ErEngInflectionFilePath, fileStore,
                path =>
                {
                    var factory = new LemmaDsLexiconFactory(serviceProvider);
                    var db = factory.OpenLexicon(path);
                    lexicon._inflections = db;
                    lexicon._disposables.Add(db);
                }));

        // EngCmn
        lexicon.RecordOpen("EngCmn", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("EngCmn", IxvoNoDataPath.ErEngCmnFilePath, fileStore,
                path =>
                {
                    var factory = new LemmaDsLexiconFactory(serviceProvider);
                    var db = factory.OpenLexicon(path);
                    lexicon._engCmn = db;
                    lexicon._disposables.Add(db);
                }));

        // EngEng
        lexicon.RecordOpen("EngEng", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("EngEng", IxvoNoDataPath.ErEngEngFilePath, fileStore,
                path =>
                {
                    var factory = new LemmaDsLexiconFactory(serviceProvider);
                    var db = factory.OpenLexicon(path);
                    lexicon._engEng = db;
                    lexicon._disposables.Add(db);
                }));

        // EngCmnAuth
        lexicon.RecordOpen("EngCmnAuth", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("EngCmnAuth", IxvoNoDataPath.ErEngCmnAuthFilePath, fileStore,
                path =>
                {
                    var factory = new LemmaDsLexiconFactory(serviceProvider);
                    var db = factory.OpenLexicon(path);
                    lexicon._engCmnAuth = db;
                    lexicon._disposables.Add(db);
                }));

        // WebExs
        lexicon.RecordOpen("WebExs", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("WebExs", IxvoNoDataPath.EnZhWebExsFilePath, fileStore,
                path =>
                {
                    // WebExs is built through Create rather than OpenLexicon but is tracked and
                    // disposed like the others.
                    var factory = new ExsLexiconFactory(serviceProvider);
                    var db = factory.Create(path);
                    lexicon._webExs = db;
                    lexicon._disposables.Add(db);
                }));

        // CeDict
        lexicon.RecordOpen("CeDict", "IxvoNo.Data.Lexicons",
            lexicon.TryOpen("CeDict", IxvoNoDataPath.CeDictFilePath, fileStore,
                path =>
                {
                    // CeDict is read from the file, not a memory copy, and gets its own typed
                    // logger, falling back to a null logger when none is registered.
                    var readerLogger = serviceProvider.GetService<ILogger<TextLexiconReader>>()
                                       ?? NullLogger<TextLexiconReader>.Instance;
                    var factory = new TextLexiconFactory(fileStore, readerLogger);
                    var db = factory.OpenLexicon(path, useMemStream: false);
                    lexicon._ceDict = db;
                    lexicon._disposables.Add(db);
                }));

        // The result is returned even when no source opened; SourceStatuses shows which ones did.
        return lexicon;
    }

    /// <summary>
    /// Perform a learner lookup combining all available data sources for the lemma.
    /// </summary>
    public OverviewLexiconEntry Lookup(string searchString)
    {
        // SearchString is kept unchanged on the entry, and TitleLemma falls back to it when
        // LiteLemma finds nothing.
        var entry = new OverviewLexiconEntry { SearchString = searchString };
        // Starts as the raw search string and is replaced by LiteLemma's Key when that lookup
        // finds an entity, so if LookupWithMorph maps an inflected form to its lemma, Relatives
        // through WebExs query the lemma key instead.
        string effectiveKey = searchString;

        // LiteLemma lookup with morph fallback
        if (_liteLemma != null)
        {
            try
            {
                var liteResult = _liteLemma.LookupWithMorph(searchString);
                if (!liteResult.IsEmpty)
                {
                    // Entity and key are set before the variant lookup, so if LookupById throws
                    // they remain on the entry and only RefHw is lost.
                    entry.LiteLemmaEntity = liteResult;

                    // Key = the headword's lookup key
                    effectiveKey = liteResult.Key;

                    // Variant label: if this entry is a variant, resolve the target's headword
                    if (!string.IsNullOrEmpty(liteResult.RefId) && liteResult.RefId != liteResult.Id)
                    {
                        // Runs only when RefId is non-empty and differs from the entity's own Id;
                        // a missing or empty target leaves RefHw null.
                        var refEntity = _liteLemma.LookupById(liteResult.RefId);
                        if (refEntity != null && !refEntity.IsEmpty)
                        {
                            entry.RefHw = refEntity.DisplayTitle;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and the remaining sources still run with whatever key was
                // reached.
                _logger.LogWarning(ex, "LiteLemma lookup failed for '{Word}'", searchString);
            }
        }

        // Relatives lookup
        if (_relatives != null)
        {
            try
            {
                var relEntity = _relatives.Lookup(effectiveKey);
                if (!relEntity.IsEmpty && !string.IsNullOrEmpty(relEntity.Def))
                {
                    // The stored Def text is JSON; a literal JSON null deserializes to null and
                    // leaves Relatives unset, and malformed JSON throws into the catch below.
                    entry.Relatives = JsonSerializer.Deserialize<Relatives>(relEntity.Def);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Relatives lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // Inflections lookup — def JSON is a List<Inflection>
        if (_inflections != null)
        {
            try
            {
                var inflEntity = _inflections.Lookup(effectiveKey);
                if (!inflEntity.IsEmpty && !string.IsNullOrEmpty(inflEntity.Def))
                {
                    entry.Inflections =
                        JsonSerializer.Deserialize<List<Inflection>>(inflEntity.Def);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Inflections lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // EngCmn lookup
        if (_engCmn != null)
        {
            try
            {
                var engCmnEntity = _engCmn.Lookup(effectiveKey);
                if (!engCmnEntity.IsEmpty && !string.IsNullOrEmpty(engCmnEntity.Def))
                {
                    // ToList runs the parse inside the try and stores a materialized list, so the
                    // entry can hold an empty list if ParseList yields nothing.
                    entry.EngCmnDefs = PosMultipleDef.ParseList(engCmnEntity.Def).ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "EngCmn lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // EngEng lookup
        if (_engEng != null)
        {
            try
            {
                var engEngEntity = _engEng.Lookup(effectiveKey);
                if (!engEngEntity.IsEmpty && !string.IsNullOrEmpty(engEngEntity.Def))
                {
                    entry.EngEngDefs = PosMultipleDef.ParseList(engEngEntity.Def).ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "EngEng lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // EngCmnAuth lookup
        if (_engCmnAuth != null)
        {
            try
            {
                var authEntity = _engCmnAuth.Lookup(effectiveKey);
                if (!authEntity.IsEmpty && !string.IsNullOrEmpty(authEntity.Def))
                {
                    entry.EngCmnAuthDef = JsonSerializer.Deserialize<AuthDef>(authEntity.Def);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "EngCmnAuth lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // WebExs lookup
        if (_webExs != null)
        {
            try
            {
                // An empty result leaves WebExses null rather than an empty list.
                var webExses = _webExs.LookupExses(effectiveKey);
                if (webExses.Count > 0)
                {
                    entry.WebExses = webExses;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "WebExs lookup failed for '{Lemma}'", effectiveKey);
            }
        }

        // CeDict lookup by the original search string
        if (_ceDict != null)
        {
            try
            {
                // CeDict ignores effectiveKey, and only a non-empty HTML result is kept.
                var htmlResult = _ceDict.LookupHtmlResult(searchString);
                if (!htmlResult.IsEmpty)
                {
                    entry.CeDef = htmlResult.HtmlContent;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "CeDict lookup failed for '{Word}'", searchString);
            }
        }

        // Sources are independent, so the entry may be partly filled; IsEmpty reports when none
        // contributed.
        return entry;
    }

    /// <summary>
    /// Returns false without calling openAction when the file is absent, logging at debug level;
    /// any exception from the existence check or from openAction is logged as a warning and also
    /// returns false.
    /// </summary>
    private bool TryOpen(string name, string filePath, IFileStore fileStore, Action<string> openAction)
    {
        try
        {
            if (!fileStore.FileExists(filePath))
            {
                _logger.LogDebug("Skipping {Name}: file not found at {Path}", name, filePath);
                return false;
            }

            openAction(filePath);
            _logger.LogDebug("Opened {Name} from {Path}", name, filePath);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to open {Name} from {Path}", name, filePath);
            return false;
        }
    }

    /// <summary>
    /// Every source gets a status, available or not; in Open the package id is the same for all
    /// eight.
    /// </summary>
    private void RecordOpen(string sourceId, string packageId, bool available) => _sourceStatuses.Add(new(sourceId, packageId, available));

    public void Dispose()
    {
        // Each resource is disposed in its own try, so one failure is logged and the rest are
        // still released, in opening order.
        foreach (var disposable in _disposables)
        {
            try { disposable.Dispose(); }
            catch (Exception ex) { _logger.LogWarning(ex, "Error disposing lexicon resource"); }
        }
        // Clearing the list makes a second Dispose call do nothing, and nulling the fields makes
        // later lookups skip every source.
        _disposables.Clear();
        _liteLemma = null;
        _relatives = null;
        _inflections = null;
        _engCmn = null;
        _engEng = null;
        _engCmnAuth = null;
        _webExs = null;
        _ceDict = null;
    }
}
