/*
 * Opens a LemmaDsLexicon over a SQLite file. The path is checked, resolved through the file store
 * and its folder ensured before the connection opens. The lexicon's definition formatter is then
 * set to the given one, or to null by the one-argument overload.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;
using System;

namespace IxvoNo.Lexicon;

public class LemmaDsLexiconFactory(IServiceProvider ioC) : ILemmaDsLexiconFactory
{
    private readonly IFileStore _fileStore = ioC.GetRequiredService<IFileStore>();

    public ILemmaLexicon<LemmaEntity> OpenLexicon(string lexiconFilePath)
    {
        Check.NotEmpty(lexiconFilePath, nameof(lexiconFilePath));
        var lexicon = new LemmaDsLexicon(OpenConnection(lexiconFilePath));
        lexicon.SetDefFormatter(null);
        return lexicon;
    }

    public ILemmaLexicon<LemmaEntity> OpenLexicon(string lexiconFilePath, ILemmaEntityFormatter<LemmaEntity> defFormatter)
    {
        Check.NotEmpty(lexiconFilePath, nameof(lexiconFilePath));
        var lexicon = new LemmaDsLexicon(OpenConnection(lexiconFilePath));
        lexicon.SetDefFormatter(defFormatter);
        return lexicon;
    }

    private SqliteConnection OpenConnection(string filePath)
    {
        string nativePath = _fileStore.NativePath(filePath);
        string? dir = Path.GetDirectoryName(nativePath);
        if (dir != null)
            _fileStore.EnsureFolderExists(dir);
        return SqliteHelper.Open(nativePath);
    }
}

/// <summary>
/// Fixes the generic base to LemmaEntity and its Builder. The internal constructor keeps creation
/// inside this assembly, as the factory above does.
/// </summary>
public class LemmaDsLexicon : LemmaDsLexicon<LemmaEntity, LemmaEntity.Builder>
{

    internal LemmaDsLexicon(Microsoft.Data.Sqlite.SqliteConnection conn) : base(conn)
    {
    }
}
