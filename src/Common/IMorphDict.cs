using System;
using IxvoNo.WordNet;

namespace IxvoNo.Common
{
    /// <summary>
    /// Provides functionnalities to find the lemma of a given grammatical form.
    /// </summary>
    public interface IMorphDict : IDisposable
    {
        /// <summary>
        /// Lookup is by part of speech; the same form may reduce differently under each.
        /// </summary>
        string FindLemma(string word, PartOfSpeech pos);
    }
}
