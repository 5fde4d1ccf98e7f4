/*
 * Colored write helpers, one pair per ConsoleColor: the Ln form ends the line and the bare form
 * does not. Every pair funnels into ColorLn or Color, which set the foreground color, hand off to
 * Ln(string) or Text, and then reset the color. Output goes to stdout by default, or to stderr
 * when toStdErr is true. Ln(bool) writes only a line terminator and is used by the log helpers to
 * finish stderr messages.
 */
using System.Diagnostics;

namespace IxvoNo.Internal.CommandLine;

public static partial class ConEx
{
    /// <summary>
    /// GreenLn("ok") writes "ok" and a newline in green to stdout, while GreenLn("ok", true) sends
    /// them to stderr.
    /// </summary>
    [DebuggerStepThrough]
    public static void GreenLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Green, toStdErr);
    }

    /// <summary>
    /// Leaves the cursor on the same line, so Green("a") then Red("b") prints "ab" in two colors.
    /// </summary>
    [DebuggerStepThrough]
    public static void Green(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Green, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkGreenLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkGreen, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkGreen(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkGreen, toStdErr);
    }

    /// <summary>
    /// Unlike ConEx.Error, which always writes to stderr, RedLn writes to stdout unless toStdErr is
    /// true.
    /// </summary>
    [DebuggerStepThrough]
    public static void RedLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Red, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Red(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Red, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkRedLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkRed, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkRed(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkRed, toStdErr);
    }

    /// <summary>
    /// Same color as Warn, but Warn always uses stderr while this writes to stdout by default.
    /// </summary>
    [DebuggerStepThrough]
    public static void YellowLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Yellow, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Yellow(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Yellow, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkYellowLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkYellow, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkYellow(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkYellow, toStdErr);
    }

    [DebuggerStepThrough]
    public static void BlueLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Blue, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Blue(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Blue, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkBlueLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkBlue, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkBlue(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkBlue, toStdErr);
    }

    [DebuggerStepThrough]
    public static void GrayLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Gray, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Gray(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Gray, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkGrayLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkGray, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkGray(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkGray, toStdErr);
    }

    [DebuggerStepThrough]
    public static void WhiteLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.White, toStdErr);
    }

    [DebuggerStepThrough]
    public static void White(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.White, toStdErr);
    }

    [DebuggerStepThrough]
    public static void BlackLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Black, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Black(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Black, toStdErr);
    }

    /// <summary>
    /// Same color as Info, but it goes to stdout unless toStdErr is set.
    /// </summary>
    [DebuggerStepThrough]
    public static void CyanLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Cyan, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Cyan(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Cyan, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkCyanLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkCyan, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkCyan(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkCyan, toStdErr);
    }

    [DebuggerStepThrough]
    public static void MagentaLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.Magenta, toStdErr);
    }

    [DebuggerStepThrough]
    public static void Magenta(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.Magenta, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkMagentaLn(string text, bool toStdErr = false)
    {
        ColorLn(text, ConsoleColor.DarkMagenta, toStdErr);
    }

    [DebuggerStepThrough]
    public static void DarkMagenta(string text, bool toStdErr = false)
    {
        Color(text, ConsoleColor.DarkMagenta, toStdErr);
    }

    /// <summary>
    /// The color applies to the whole console, so anything written to either stream before the
    /// reset also appears in it. Because ResetColor restores the defaults, calling this inside
    /// another colored write drops the outer color for the text that follows.
    /// </summary>
    [DebuggerStepThrough]
    public static void ColorLn(string text, ConsoleColor color, bool toStdErr = false)
    {
        Console.ForegroundColor = color;
        Ln(text, toStdErr);
        Console.ResetColor();
    }

    /// <summary>
    /// Same set, write and reset sequence as ColorLn, but the newline is omitted.
    /// </summary>
    public static void Color(string text, ConsoleColor color, bool toStdErr = false)
    {
        Console.ForegroundColor = color;
        Text(text, toStdErr);
        Console.ResetColor();
    }

    [DebuggerStepThrough]
    public static void Ln(bool toStdErr = false)
    {
        if (toStdErr)
        {
            // Writing string.Empty with WriteLine emits only the stream's newline.
            Console.Error.WriteLine(string.Empty);
        }
        else
        {
            Console.Out.WriteLine(string.Empty);
        }
    }

    [DebuggerStepThrough]
    public static void Ln(string text, bool toStdErr = false)
    {
        // With toStdErr false the line goes to Console.Out, so it can be redirected apart from the
        // log output.
        if (toStdErr)
        {
            Console.Error.WriteLine(text);
        }
        else
        {
            Console.Out.WriteLine(text);
        }
    }

    [DebuggerStepThrough]
    public static void Text(string text, bool toStdErr = false)
    {
        // Text("a") then Text("b") prints "ab" with no separator.
        if (toStdErr)
        {
            Console.Error.Write(text);
        }
        else
        {
            Console.Out.Write(text);
        }
    }
}
