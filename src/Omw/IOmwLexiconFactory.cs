/*
 * Opens an OMW lexicon reader from a stream or a file path.
 */
using System.IO;

namespace IxvoNo.Omw
{
    public interface IOmwLexiconFactory
    {
        IOmwLexiconReader OpenLexicon(Stream lexiconStream, bool useMemStream);

        IOmwLexiconReader OpenLexicon(string lexiconFilePath, bool useMemStream);
    }
}
