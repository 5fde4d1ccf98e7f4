/*
 * Extension methods on Microsoft.Extensions.Logging's ILogger that give per-level Is*Enabled
 * checks and Debug, Info, Warn, Error, Fatal and Trace helpers. All of them funnel into the two
 * Log0 overloads, which call ILogger.Log with an int state of 0 and a formatter that produces the
 * final text. The string overloads test the level first, the Func overloads leave filtering to the
 * logger, and the *0 overloads with args only forward to the matching *Format or *Exception
 * method. LoggerHereExtensions adds null-tolerant wrappers that take a Here and run the log call
 * through Here.AttachHere with Dorvafen.s_hashPath. Fatal maps to LogLevel.Critical throughout.
 */
using System.ComponentModel;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Internal;

#pragma warning disable CA2017 // args count. https://learn.microsoft.com/en-us/dotnet/fundamentals/code-analysis/quality-rules/ca2017

public static partial class LoggerExtensions
{
    /// <summary>
    /// Each Is*Enabled method throws ArgumentNullException for a null logger before querying it.
    /// The string-based helpers below rely on this as their only null check.
    /// </summary>
    public static bool IsDebugEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Debug);
    }

    public static bool IsErrorEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Error);
    }

    public static bool IsFatalEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Critical);
    }

    public static bool IsInfoEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Information);
    }

    public static bool IsTraceEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Trace);
    }

    public static bool IsWarnEnabled(this ILogger logger)
    {
        GuardAgainstNullLogger(logger);
        return logger.IsEnabled(LogLevel.Warning);
    }

    #region Log

    /// <summary>
    /// State is the constant 0, and the formatter ignores both state and exception, so the text
    /// comes entirely from messageFunc, which runs only when the logger invokes the formatter.
    /// </summary>
    public static void Log0(this ILogger logger, LogLevel logLevel, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        // The int 0 fills the generic TState slot; the underscores discard the formatter's state
        // and exception parameters.
        logger.Log(logLevel, default(EventId), 0, null, (_, _) => messageFunc());
    }

    /// <summary>
    /// The exception is not handed to ILogger.Log, whose exception argument is null here. It
    /// reaches the output only as text appended after a newline.
    /// </summary>
    public static void Log0(this ILogger logger, LogLevel logLevel, Func<string> messageFunc, Exception? exception, params object?[] formatParams)
    {
        GuardAgainstNullLogger(logger);
        // Everything below runs inside the formatter, so the message, the formatting and the
        // exception text are built only when the logger calls it.
        logger.Log(logLevel, default(EventId), 0, null, (_, _) =>
        {
            string message = messageFunc();
            // Formatting is skipped for null or empty formatParams, so "{0} done" with no args is
            // logged as is, while with args ["load"] it becomes "load done". InvariantCulture
            // keeps 1.5 as "1.5" whatever the thread culture. A placeholder beyond the supplied
            // args makes string.Format throw FormatException when the formatter runs.
            if (formatParams is { Length: > 0 })
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, message, formatParams);
            string exceptionPart = exception == null ? "" : "\n" + exception;
            return message + exceptionPart;
        });
    }

    #endregion Log

    #region Debug

    /// <summary>
    /// Func overloads skip the IsEnabled check and leave filtering to the logger's own Log
    /// implementation.
    /// </summary>
    public static void Debug0(this ILogger logger, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        logger.Log0(LogLevel.Debug, messageFunc);
    }

    /// <summary>
    /// A call with a single string binds here rather than to the params overload, because C#
    /// prefers the non-expanded form, so the text never passes through string.Format.
    /// </summary>
    public static void Debug0(this ILogger logger, string message)
    {
        if (logger.IsDebugEnabled())
        {
            logger.Log0(LogLevel.Debug, message.AsFunc());
        }
    }

    /// <summary>
    /// Only forwards; the enabled check happens in DebugFormat.
    /// </summary>
    public static void Debug0(this ILogger logger, string message, params object?[] args)
    {
        logger.DebugFormat(message, args);
    }

    /// <summary>
    /// The exception comes first here but second in DebugException, which this forwards to.
    /// </summary>
    public static void Debug0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.DebugException(message, exception, args);
    }

    /// <summary>
    /// Formats only when args is non-empty, via LogFormat and the exception-less path of Log0.
    /// </summary>
    public static void DebugFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsDebugEnabled())
        {
            logger.LogFormat(LogLevel.Debug, message, args);
        }
    }

    /// <summary>
    /// Passes an empty args array, so braces in message are kept literally.
    /// </summary>
    public static void DebugException(this ILogger logger, string message, Exception exception)
    {
        if (logger.IsDebugEnabled())
        {
            logger.Log0(LogLevel.Debug, message.AsFunc(), exception, Array.Empty<object>());
        }
    }

    /// <summary>
    /// Reaches the same Log0 as LogFormat but with an exception, which is appended to the text.
    /// </summary>
    public static void DebugException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsDebugEnabled())
        {
            logger.Log0(LogLevel.Debug, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Debug

    #region Error

    /// <summary>
    /// The Error region repeats the Debug pattern: the Func overload is unfiltered, the string
    /// overloads are checked with IsErrorEnabled, and the *0 overloads with args forward to
    /// ErrorFormat or ErrorException.
    /// </summary>
    public static void Error0(this ILogger logger, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        logger.Log0(LogLevel.Error, messageFunc);
    }

    public static void Error0(this ILogger logger, string message)
    {
        if (logger.IsErrorEnabled())
        {
            logger.Log0(LogLevel.Error, message.AsFunc());
        }
    }

    public static void Error0(this ILogger logger, string message, params object?[] args)
    {
        logger.ErrorFormat(message, args);
    }

    public static void Error0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.ErrorException(message, exception, args);
    }

    public static void ErrorFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsErrorEnabled())
        {
            logger.LogFormat(LogLevel.Error, message, args);
        }
    }

    /// <summary>
    /// Error has no two-argument ErrorException, so calls with only a message and an exception bind
    /// here with an empty args array and no formatting occurs.
    /// </summary>
    public static void ErrorException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsErrorEnabled())
        {
            logger.Log0(LogLevel.Error, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Error

    #region Fatal

    /// <summary>
    /// Has no guard of its own; a null logger is rejected inside Log0.
    /// </summary>
    public static void Fatal0(this ILogger logger, Func<string> messageFunc)
    {
        logger.Log0(LogLevel.Critical, messageFunc);
    }

    /// <summary>
    /// Uses LogLevel.Critical, as every Fatal helper does.
    /// </summary>
    public static void Fatal0(this ILogger logger, string message)
    {
        if (logger.IsFatalEnabled())
        {
            logger.Log0(LogLevel.Critical, message.AsFunc());
        }
    }

    public static void Fatal0(this ILogger logger, string message, params object?[] args)
    {
        logger.FatalFormat(message, args);
    }

    public static void Fatal0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.FatalException(message, exception, args);
    }

    public static void FatalFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsFatalEnabled())
        {
            logger.LogFormat(LogLevel.Critical, message, args);
        }
    }

    public static void FatalException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsFatalEnabled())
        {
            logger.Log0(LogLevel.Critical, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Fatal

    #region Info

    /// <summary>
    /// The Info, Trace and Warn regions repeat the Debug pattern at LogLevel.Information, Trace and
    /// Warning.
    /// </summary>
    public static void Info0(this ILogger logger, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        logger.Log0(LogLevel.Information, messageFunc);
    }

    public static void Info0(this ILogger logger, string message)
    {
        if (logger.IsInfoEnabled())
        {
            logger.Log0(LogLevel.Information, message.AsFunc());
        }
    }

    public static void Info0(this ILogger logger, string message, params object?[] args)
    {
        logger.InfoFormat(message, args);
    }

    public static void Info0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.InfoException(message, exception, args);
    }

    public static void InfoFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsInfoEnabled())
        {
            logger.LogFormat(LogLevel.Information, message, args);
        }
    }

    public static void InfoException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsInfoEnabled())
        {
            logger.Log0(LogLevel.Information, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Info

    #region Trace

    public static void Trace0(this ILogger logger, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        logger.Log0(LogLevel.Trace, messageFunc);
    }

    public static void Trace0(this ILogger logger, string message)
    {
        if (logger.IsTraceEnabled())
        {
            logger.Log0(LogLevel.Trace, message.AsFunc());
        }
    }

    public static void Trace0(this ILogger logger, string message, params object?[] args)
    {
        logger.TraceFormat(message, args);
    }

    public static void Trace0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.TraceException(message, exception, args);
    }

    public static void TraceFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsTraceEnabled())
        {
            logger.LogFormat(LogLevel.Trace, message, args);
        }
    }

    public static void TraceException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsTraceEnabled())
        {
            logger.Log0(LogLevel.Trace, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Trace

    #region Warn

    public static void Warn0(this ILogger logger, Func<string> messageFunc)
    {
        GuardAgainstNullLogger(logger);
        logger.Log0(LogLevel.Warning, messageFunc);
    }

    public static void Warn0(this ILogger logger, string message)
    {
        if (logger.IsWarnEnabled())
        {
            logger.Log0(LogLevel.Warning, message.AsFunc());
        }
    }

    public static void Warn0(this ILogger logger, string message, params object?[] args)
    {
        logger.WarnFormat(message, args);
    }

    public static void Warn0(this ILogger logger, Exception exception, string message, params object?[] args)
    {
        logger.WarnException(message, exception, args);
    }

    public static void WarnFormat(this ILogger logger, string message, params object?[] args)
    {
        if (logger.IsWarnEnabled())
        {
            logger.LogFormat(LogLevel.Warning, message, args);
        }
    }

    public static void WarnException(this ILogger logger, string message, Exception exception, params object?[] formatParams)
    {
        if (logger.IsWarnEnabled())
        {
            logger.Log0(LogLevel.Warning, message.AsFunc(), exception, formatParams);
        }
    }

    #endregion Warn

    #region Implementation

    /// <summary>
    /// Used by the Is*Enabled checks and by the Log0 and Func overloads. It throws for a null
    /// logger instead of ignoring it, unlike LoggerHereExtensions.
    /// </summary>
    private static void GuardAgainstNullLogger(ILogger logger)
    {
        if (logger == null)
        {
            throw new ArgumentNullException(nameof(logger));
        }
    }

    /// <summary>
    /// Shared by the *Format helpers and Dorvafen.Log. It performs no IsEnabled check of its own,
    /// and every caller in this code checks first.
    /// </summary>
    internal static void LogFormat(this ILogger logger, LogLevel logLevel, string message, params object?[] args)
    {
        Log0(logger, logLevel, message.AsFunc(), null, args);
    }

    #endregion Implementation

    #pragma warning disable CA1801 // args not used

    private static T Return<T>(this T value)
    {
        return value;
    }

    #pragma warning restore CA1801 // args not used

    /// <summary>
    /// Wraps a value in a function returning it, for the Log0 overloads that take a message
    /// function.
    /// </summary>
    internal static Func<T> AsFunc<T>(this T value) where T : class
    {
        return () => value;
    }
}

#pragma warning restore CA2017 // args count

/// <summary>
/// Unlike LoggerExtensions, every method here returns silently for a null logger instead of
/// throwing. The level check happens later, inside the *Format or *Exception helper called in the
/// delegate.
/// </summary>
public static class LoggerHereExtensions
{
    [Localizable(false)]
    public static void Trace(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        // The log call runs inside the delegate given to Here.AttachHere together with
        // Dorvafen.s_hashPath.
        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            // TraceFormat checks IsTraceEnabled, so at a disabled level the call still passes
            // through AttachHere but writes nothing.
            logger.TraceFormat(message, args);
        });
    }

    /// <summary>
    /// Overloads that take contextType use the AttachHere overload that also receives it.
    /// </summary>
    [Localizable(false)]
    public static void Trace(this ILogger? logger, Here here, Type contextType, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.TraceFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Info(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            logger.InfoFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Debug(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            logger.DebugFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Debug(this ILogger? logger, Here here, Type contextType, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.DebugFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Warn(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            logger.WarnFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Warn(this ILogger? logger, Here here, Type contextType, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.WarnFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Error(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            logger.ErrorFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Error(this ILogger? logger, Here here, Type contextType, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.ErrorFormat(message, args);
        });
    }

    /// <summary>
    /// Calls ErrorException with an empty message and no args, so the written text is a newline
    /// followed by the exception text.
    /// </summary>
    [Localizable(false)]
    public static void Error(this ILogger? logger, Here here, Exception exception, Type? contextType = default)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.ErrorException(string.Empty, exception);
        });
    }

    /// <summary>
    /// A null message is replaced by an empty one. string.Format on an empty format returns an
    /// empty string, so any args are then dropped.
    /// </summary>
    [Localizable(false)]
    public static void Error(this ILogger? logger, Here here, Exception exception, Type? contextType = default, string? message = default, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.ErrorException(message ?? string.Empty, exception, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(this ILogger? logger, Here here, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, () =>
        {
            logger.FatalFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(this ILogger? logger, Here here, Type contextType, string message, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            logger.FatalFormat(message, args);
        });
    }

    [Localizable(false)]
    public static void Fatal(this ILogger? logger, Here here, Exception exception, Type? contextType = default, string? message = default, params object?[] args)
    {
        if (logger == null)
        {
            return;
        }

        // This check runs before AttachHere, so a Fatal call with args but no message throws
        // ArgumentException and logs nothing. Error's matching overload has no such check.
        if (args.Length > 0 && message == null)
        {
            throw new ArgumentException("message shouldn't be null when args specified", nameof(message));
        }

        Here.AttachHere(here, Dorvafen.s_hashPath, contextType, () =>
        {
            // message can only be null here when args is empty; the empty fallback then yields
            // just the exception text after a newline.
            logger.FatalException(message ?? string.Empty, exception, args);
        });
    }
}
