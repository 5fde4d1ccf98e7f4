// Starts, from the command line, the stand-in on 127.0.0.1 for the outside servers the library
// talks to: the chat-completions service and, with --feed, the NuGet V3 feed of data packages.
//   dotnet run --project stubs/StandInServer -- [--port N] [--feed <folder of .nupkg files>]
// --port 0 (the default) picks a free port. It serves until Ctrl+C.
using IxvoNo.StandIn;

var port = 0;
string feedFolder = null;
for (var i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--feed": feedFolder = Path.GetFullPath(args[i + 1]); break;
        default: Console.Error.WriteLine($"unknown option {args[i]}"); return 1;
    }
}

using var server = new StandInServer(port);
ChatCompletions.Map(server);
if (feedFolder != null)
    DataFeed.Map(server, feedFolder);
server.Start();

Console.WriteLine($"Stand-in server on {server.BaseUrl}");
if (feedFolder != null)
    Console.WriteLine($"  NuGet V3 feed of {feedFolder}: {server.BaseUrl}/nuget/index.json");

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
await stop.Task;
return 0;
