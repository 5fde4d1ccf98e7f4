// The IxvoNo example: a command-line program on the library's own framework.
//   dotnet run --project example -- locale names tag=zh-Hans-CN
//   dotnet run --project example -- -help
using IxvoNo.Internal;
using IxvoNo.Internal.CommandLine;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Locale;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

// Sets up a service container with single-line console logging, a file store rooted in a temp
// folder, and the locale controller, then hands the command-line arguments to the controller
// framework. The Names action builds a locale from the given tag, prints its codes and names, and
// saves the same text under locales/ in the store.
var services = new ServiceCollection()
    .AddLogging(b => b.AddSimpleConsole(o => o.SingleLine = true))
    .AddSingleton(new FileStoreOptions { AppDataRoot = Path.Combine(Path.GetTempPath(), "IxvoNo.Example") })
    .AddSingleton<IFileStore, FileStore>()
    .AddTransient<LocaleController>()
    .BuildServiceProvider();

var loggerFactory = services.GetRequiredService<ILoggerFactory>();
// The global loggers are installed before Launch, so commands run only after they are set.
Dorvafen.SetGlobalLogger(loggerFactory.CreateLogger("IxvoNo"), loggerFactory.CreateLogger("IxvoNo.Uex"));

// The services container is captured by the lambda, so the framework resolves the controller from
// it on each run.
AsyncCommandLauncher.Launch(args, (a, ct) => ControllerEntry.ProcessArgsAndRun(services, a, ct));

[Help("Language tags and their locales.")]
public class LocaleController(IFileStore fileStore)
{
    [Action]
    [Help("Prints the names of a language tag's locale, and saves them in the app data folder.")]
    public async Task Names([Help("A language tag, such as zh-Hans-CN or pt-BR.")] string tag,
        [Help("The language to name it in.")] string inLang = "en", CancellationToken ct = default)
    {
        var locale = DorvafenLocale.CreateLocale(tag);
        var text = string.Join(Environment.NewLine,
            $"tag: {locale.Name}",
            $"language: {locale.Alpha2Code} / {locale.Alpha3Code}",
            $"region: {locale.Country}",
            $"native name: {locale.NativeLangName}",
            $"english name: {locale.EnglishLangName}",
            $"name in {inLang}: {locale.GetLangName(inLang)}");
        Console.WriteLine(text);
        // The same relative path is passed to NativePath on the next line to report where the file
        // went.
        await fileStore.WriteTextAsync($"locales/{locale.Name}.txt", text, ct);
        Console.WriteLine($"saved: {fileStore.NativePath($"locales/{locale.Name}.txt")}");
    }
}
