using IxvoNo.Internal.File;

namespace IxvoNo.Common;

/// <summary>
/// Central well-known paths for IxvoNo data file roots.
/// Resolves the data directory at runtime with this priority:
///   1. IXVONO_DATA_DIR environment variable (explicit override)
///   2. Current working directory + /IxvoNo.Data/ (NuGet consumer)
///   3. Walk-up heuristic looking for AppData/_IxvoNoData/ (dev/test)
///   4. Legacy FenlaLix AppData layout
///   5. %LOCALAPPDATA%/IxvoNo/Data/ (final fallback)
/// </summary>
public static class IxvoNoDataPath
{
    /// <summary>Cached resolved paths, lazily initialized on first access.</summary>
    private static ResolvedPaths? _cached;
    /// <summary>
    /// The cache has no lock, so two threads on first access may each run Resolve; every run sees
    /// the same file system and environment and yields equal paths, so whichever result lands last
    /// is kept.
    /// </summary>
    private static ResolvedPaths Paths => _cached ??= Resolve();

    // ── Top-level data directories ──────────────────────────────────

    public static string DataDir              => Paths.DataDir;
    public static string OpenNlpModelsDir     => Paths.OpenNlpModelsDir;
    public static string OpenNlp25ModelsDir   => Paths.OpenNlp25ModelsDir;
    public static string LangDetectDir        => Paths.LangDetectDir;
    public static string FullableDir          => Paths.FullableDir;
    public static string WordNet3Dir          => Paths.WordNet3Dir;
    public static string WordNet21Dir         => Paths.WordNet21Dir;
    public static string OmwDir               => Paths.OmwDir;
    public static string LexiconsDir          => Paths.LexiconsDir;
    public static string LexiconsForTestsDir  => Paths.LexiconsForTestsDir;

    // ── Derived paths ───────────────────────────────────────────────

    /// <summary>Returns the Lexicons/cc_dicts directory (CC-CEDICT, CC-EN-ZH).</summary>
    public static string CcDictsDir => Path.Combine(Paths.LexiconsDir, "cc_dicts");

    /// <summary>Returns the path to kbase1_cmn.lexicon.</summary>
    public static string KbaseDictFilePath => Path.Combine(Paths.LexiconsForTestsDir, "kbase1_cmn.lexicon");

    // ── Well-known file paths ───────────────────────────────────────

    public static string LiteLemmaLexiconFilePath           => Path.Combine(Paths.LexiconsDir, "EnZhCcDict.db3");
    public static string KvSqliteLexiconFilePath            => Path.Combine(Paths.LexiconsDir, "kvsqlite.lexicon");
    public static string CeDictFilePath                     => Path.Combine(Paths.LexiconsDir, "cedict.lexicon");
    public static string WebsterLexiconFilePath             => Path.Combine(Paths.LexiconsDir, "webster1913.lexicon");
    public static string ErEngCmnFilePath                   => Path.Combine(Paths.LexiconsDir, "er_eng_cmn.db3");
    public static string ErEngEngFilePath                   => Path.Combine(Paths.LexiconsDir, "er_eng_eng.db3");
    public static string ErEngCmnAuthFilePath               => Path.Combine(Paths.LexiconsDir, "er_eng_cmn_auth.db3");
    public static string ErEngInflectionFilePath            => Path.Combine(Paths.LexiconsDir, "er_eng_inflection.db3");
    public static string ErEngRelativeFilePath              => Path.Combine(Paths.LexiconsDir, "er_eng_relative.db3");
    public static string EnZhWebExsFilePath                 => Path.Combine(Paths.LexiconsDir, "EnZhWebExs_f30_s3.db3");
    public static string OmwEngLexiconFilePath              => Path.Combine(Paths.LexiconsDir, "wns", "eng", "wn-data-eng.omw");

    // ── Pipeline model directories ──────────────────────────────────

    public static string JiebaDir                => Paths.JiebaDir;
    public static string NMeCabDir               => Paths.NMeCabDir;
    public static string OnnxModelsDir           => Paths.OnnxModelsDir;

    // ── Language pack root ──────────────────────────────────────────

    /// <summary>Root directory where language packs live (e.g. {DataDir}/LangPacks/).</summary>
    public static string LangPacksDir => Paths.LangPacksDir;

    // ── Resolution logic ────────────────────────────────────────────

    /// <summary>
    /// Forces re-resolution on next access.
    /// Only needed for testing/reconfiguration — normal usage resolves once and caches.
    /// </summary>
    public static void Reset()
    {
        _cached = null;
    }

    private static ResolvedPaths Resolve()
    {
        // Priority 1: explicit env var override (always wins, no legacy fallback).
        var env = Environment.GetEnvironmentVariable("IXVONO_DATA_DIR");
        // An override naming a folder that does not exist is ignored and resolution falls through
        // to the later steps, so a mistyped path never fails loudly.
        if (!string.IsNullOrWhiteSpace(env) && Directory.Exists(env))
            return NewLayoutPaths(env);

        // Steps 2 to 4 depend on the working directory rather than the program's location, so
        // launching from another folder can change which data root is picked.
        var currentDir = Directory.GetCurrentDirectory();

        // Priority 2: <currentDir>/IxvoNo.Data/ (NuGet consumer convention — new layout).
        var nugetPath = Path.Combine(currentDir, "IxvoNo.Data");
        if (Directory.Exists(nugetPath))
            return NewLayoutPaths(nugetPath);

        // Priority 3: walk up looking for <ancestor>/AppData/_IxvoNoData/ (new dev layout).
        var walkDir = currentDir;
        // At most eight levels are checked, the starting folder included, which bounds the work
        // when no dev layout exists; a data folder nine or more levels up is never found.
        for (var i = 0; i < 8; i++)
        {
            var candidate = Path.Combine(walkDir, "AppData", "_IxvoNoData");
            if (Directory.Exists(candidate))
                return NewLayoutPaths(candidate);
            var parent = Directory.GetParent(walkDir);
            // Stops at the file-system root, where GetParent returns null.
            if (parent == null) break;
            walkDir = parent.FullName;
        }

        // Priority 4: legacy FenlaLix fallback.
        var fenlaLixDir = FindLegacyFenlaLixDir(currentDir);
        // Legacy roots get the mixed layout below, where each folder may fall back to its older
        // name.
        if (fenlaLixDir != null)
            return LegacyLayoutPaths(fenlaLixDir);

        // Priority 5: %LOCALAPPDATA%/IxvoNo/Data/ fallback.
        var localApp = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "IxvoNo", "Data");
        // Returned even when the folder does not exist, so resolution never fails; callers must
        // check that files exist before using them.
        return NewLayoutPaths(localApp);
    }

    /// <summary>
    /// Returns the FenlaLix root dir if one can be resolved:
    /// the current directory if it contains AppData/_Lexicons/, the FENLALIX_DIR
    /// env var, the SolutionDir env var, or the project-internal ../../../../..
    /// Returns null if no legacy structure is detected.
    /// </summary>
    private static string? FindLegacyFenlaLixDir(string currentDir)
    {
        // Already at an FenlaLix root.
        if (Directory.Exists(Path.Combine(currentDir, "AppData", "_Lexicons")))
            return currentDir;

        // Env var overrides.
        var fenlaLixEnv = Environment.GetEnvironmentVariable("FENLALIX_DIR");
        // The SolutionDir variable is consulted only when FENLALIX_DIR is unset or blank.
        if (string.IsNullOrWhiteSpace(fenlaLixEnv))
            fenlaLixEnv = Environment.GetEnvironmentVariable("SolutionDir");

        // Project-internal fallback: AppData is 5 levels above project source dir.
        if (string.IsNullOrWhiteSpace(fenlaLixEnv))
            fenlaLixEnv = PathExt.Normalize(Path.Combine(currentDir, "../../../../.."));

        // A root chosen from either variable or the five-level climb is accepted only if it holds
        // AppData/_Lexicons; otherwise no legacy layout is used.
        if (!string.IsNullOrWhiteSpace(fenlaLixEnv) &&
            Directory.Exists(Path.Combine(fenlaLixEnv, "AppData", "_Lexicons")))
            return fenlaLixEnv;

        return null;
    }

    /// <summary>
    /// Builds paths only and never checks them, so any of these folders may be absent.
    /// </summary>
    private static ResolvedPaths NewLayoutPaths(string dataDir) => new()
    {
        DataDir               = dataDir,
        OpenNlpModelsDir      = Path.Combine(dataDir, "OpenNlp.Models"),
        OpenNlp25ModelsDir    = Path.Combine(dataDir, "OpenNlp25.Models"),
        LangDetectDir         = Path.Combine(dataDir, "LangDetect"),
        FullableDir           = Path.Combine(dataDir, "Fullable"),
        WordNet3Dir           = Path.Combine(dataDir, "WordNet", "dict-3.0"),
        WordNet21Dir          = Path.Combine(dataDir, "WordNet", "dict-2.1"),
        OmwDir                = Path.Combine(dataDir, "Omw"),
        LexiconsDir           = Path.Combine(dataDir, "Lexicons"),
        LexiconsForTestsDir   = Path.Combine(dataDir, "Lexicons"),           // merged — same dir
        JiebaDir              = Path.Combine(dataDir, "jieba"),
        NMeCabDir             = Path.Combine(dataDir, "NMeCab"),
        OnnxModelsDir         = Path.Combine(dataDir, "Onnx.Models"),
        LangPacksDir          = Path.Combine(dataDir, "LangPacks"),
    };

    private static ResolvedPaths LegacyLayoutPaths(string fenlaLixDir)
    {
        // Here DataDir is the AppData folder under the root, not the root, so paths derived from
        // DataDir work for both layouts.
        var dataDir = Path.Combine(fenlaLixDir, "AppData");
        return new ResolvedPaths
        {
            DataDir               = dataDir,
            OpenNlpModelsDir      = Prefer(Path.Combine(dataDir, "OpenNlp.Models"),   Path.Combine(dataDir, "_Nlp", "DorvafenNlp", "ud_models")),
            OpenNlp25ModelsDir    = Prefer(Path.Combine(dataDir, "OpenNlp25.Models"), Path.Combine(dataDir, "_Nlp", "OpenNlp25")),
            LangDetectDir         = Prefer(Path.Combine(dataDir, "LangDetect"),       Path.Combine(dataDir, "_Nlp", "LangDetect")),
            FullableDir           = Prefer(Path.Combine(dataDir, "Fullable"),         Path.Combine(dataDir, "_Nlp", "Fullable")),
            WordNet3Dir           = Prefer(Path.Combine(dataDir, "WordNet", "dict-3.0"), Path.Combine(dataDir, "_Lexicons", "wordnet")),
            WordNet21Dir          = Prefer(Path.Combine(dataDir, "WordNet", "dict-2.1"), Path.Combine(dataDir, "_Lexicons", "wordnet-2.1")),
            OmwDir                = Prefer(Path.Combine(dataDir, "Omw"),              Path.Combine(dataDir, "_Lexicons", "Omw")),
            LexiconsDir           = Prefer(Path.Combine(dataDir, "Lexicons"),         Path.Combine(dataDir, "_Lexicons")),
            LexiconsForTestsDir   = Prefer(Path.Combine(dataDir, "Lexicons"),         Path.Combine(dataDir, "_Lexicons.ForTests")),
            JiebaDir              = Prefer(Path.Combine(dataDir, "jieba"),            Path.Combine(dataDir, "_Nlp", "jieba")),
            NMeCabDir             = Prefer(Path.Combine(dataDir, "NMeCab"),           Path.Combine(dataDir, "_Nlp", "NMeCab")),
            OnnxModelsDir         = Prefer(Path.Combine(dataDir, "Onnx.Models"),      Path.Combine(dataDir, "_Nlp", "Onnx")),
            LangPacksDir          = Prefer(Path.Combine(dataDir, "LangPacks"),        Path.Combine(dataDir, "_AppPacks", "nlp_packages")),
        };
    }

    /// <summary>
    /// The new name wins when both exist; when neither exists the new name is returned, so a later
    /// install in the new layout is found without changing code.
    /// </summary>
    private static string Prefer(string newLayoutPath, string legacyPath)
    {
        if (Directory.Exists(newLayoutPath)) return newLayoutPath;
        if (Directory.Exists(legacyPath)) return legacyPath;
        return newLayoutPath;
    }

    private sealed class ResolvedPaths
    {
        public required string DataDir              { get; init; }
        public required string OpenNlpModelsDir     { get; init; }
        public required string OpenNlp25ModelsDir   { get; init; }
        public required string LangDetectDir        { get; init; }
        public required string FullableDir          { get; init; }
        public required string WordNet3Dir          { get; init; }
        public required string WordNet21Dir         { get; init; }
        public required string OmwDir               { get; init; }
        public required string LexiconsDir          { get; init; }
        public required string LexiconsForTestsDir  { get; init; }
        public required string JiebaDir             { get; init; }
        public required string NMeCabDir            { get; init; }
        public required string OnnxModelsDir        { get; init; }
        public required string LangPacksDir         { get; init; }
    }
}
