/*
 * Exercises the IxvoNo internal helpers: command-line dispatch, the file store and its URI
 * schemes, locale lookup and guessing, keyed task sequences, the logging facade and a JSON path
 * helper. Part of the dispatch coverage runs the built example program as a child process. TempDir
 * gives a test its own folder under the system temp directory and deletes it on dispose.
 * FileStoreTests builds a fresh store over two such folders for every test, since xUnit makes a
 * new instance per test. Tests that change process-wide state, such as the entry assembly, the
 * controller resolver or the global logger, restore it in a finally block so later tests see the
 * defaults.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using IxvoNo.Internal;
using IxvoNo.Internal.CommandLine;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Locale;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace IxvoNo.Tests;

/// <summary>
/// A temporary folder, deleted on dispose.
/// </summary>
public sealed class TempDir : IDisposable
{
    /// <summary>
    /// Each instance gets a new, uniquely named folder under the system temp directory, created
    /// when the object is constructed.
    /// </summary>
    public string Path { get; } = Directory.CreateTempSubdirectory("ixvono-").FullName;

    /// <summary>
    /// Returns the full path of relative under Path and always creates its parent folders. The file
    /// itself is written only when text is given, so a null text yields a usable path for a file
    /// that does not exist yet, as FilePaths_OutsideTheDataRoot relies on.
    /// </summary>
    public string File(string relative, string? text = null)
    {
        var path = System.IO.Path.Combine(Path, relative);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path)!);
        if (text != null) System.IO.File.WriteAllText(path, text);
        return path;
    }

    public void Dispose()
    {
        // Deletes the whole tree. An IOException, such as one from a file still held open, is
        // swallowed so disposal does not fail the test; other exceptions still propagate.
        try { Directory.Delete(Path, true); } catch (IOException) { }
    }
}

public class CommandLineTests
{
    /// <summary>
    /// Runs the example program (built beside the tests) and returns its exit code and output.
    /// </summary>
    private static (int Code, string Out, string Err) RunExample(params string[] args)
    {
        var testDir = AppContext.BaseDirectory;
        var root = testDir;
        // Walks up from the test output folder until one holds IxvoNo.sln. The trailing separator
        // is trimmed first so that GetDirectoryName moves up a level instead of only dropping the
        // separator.
        while (!System.IO.File.Exists(Path.Combine(root, "IxvoNo.sln")))
            root = Path.GetDirectoryName(root.TrimEnd('/', '\\'))!;
        // The folder above the test output folder is taken as the build configuration. With output
        // in bin/Debug/net10.0, the example is read from example/bin/Debug/net10.0.
        var configuration = new DirectoryInfo(testDir).Parent!.Name;
        var dll = Path.Combine(root, "example", "bin", configuration, "net10.0", "IxvoNo.Example.dll");
        // ArgumentList passes each argument on its own, so values such as tag=pt-BR need no
        // quoting.
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.ArgumentList.Add(dll);
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        // Both streams are drained asynchronously before waiting, so a child that fills one pipe
        // cannot stall while the test waits for it to exit.
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEndAsync();
        // Fails the test if the example has not exited within 60 seconds.
        Assert.True(p.WaitForExit(60_000));
        return (p.ExitCode, stdout.Result, stderr.Result);
    }

    [Fact]
    public void Dispatch_BindsArgumentsAndRunsTheAction()
    {
        // The controller name is given in lower case and the action in upper case, so both are
        // matched without regard to case.
        var (code, output, err) = RunExample("locale", "NAMES", "tag=pt-BR", "inLang=native");
        Assert.Equal(0, code);
        // Status lines end on standard error, not with blank lines on standard output.
        Assert.StartsWith("tag: pt-BR", output);
        Assert.Contains("language: pt / por", output);
        Assert.Contains("english name: Portuguese (Brazil)", output);
        Assert.Contains("LocaleController.Names done!", err);
    }

    /// <summary>
    /// Each row gives the expected message on standard error, then the arguments. The rows cover an
    /// unknown name after the action, a parameter named ct rejected like an unknown one, and a mode
    /// value before the action that the locale controller does not accept. They also cover an
    /// unknown controller, reported with Controller appended, an unknown action, and an argument
    /// with an empty name.
    /// </summary>
    [Theory]
    [InlineData("Parameter 'tag' not specified.", "locale", "names")]
    [InlineData("Invalid parameter(s) 'bogus'.", "locale", "names", "tag=en", "bogus=1")]
    [InlineData("Invalid parameter(s) 'ct'.", "locale", "names", "tag=en", "ct=1")]
    [InlineData("Invalid parameter(s) 'mode'.", "locale", "mode=x", "names", "tag=en")]
    [InlineData("Invalid controller 'nothingController'.", "nothing", "names")]
    [InlineData("Invalid action 'other'.", "locale", "other")]
    [InlineData("Invalid argument '=x'", "locale", "names", "=x")]
    public void Dispatch_ErrorsExitWithMinusOne(string message, params string[] args)
    {
        var (code, _, err) = RunExample(args);
        // The program exits with -1 on these errors. Where exit codes are a single byte, as on
        // Unix-like systems, -1 is read back as 255.
        Assert.Equal(255, code);
        Assert.Contains(message, err);
    }

    [Fact]
    public void Help_DetailedAndSummary()
    {
        // -help prints the detailed listing of actions and their parameters on standard output and
        // the usage line on standard error.
        var detailed = RunExample("-help");
        Assert.Equal(0, detailed.Code);
        Assert.Contains("usage: IxvoNo.Example", detailed.Err);
        Assert.Contains("Names", detailed.Out);
        Assert.Contains("    : inLang  (Optional) The language to name it in. Default: en", detailed.Out);

        // Running with no arguments prints the same detailed listing.
        var none = RunExample();
        Assert.Equal(detailed.Out, none.Out);

        // -h prints only the summary, which holds controller descriptions without action names.
        var summary = RunExample("-h");
        Assert.Equal(0, summary.Code);
        Assert.Contains("Language tags and their locales.", summary.Out);
        Assert.DoesNotContain("Names", summary.Out);

        // -h after an action lists only that action's parameters, without the controller summary.
        var action = RunExample("locale", "names", "-h");
        Assert.Contains("    : tag", action.Out);
        Assert.DoesNotContain("Language tags and their locales.", action.Out);
    }

    /// <summary>
    /// Declared in the test assembly so dispatch can find it once that assembly is the entry
    /// assembly. Mode is a settable property, so an argument before the action can bind to it, and
    /// Add leaves its output in a field the test reads.
    /// </summary>
    public class CalcController
    {
        public string Mode { get; set; } = "plain";
        public string? Result;

        [Action]
        public void Add(int a, int b) => Result = $"{Mode} {a + b}";
    }

    [Fact]
    public async Task Dispatch_SetsControllerPropertiesGivenBeforeTheAction()
    {
        var calc = new CalcController();
        var entryAssembly = Assembly.GetEntryAssembly();
        // Points the entry assembly at the test assembly, which holds CalcController, and makes
        // the resolver return this instance so the run's effect can be read from calc afterwards.
        Assembly.SetEntryAssembly(typeof(CalcController).Assembly);
        ControllerEntry.ResolveControllerFunc = _ => calc;
        try
        {
            // MODE=fancy sits between the controller and the action, so it sets the Mode property
            // rather than an action parameter. a and b bind to Add, which gives 'fancy 3'.
            await ControllerEntry.ProcessArgsAndRun(null!, ["calc", "MODE=fancy", "add", "a=1", "b=2"], CancellationToken.None);
        }
        finally
        {
            // Both settings are process-wide, so they are restored even when dispatch throws.
            ControllerEntry.ResolveControllerFunc = null;
            Assembly.SetEntryAssembly(entryAssembly);
        }
        Assert.Equal("fancy 3", calc.Result);
    }
}

/// <summary>
/// Each test gets a fresh store over two new temp folders, the assets folder seeded with
/// dict/words.txt and dict/sub/more.txt. The AssetVersion 1.2 becomes a folder name in the path of
/// temporary asset copies.
/// </summary>
public class FileStoreTests : IDisposable
{
    private readonly TempDir _data = new();
    private readonly TempDir _assets = new();
    private readonly IFileStore _store;

    public FileStoreTests()
    {
        _assets.File("dict/words.txt", "asset text");
        _assets.File("dict/sub/more.txt", "more");
        _store = new FileStore(NullLogger<FileStore>.Instance, new FileStoreOptions
        {
            AppDataRoot = _data.Path,
            AppAssetsRoot = _assets.Path,
            AssetVersion = "1.2",
        });
    }

    public void Dispose()
    {
        _data.Dispose();
        _assets.Dispose();
    }

    [Fact]
    public async Task AppData_RelativePathsLiveUnderTheDataRoot()
    {
        // A relative path resolves under the data root. Its URI is the app-data scheme with the
        // path percent-encoded, so a space becomes %20, and NativePath maps that URI back to the
        // file on disk.
        _store.WriteText("notes/a b.txt", "hello");
        var native = Path.Combine(_data.Path, "notes", "a b.txt");
        Assert.Equal("hello", File.ReadAllText(native));
        Assert.Equal("dorvafen-app-data:/notes/a%20b.txt", _store.GetAbsoluteUri("notes/a b.txt"));
        Assert.Equal(native, _store.NativePath("notes/a b.txt"));
        // A rooted path inside the data root is the same app-data file.
        Assert.Equal(_store.GetAbsoluteUri("notes/a b.txt"), _store.GetAbsoluteUri(native));
        Assert.True(_store.FolderExists("notes"));
        // Listings come back as URIs, not native paths.
        Assert.Equal(["dorvafen-app-data:/notes/a%20b.txt"], _store.GetFiles("notes"));

        // TryReadTextAsync reports through a TryResult, compared here by value. A missing file
        // gives Success false instead of an exception.
        var read = await _store.TryReadTextAsync("notes/a b.txt", CancellationToken.None);
        Assert.Equal(new TryResult<string?>(true, "hello"), read);
        Assert.False((await _store.TryReadBinaryAsync("notes/none.bin")).Success);
        // A text longer than one chunk, written with a token, arrives whole.
        var longText = string.Concat(Enumerable.Range(0, 300).Select(i => $"{i:D4} "));
        await _store.WriteTextAsync("notes/long.txt", longText, new CancellationTokenSource().Token);
        Assert.Equal(longText, File.ReadAllText(Path.Combine(_data.Path, "notes", "long.txt")));

        // WriteText truncates what a longer old text left.
        _store.WriteText("notes/a b.txt", "hi");
        Assert.True(_store.TryReadText("notes/a b.txt", out var text));
        Assert.Equal("hi", text);
    }

    [Fact]
    public void FilePaths_OutsideTheDataRoot()
    {
        using var other = new TempDir();
        var path = other.File("x/file.bin");
        _store.WriteBinary(path, new byte[] { 1, 2, 3 });
        Assert.StartsWith("file:///", _store.GetAbsoluteUri(path));
        Assert.True(_store.TryReadBinary(path, out var bytes));
        Assert.Equal(new byte[] { 1, 2, 3 }, bytes);
        // Folder URIs end with a slash, and only x exists under the folder at this point.
        Assert.Equal(["file://" + other.Path + "/x/"], _store.GetFolders(other.Path));

        // Folder y does not exist yet, and the move into it still succeeds.
        var moved = Path.Combine(other.Path, "y", "moved.bin");
        Assert.True(_store.TryMove(path, moved, deleteExistingTo: false));
        Assert.False(_store.FileExists(path));
        // Copying back succeeds while the target is free, and a second copy with overwrite false
        // fails. A move onto the existing file fails unless deleteExistingTo is true, and that
        // last move leaves the file at path again.
        Assert.True(_store.TryCopy(moved, path, overwrite: false));
        Assert.False(_store.TryCopy(moved, path, overwrite: false));
        Assert.False(_store.TryMove(moved, path, deleteExistingTo: false));
        Assert.True(_store.TryMove(moved, path, deleteExistingTo: true));

        // A path with a trailing slash names a folder, which DeleteFile refuses with
        // InvalidOperationException. DeleteFolder then removes the folder together with the file
        // inside it.
        Assert.Throws<InvalidOperationException>(() => _store.DeleteFile(other.Path + "/x/"));
        _store.DeleteFolder(other.Path + "/x");
        Assert.False(_store.Exists(path));
    }

    [Fact]
    public void AppAssets_AreReadOnly()
    {
        // Asset URIs use three slashes and an empty host, and they resolve under the assets root.
        const string uri = "dorvafen-app-asset:///dict/words.txt";
        Assert.True(_store.FileExists(uri));
        Assert.True(_store.FolderExists("dorvafen-app-asset:///dict"));
        using (var reader = new StreamReader(_store.OpenRead(uri)))
            Assert.Equal("asset text", reader.ReadToEnd());
        // Assets open for reading only, and OpenWrite throws NotSupportedException.
        Assert.Throws<NotSupportedException>(() => _store.OpenWrite(uri));
        // A file added to the assets folder after the store was built is found at once, and %20 in
        // the URI is decoded to the space in its name.
        _assets.File("dict/a b.txt", "spaced");
        Assert.True(_store.FileExists("dorvafen-app-asset:///dict/a%20b.txt"));
        // Deleting an asset does nothing.
        _store.DeleteFile(uri);
        Assert.True(_store.FileExists(uri));
    }

    [Fact]
    public void TmpAssets_AreWritableCopiesMadeOnFirstOpen()
    {
        // The tmp-asset scheme maps to a copy under the data root, placed in TmpAssetFolderName,
        // then the asset version, then the asset's relative path. The copy does not exist until
        // the first read.
        const string uri = "dorvafen-tmp-asset:///dict/words.txt";
        var copy = Path.Combine(_data.Path, FileStore.TmpAssetFolderName, "1.2", "dict", "words.txt");
        Assert.False(File.Exists(copy));
        Assert.True(_store.TryReadText(uri, out var text));
        Assert.Equal("asset text", text);
        Assert.True(File.Exists(copy));

        // Writes go to the copy, and the original asset keeps its text.
        _store.WriteText(uri, "changed");
        Assert.Equal("changed", File.ReadAllText(copy));
        Assert.Equal("asset text", File.ReadAllText(Path.Combine(_assets.Path, "dict", "words.txt")));
        // An asset with no native path of its own gets the tmp copy's.
        Assert.Equal(Path.Combine(_assets.Path, "dict", "words.txt"), _store.NativePath("dorvafen-app-asset:///dict/words.txt"));
    }

    [Fact]
    public void UnknownSchemesAndResources()
    {
        // An unknown scheme is refused with NotSupportedException rather than treated as a path.
        Assert.Throws<NotSupportedException>(() => _store.OpenUr("ftp://host/file"));
        // A resource that does not exist gives false from the query methods, but OpenRead throws
        // FileNotFoundException.
        Assert.False(_store.FileExists("dorvafen-app-res:/IxvoNo/none.txt"));
        Assert.False(_store.TryGetNativePath("dorvafen-app-res:/IxvoNo/none.txt", out _));
        Assert.Throws<FileNotFoundException>(() => _store.OpenRead("dorvafen-app-res:/IxvoNo/none.txt"));
    }
}

public class LocaleTests
{
    [Fact]
    public void CreateLocale_FromLanguageTag()
    {
        // The script subtag Hans does not reach the locale: the codes come from zh and the country
        // from CN.
        var locale = DorvafenLocale.CreateLocale("zh-Hans-CN");
        Assert.Equal("zh", locale.Alpha2Code);
        Assert.Equal("zho", locale.Alpha3Code);
        Assert.Equal("CN", locale.Country);
        Assert.Equal("Chinese (China)", locale.EnglishLangName);
        // A null tag returns the shared Default instance itself, checked by reference.
        Assert.Same(DorvafenLocale.Default, DorvafenLocale.CreateLocale(null));
        // The helpers convert between two- and three-letter codes for languages and regions, in
        // both directions.
        Assert.Equal("en", DorvafenLocale.GetAlpha2Code("eng"));
        Assert.Equal("deu", DorvafenLocale.GetAlpha3Code("de"));
        Assert.Equal("DE", DorvafenLocale.GetRegionCode("DEU"));
    }

    /// <summary>
    /// Latin text maps to English. Text in a script with no mapped language, Hangul or emoji here,
    /// falls back to English as well.
    /// </summary>
    [Theory]
    [InlineData("汉字", "zh")]
    [InlineData("hello", "en")]
    [InlineData("안녕하세요", "en")]
    [InlineData("😀", "en")]
    public void GuessLocale_ByScript(string text, string expected)
    {
        Assert.Equal(expected, DorvafenLocale.GuessLocale(text).Alpha2Code);
    }

    /// <summary>
    /// Unlike GuessLocale, GuessAlpha2Code gives null for empty text instead of a fallback.
    /// </summary>
    [Theory]
    [InlineData("Привет", "ru")]
    [InlineData("Γειά", "el")]
    [InlineData("שלום", "he")]
    [InlineData("مرحبا", "ar")]
    [InlineData("", null)]
    public void GuessAlpha2Code_ByScript(string text, string? expected)
    {
        Assert.Equal(expected, DorvafenLocale.GuessAlpha2Code(text));
    }

    [Fact]
    public void GuessAlpha3Code_SpacesAndDigitsAreNotEnglish()
    {
        // The spaces and the digit do not tip the guess to English; the Cyrillic letters decide
        // it.
        Assert.Equal("rus", DorvafenLocale.GuessAlpha3Code("Привет мир 2"));
    }

    [Fact]
    public void Langs_TagsAndIds()
    {
        // Tags are widened step by step: first the full tag, then without the region, then without
        // the script, then the bare language.
        Assert.Equal(["sr-Latn-RS", "sr-Latn", "sr-RS", "sr"], LangTag.GetLangs("sr-Latn-RS"));
        Assert.Contains("eng", DorvafenLocale.GetLangs("en"));
        // GenKbiid maps a code to a number, 'eng' round-trips through GetLangCode, and an empty
        // code gives 0.
        Assert.Equal(218, KbiidGenerator.GenKbiid("en"));
        Assert.Equal("eng", KbiidGenerator.GetLangCode(KbiidGenerator.GenKbiid("eng")));
        Assert.Equal(0, KbiidGenerator.GenKbiid(""));
        // IsSameLanguage compares only the language, so en-US and en-GB match.
        Assert.True(LangTag.IsSameLanguage("en-US", "en-GB"));
    }
}

public class TaskSequenceTests
{
    /// <summary>
    /// Starts a blocking task, queues the keys behind it while it runs, then lets everything run,
    /// returning the keys in the order they ran and those cancelled.
    /// </summary>
    private static async Task<(List<string> Ran, List<string> Canceled)> RunBehindGate(
        Func<Func<string, CancellationToken, Task>, TaskSequence<string, object, object>> create, int maxCount, params string[] keys)
    {
        var gate = new TaskCompletionSource();
        var started = new TaskCompletionSource();
        var ran = new List<string>();
        var canceled = new List<string>();
        // The first 'gate' run sets started and blocks until gate is released, so every key added
        // meanwhile waits in the backlog. TrySetResult fails on any later 'gate' run, which is
        // then recorded like any other key. The blocking run itself never reaches ran.
        using var sequence = create(async (key, ct) =>
        {
            if (key == "gate" && started.TrySetResult())
            {
                await gate.Task;
                return;
            }
            lock (ran) ran.Add(key);
        });
        // MaxCount is set before anything is added; the tests pass -1 when nothing should be
        // evicted.
        sequence.MaxCount = maxCount;
        // Evicted or cancelled keys are collected here instead of being run.
        sequence.TaskCanceled = k => { lock (canceled) canceled.Add(k); };
        sequence.Add("gate");
        // Waits until the gate task is running, so none of the keys below can start ahead of it.
        await started.Task;
        foreach (var key in keys)
            sequence.Add(key);
        gate.SetResult();
        // Pauses briefly after opening the gate, then waits for completion. IsIdle confirms that
        // nothing is left queued or running.
        await Task.Delay(50);
        await sequence.WaitAllTasksCompletedAsync();
        Assert.True(sequence.IsIdle());
        return (ran, canceled);
    }

    [Fact]
    public async Task Queue_RunsOldestFirst()
    {
        // With the gate blocking, a, b and c run in the order they were added.
        var (ran, _) = await RunBehindGate(a => new QueueTaskSequence<string>(a), -1, "a", "b", "c");
        Assert.Equal(["a", "b", "c"], ran);
    }

    [Fact]
    public async Task Stack_RunsNewestFirst()
    {
        // The second argument 1 allows one running task, and the stack hands out the newest key
        // first.
        var (ran, _) = await RunBehindGate(a => new StackTaskSequence<string>(a, 1), -1, "a", "b", "c");
        Assert.Equal(["c", "b", "a"], ran);
    }

    [Fact]
    public async Task MaxCount_EvictsTheOldestBacklog()
    {
        // With MaxCount 2 the running gate is not counted. Adding c leaves three waiting, so the
        // oldest, a, is evicted and reported through TaskCanceled in both the queue and the stack.
        var queue = await RunBehindGate(a => new QueueTaskSequence<string>(a), 2, "a", "b", "c");
        Assert.Equal(["b", "c"], queue.Ran);
        Assert.Equal(["a"], queue.Canceled);

        var stack = await RunBehindGate(a => new StackTaskSequence<string>(a, 1), 2, "a", "b", "c");
        Assert.Equal(["c", "b"], stack.Ran);
        Assert.Equal(["a"], stack.Canceled);
    }

    [Fact]
    public async Task AddingAQueuedKeyAgain_MovesItToTheEnd()
    {
        // Re-adding a while it waits moves it behind b, so it runs once, after b.
        var (ran, _) = await RunBehindGate(a => new QueueTaskSequence<string>(a), -1, "a", "b", "a");
        Assert.Equal(["b", "a"], ran);
        // A key added again while it runs runs once more.
        (ran, _) = await RunBehindGate(a => new QueueTaskSequence<string>(a), -1, "gate", "a");
        Assert.Equal(["gate", "a"], ran);
    }

    [Fact]
    public async Task MaxConcurrency_BoundsRunningTasks()
    {
        var running = 0;
        var peak = 0;
        // Concurrency 2 is the second constructor argument. Six 100 ms tasks added at once never
        // have more than two running, and the peak reaches exactly two.
        using var sequence = new QueueTaskSequence<int>(async (_, ct) =>
        {
            var now = Interlocked.Increment(ref running);
            // The peak is updated under a lock because two tasks can finish Increment at nearly
            // the same time.
            lock (this) peak = Math.Max(peak, now);
            await Task.Delay(100, ct);
            Interlocked.Decrement(ref running);
        }, 2);
        for (var i = 0; i < 6; i++)
            sequence.Add(i);
        await Task.Delay(20);
        await sequence.WaitAllTasksCompletedAsync();
        Assert.Equal(2, peak);
    }

    [Fact]
    public async Task Delete_CancelsARunningTask()
    {
        var started = new TaskCompletionSource();
        var canceled = new TaskCompletionSource<string>();
        var failed = new ConcurrentBag<Exception>();
        using var sequence = new QueueTaskSequence<string>(async (_, ct) =>
        {
            // Signals that the task has started, then waits until its token is cancelled.
            started.SetResult();
            await Task.Delay(Timeout.Infinite, ct);
        });
        sequence.TaskCanceled = k => canceled.TrySetResult(k);
        sequence.TaskFailed = (_, e) => failed.Add(e);
        sequence.Add("long");
        await started.Task;
        Assert.Equal(StatusInTaskSequence.Started, sequence.GetRealtimeStatus("long"));
        // Deleting a running key cancels its token. The resulting cancellation reaches
        // TaskCanceled, not TaskFailed, and the key's status goes from Started to None.
        sequence.Delete("long");
        // The five-second limit keeps the test from hanging if the cancel callback never comes.
        Assert.Equal("long", await canceled.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Equal(StatusInTaskSequence.None, sequence.GetRealtimeStatus("long"));
        Assert.Empty(failed);
    }
}

public class LoggingTests
{
    /// <summary>
    /// Records each entry's level, formatted text and exception in order. IsEnabled lets through
    /// only levels at or above Minimum, which LoggerExtensions_CheckTheLevelFirst relies on.
    /// </summary>
    private sealed class ListLogger : ILogger
    {
        public readonly ConcurrentQueue<(LogLevel Level, string Text, Exception? Error)> Entries = new();
        public LogLevel Minimum { get; set; } = LogLevel.Trace;

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => logLevel >= Minimum;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
            Func<TState, Exception?, string> formatter) => Entries.Enqueue((logLevel, formatter(state, exception), exception));
    }

    [Fact]
    public void Facade_ReachesTheGlobalLogger()
    {
        var log = new ListLogger();
        var uex = new ListLogger();
        // The second logger receives the entries sent through Uex, and the first receives all the
        // others.
        Dorvafen.SetGlobalLogger(log, uex);
        try
        {
            Dorvafen.Info(Dorvafen.Here(), "read the words");
            Dorvafen.Debug(Dorvafen.Here(), typeof(LoggingTests), "debugging");
            Dorvafen.Error(Dorvafen.Here(), new InvalidOperationException("boom"), typeof(LoggingTests), "failed");
            Dorvafen.Uex(Dorvafen.Here(), "user saw it");
            // Arguments fill numbered placeholders, so {0} with 3 gives 'loaded 3 words'.
            Dorvafen.Info(Dorvafen.Here(), "loaded {0} words", 3);
            Assert.Contains(log.Entries, e => e.Text == "loaded 3 words");
            Assert.Contains(log.Entries, e => e is { Level: LogLevel.Information, Text: "read the words" });
            Assert.Contains(log.Entries, e => e is { Level: LogLevel.Debug, Text: "debugging" });
            // The exception comes after the message, in the text.
            Assert.Contains(log.Entries, e => e.Level == LogLevel.Error && e.Text.StartsWith("failed\nSystem.InvalidOperationException: boom"));
            Assert.Contains(uex.Entries, e => e.Text == "user saw it");
        }
        finally
        {
            // The global loggers are process-wide, so they are cleared even when an assertion
            // fails.
            Dorvafen.SetGlobalLogger(null!, null!);
        }
    }

    [Fact]
    public void LoggerExtensions_CheckTheLevelFirst()
    {
        var log = new ListLogger { Minimum = LogLevel.Information };
        // Debug0 logs at Debug, which is below the Information minimum, so only the Info entry is
        // recorded.
        log.Debug0("hidden");
        log.Info(new Here("Member", "src/File.cs", 7), "shown");
        Assert.Equal(["shown"], log.Entries.Select(e => e.Text));
        // IsDebugEnabled on a null logger throws ArgumentNullException rather than returning
        // false.
        Assert.Throws<ArgumentNullException>(() => ((ILogger)null!).IsDebugEnabled());
    }
}

public class JsonExtensionTests
{
    [Fact]
    public void GetAt_FollowsKeysAndIndexes()
    {
        var node = System.Text.Json.Nodes.JsonNode.Parse("""{"a":[{"b":1},{"b":{"c":"x"}}]}""")!;
        // The path is a run of bracketed steps: a quoted name reads an object property, and a
        // number reads an array element.
        Assert.Equal("x", node.GetAt("""["a"][1]["b"]["c"]""")!.GetValue<string>());
        Assert.Equal(1, node.GetAt("""["a"][0]["b"]""")!.GetValue<int>());
        // A missing property gives null, and the walk stops there instead of failing on the later
        // step.
        Assert.Null(node.GetAt("""["z"]["y"]"""));
        // A name step applied to an array, here the value of "a", is rejected with
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => node.GetAt("""["a"]["b"]"""));
    }
}
