using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal.File;
using System;

namespace IxvoNo.Lexicon;

public class ExsLexiconFactory(IServiceProvider ioC) : IExsLexiconFactory
{
    public IExsLexicon Create(string filePath)
    {
        // An empty path and a missing file both give a dummy lexicon, so callers never get null.
        if (string.IsNullOrEmpty(filePath))
        {
            // Return a dummy lexicon when no file path is provided
            return new DummyExsLexicon();
        }
        var fileStore = ioC.GetRequiredService<IFileStore>();
        if(!fileStore.FileExists(filePath))
        {
            // Return a dummy lexicon when the file does not exist
            return new DummyExsLexicon();
        }
        // Open is called here, so the lexicon returned already has its Info filled.
        var lexicon = new SqliteExsLexicon(ioC, filePath);
        lexicon.Open();
        return lexicon;
    }
}
