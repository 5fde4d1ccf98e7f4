/*
 * Runs an async command from synchronous code by blocking on it and turning Ctrl+C into
 * cancellation of the token handed to the command. The outcome becomes the exit code: 0 on
 * success, 1 on cancellation and -1 on any other exception. Launch always ends the process through
 * Environment.Exit.
 */
using System.Diagnostics;

namespace IxvoNo.Internal.CommandLine;

public static class AsyncCommandLauncher
{
    public static void Launch(string[] args, Func<string[], CancellationToken, Task> commandFunc)
    {
        int exitCode = 0;
        Stopwatch? sw = null;

        try
        {
            var cts = new CancellationTokenSource();

            Console.CancelKeyPress += (_, e) =>
            {
                // Setting Cancel keeps the process alive so the command can observe the token and
                // unwind, and its OperationCanceledException lands in the catch below.
                e.Cancel = true;
                cts.Cancel();
            };

            if (!CommandLineParser.IsHelpArgs(args))
            {
                ConEx.Info("Starting async command. Press Ctrl+C or Ctrl+Break to abort");
                sw = Stopwatch.StartNew();
            }

            // GetResult rethrows the command's own exception, not an AggregateException, so the
            // typed catches below can match it.
            RunAsync(args, cts.Token, commandFunc).GetAwaiter().GetResult();
        }
        catch (OperationCanceledException)
        {
            ConEx.Warn("Operation canceled.");
            exitCode = 1;
        }
        catch (ArgumentException e)
        {
            // Argument errors such as the parser's show only the message, without a stack trace.
            ConEx.Error(e.Message);
            exitCode = -1;
        }
        catch (Exception e)
        {
            ConEx.Error($"{e}");
            exitCode = -1;
        }

        sw?.Stop();
        Environment.Exit(exitCode);
    }

    private static async Task RunAsync(string[] args, CancellationToken ct, Func<string[], CancellationToken, Task> commandFunc)
    {
        // A null commandFunc produces no task, so nothing runs and the exit code stays 0.
        Task? t = commandFunc?.Invoke(args, ct);

        if (t != null)
        {
            await t;
        }
    }
}
