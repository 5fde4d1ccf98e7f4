/*
 * Opens lemma lexicon files either read-only or editable, both through one path. It maps the path
 * to a native location and makes sure the folder exists, then opens the connection and applies any
 * language tags given. Finally it attaches the lite entity formatter and creates the table only
 * for a new, writable file.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Common;
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;

namespace IxvoNo.Lexicon;

/// <summary>
/// Factory for loading or creating LiteLemmaLexicon instances.
/// </summary>
public class LiteLemmaDsLexiconFactory : ILiteLemmaDsLexiconFactory
{
    private readonly IFileStore _fileStore;
    private readonly IWordMorphFactory _wordMorphFactory;

    public LiteLemmaDsLexiconFactory(IServiceProvider ioC, IWordMorphFactory wordMorphFactory)
    {
        _fileStore = ioC.GetRequiredService<IFileStore>();
        _wordMorphFactory = wordMorphFactory;
    }

    public ILiteLemmaLexicon OpenLexicon(string lexiconFilePath, string fromLangTag, string toLangTag)
        => OpenLexiconInternal(lexiconFilePath, fromLangTag, toLangTag, readOnly: true);

    public IEditableLiteLemmaLexicon OpenEditableLexicon(string lexiconFilePath, string fromLangTag, string toLangTag)
        => OpenLexiconInternal(lexiconFilePath, fromLangTag, toLangTag, readOnly: false);

    private LiteLemmaLexicon OpenLexiconInternal(string lexiconFilePath, string fromLangTag, string toLangTag, bool readOnly)
    {
        Check.NotEmpty(lexiconFilePath, nameof(lexiconFilePath));
        var nativePath = _fileStore.NativePath(lexiconFilePath);
        var dir = Path.GetDirectoryName(nativePath);
        if (dir != null) _fileStore.EnsureFolderExists(dir);

        // Existence is checked before the connection is opened, so the flag reflects the file's
        // state before this call.
        bool exists = _fileStore.FileExists(lexiconFilePath);
        var conn = SqliteHelper.Open(nativePath, readOnly);
        var lexicon = new LiteLemmaLexicon(conn, _wordMorphFactory);

        // Empty or null tags leave the lexicon's defaults in place.
        if (!string.IsNullOrEmpty(fromLangTag)) lexicon.FromLangTag = fromLangTag;
        if (!string.IsNullOrEmpty(toLangTag)) lexicon.ToLangTag = toLangTag;

        lexicon.SetDefFormatter(new LiteLemmaEntityFormatter());
        // A read-only open of a missing file never creates the table, and an existing file is
        // never re-initialised.
        if (!exists && !readOnly)
            lexicon.InitTable();
        return lexicon;
    }
}
