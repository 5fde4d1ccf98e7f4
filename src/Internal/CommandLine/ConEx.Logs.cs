/*
 * Status-message helpers that write colored text to standard error, leaving standard output for
 * command results. Each level has a Text form that writes without a newline and a line form that
 * calls it and then ends the line on stderr. Every write sets the foreground color and then calls
 * ResetColor, which restores the console defaults rather than any color set before.
 */
using System.Diagnostics;

namespace IxvoNo.Internal.CommandLine;

public static partial class ConEx
{
    public static void Exception(Exception e)
    {
        // A null exception is ignored silently.
        if (e == null)
            return;

        Console.ForegroundColor = ConsoleColor.Red;
        // ToString includes the type, the message, the stack trace and any inner exceptions.
        Console.Error.WriteLine(e.ToString());
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Error(string text)
    {
        ErrorText(text);
        // Ln(true) ends the line on stderr to match ErrorText. Ln() would put the newline on
        // stdout instead.
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void ErrorText(string text)
    {
        Console.ForegroundColor = ConsoleColor.Red;
        Console.Error.Write(text);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Warn(string text)
    {
        WarnText(text);
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void WarnText(string text)
    {
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.Error.Write(text);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Info(string text)
    {
        InfoText(text);
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void InfoText(string text)
    {
        Console.ForegroundColor = ConsoleColor.Cyan;
        Console.Error.Write(text);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void EmInfo(string text)
    {
        EmInfoText(text);
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void EmInfoText(string text)
    {
        Console.ForegroundColor = ConsoleColor.Magenta;
        Console.Error.Write(text);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Succeed(string text)
    {
        SucceedText(text);
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void SucceedText(string text)
    {
        Console.ForegroundColor = ConsoleColor.Green;
        Console.Error.Write(text);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Fail(string text)
    {
        FailText(text);
        Ln(true);
    }

    [DebuggerStepThrough]
    public static void FailText(string text)
    {
        // Uses the same red as ErrorText, so Fail and Error output look identical.
        Console.ForegroundColor = ConsoleColor.Red;
        Console.Error.Write(text);
        Console.ResetColor();
    }
}
