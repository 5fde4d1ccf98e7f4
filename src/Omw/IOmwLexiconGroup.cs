using System;
using System.Collections.Generic;

namespace IxvoNo.Omw
{
    /// <summary>
    /// Several OMW lexicons opened together, translating words through the synsets they share.
    /// </summary>
    public interface IOmwLexiconGroup : IDisposable
    {
        IEnumerable<IOmwLexiconReader> Lexicons { get; }

        void Open(IEnumerable<string> lexiconFilePaths, string? langCode = null, bool useMemStream = false);

        void Open(IEnumerable<string> lexiconFilePaths, string[]? langCodes, bool useMemStream = false);

        /// <summary>
        /// The destination language's lemmas joined with "; ", or an empty string.
        /// </summary>
        string Lookup(string word, string sourceLangCode, string destLangCode);
    }
}
