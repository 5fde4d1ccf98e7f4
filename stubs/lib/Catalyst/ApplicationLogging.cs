// Stands in for the application logging hook of the Catalyst NLP library (no registry serves it):
// loggers come from the factory the application sets at start-up.
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace IxvoNo.Catalyst
{
    /// <summary>
    /// Hands out loggers from <see cref="LoggerFactory"/>; until an application sets one, they discard what
    /// they are given.
    /// </summary>
    public static class ApplicationLogging
    {
        public static ILoggerFactory LoggerFactory { get; set; } = NullLoggerFactory.Instance;

        public static ILogger CreateLogger<T>() => LoggerFactory.CreateLogger<T>();
    }
}
