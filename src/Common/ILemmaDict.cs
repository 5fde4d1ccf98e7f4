using System;
using IxvoNo.WordNet;

namespace IxvoNo.Common
{
    /// <summary>
    /// Provides lemma loop-up functionality
    /// </summary>
    public interface ILemmaDict : IDisposable
    {
        /// <summary>
        /// Answers per part of speech; a word may be defined under one and not another.
        /// </summary>
        bool IsDefined(string word, PartOfSpeech pos);
    }
}
