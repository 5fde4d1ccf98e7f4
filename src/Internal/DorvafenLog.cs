/*
 * Wraps another ILogger, passing log calls and scopes straight through, while IsEnabled also
 * requires the level to reach the LogLevel property, which defaults to Trace and so filters
 * nothing.
 */
using Microsoft.Extensions.Logging;

namespace IxvoNo.Internal;

internal class DorvafenLog(ILogger logger) : ILogger
{
    public LogLevel LogLevel { get; set; }

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        logger.Log(logLevel, eventId, state, exception, formatter);
    }

    public bool IsEnabled(LogLevel logLevel)
    {
        // Log does not consult this check, so the LogLevel threshold only affects callers that
        // test IsEnabled first.
        return logLevel >= LogLevel && logger.IsEnabled(logLevel);
    }

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull
    {
        return logger.BeginScope(state);
    }
}
