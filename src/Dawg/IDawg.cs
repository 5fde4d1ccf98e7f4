/*
 * Lookup over character sequences: payload by whole word, longest shared prefix length, and prefix
 * matches.
 */
using System.Collections.Generic;

namespace IxvoNo.Dawg
{
    interface IDawg<TPayload>
    {
        TPayload this[IEnumerable<char> word] { get; }
        int GetLongestCommonPrefixLength(IEnumerable<char> word);
        IEnumerable<KeyValuePair<string, TPayload>> MatchPrefix(IEnumerable<char> prefix);
        int GetNodeCount();
    }
}
