/*
 * Static logging front end that writes through two process-wide loggers: g_log for ordinary
 * entries and g_uex for user-facing error entries. SetGlobalLogger installs both. Until then, or
 * when a level is disabled, every call is a no-op, because Log and LogException check for null and
 * IsEnabled. Each public level method wraps its write in a delegate passed to Here.AttachHere
 * along with s_hashPath, and the exception overloads also pass contextType. Fatal maps to
 * LogLevel.Critical, and Uex writes at Information level to g_uex with typeof(Uex) as context.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Internal;

#pragma warning disable MA0048

public static class Dorvafen
{
    /// <summary>
    /// SetGlobalLogger is the only member of this class that assigns these fields; they stay null
    /// until it runs.
    /// </summary>
    public static ILogger? g_log;
    public static ILogger? g_uex;

    /// <summary>
    /// Passed to every Here.AttachHere call in this class and in LoggerHereExtensions.
    /// </summary>
    public static readonly bool s_hashPath = true;

    /// <summary>
    /// A later call replaces both loggers. Passing the same logger for both sends user errors and
    /// ordinary entries to one place.
    /// </summary>
    public static void SetGlobalLogger(ILogger logger, ILogger uex)
    {
        g_log = logger;
        g_uex = uex;
    }

    /// <summary>
    /// The compiler fills the caller attributes at each call site, so Here() with no arguments
    /// records the calling member, source file and line.
    /// </summary>
    public static Here Here([CallerMemberName] string? memberName = null, [CallerFilePath] string? filePath = null, [CallerLineNumber] int lineNumber = 0)
    {
        return new Here(memberName, filePath, lineNumber);
    }

    /// <summary>
    /// Logs a Debug entry only when message is given; the returned stopwatch is already running
    /// either way.
    /// </summary>
    public static Stopwatch CreateStopwatch(Here here = default, string? message = null)
    {
        if (message != null)
        {
            Debug(here, "Stopwatch started: " + message);
        }

        return Stopwatch.StartNew();
    }

    /// <summary>
    /// Log a UEX (USER ERROR). It is expected that such exceptions are reported to the user. So please include a meaningful text.
    /// </summary>
    /// <param name="here"> A egde helper to track the occurrence. </param>
    /// <param name="message"> User friendly message. </param>
    /// <param name="args"> One or more associated arguments. </param>
    [Localizable(false)]
    public static void Uex(Here here, string message, params object?[] args)
    {
        // Writes to g_uex rather than g_log; if g_uex is unset, the entry is dropped by the null
        // check in Log.
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_uex, LogLevel.Information, here, typeof(Uex), message, args);
        });
    }

    [Localizable(false)]
    public static void Trace(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Trace, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Trace(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Trace, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Info(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Information, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Info(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Information, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Debug(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Debug, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Debug(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Debug, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Warn(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Warning, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Warn(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Warning, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Warn(Here here, Exception exception, Type? contextType = default, string? message = default, params object?[] args)
    {
        // Exception overloads use the AttachHere overload that also takes contextType, and message
        // and args may be omitted.
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, contextType, () =>
        {
            LogException(g_log, LogLevel.Warning, here, contextType, exception, message, args);
        });
    }

    [Localizable(false)]
    public static void Error(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Error, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Error(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Error, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Error(Here here, Exception exception, Type? contextType = default, string? message = default, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, contextType, () =>
        {
            LogException(g_log, LogLevel.Error, here, contextType, exception, message, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(Here here, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Critical, here, null, message, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(Here here, Type contextType, string message, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, () =>
        {
            Log(g_log, LogLevel.Critical, here, contextType, message, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(Here here, Exception exception, Type? contextType = default, string? message = default, params object?[] args)
    {
        IxvoNo.Internal.Here.AttachHere(here, s_hashPath, contextType, () =>
        {
            LogException(g_log, LogLevel.Critical, here, contextType, exception, message, args);
        });
    }

    private static void Log(
        ILogger? logger,
        LogLevel level,
        Here here,
        Type? context,
        string? message, params object?[] args)
    {
        // The enabled check comes before LogFormat, so a disabled level returns before any closure
        // or formatting work. Formatting happens only when args is non-empty, so a message with
        // braces and no args is logged literally.
        if (logger != null && logger.IsEnabled(level))
        {
            logger.LogFormat(level, message, args);

            return;
        }
    }

    private static void LogException(
        ILogger? logger,
        LogLevel level,
        Here here,
        Type? context,
        Exception exception,
        string? message, params object?[] args)
    {
        if (logger != null && logger.IsEnabled(level))
        {
            // A null message becomes empty, so the entry text is then just a newline followed by
            // the exception's text.
            message ??= string.Empty;
            logger.Log0(level, message.AsFunc(), exception, args);

            return;
        }
    }
}
