/*
 * Opens a KvSqliteLexicon read-write at the file store's native path for the given name, creating
 * the containing folder first.
 */
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal;
using IxvoNo.Internal.File;

namespace IxvoNo.Lexicon.Kv;

public class KvSqliteLexiconFactory : IKvSqliteLexiconFactory
{
    private readonly IFileStore _fileStore;

    public KvSqliteLexiconFactory(IServiceProvider ioC)
    {
        _fileStore = ioC.GetRequiredService<IFileStore>();
    }

    public IKvSqliteLexicon OpenLexicon(string lexiconFilePath)
    {
        Check.NotEmpty(lexiconFilePath, nameof(lexiconFilePath));

        var native = _fileStore.NativePath(lexiconFilePath);
        var folder = Path.GetDirectoryName(native);
        // GetDirectoryName returns null for a root path, and in that case no folder is created.
        if (folder != null)
            _fileStore.EnsureFolderExists(folder);

        return new KvSqliteLexicon(native, readOnly: false);
    }
}
