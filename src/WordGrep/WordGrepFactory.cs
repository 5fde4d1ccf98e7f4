/*
 * Creates a new grep object on each call and gives each grep that logs a logger for its own type
 * from the shared logger factory.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.WordNet;

namespace IxvoNo.WordGrep;

public class WordGrepFactory : IWordGrepFactory
{
    private readonly ILoggerFactory _loggerFactory;

    public WordGrepFactory(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
    }
    
    public IWordGrep CreateSouldLikeGrep()
    {
        return new SoundLikeGrep(_loggerFactory.CreateLogger<SoundLikeGrep>());
    }
    
    public IWordGrep CreateWildcardGrep()
    {
        return new WildcardGrep();
    }

    public IWordGrep CreateRegExGrep()
    {
        return new RegexGrep(_loggerFactory.CreateLogger<RegexGrep>());
    }

    /// <summary>
    /// Each call returns a fresh instance, so the post-check set up in one grep's constructor is
    /// never shared between callers.
    /// </summary>
    public IWordGrep CreateScrabbleGrep()
    {
        return new ScrabbleGrep(_loggerFactory.CreateLogger<ScrabbleGrep>());
    }

    public IWordGrep CreateAnagramGrep()
    {
        return new AnagramGrep(_loggerFactory.CreateLogger<AnagramGrep>());
    }
}
