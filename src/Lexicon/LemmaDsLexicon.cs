/*
 * Serves dictionary lookups from the "Entries" table of an open SQLite connection, turning each
 * row into a TEntity through a TBuilder. SelectColumns and ReadEntity form a matched pair that
 * every query here uses, so subclasses extend both together to read more columns. Lookup,
 * LookupTextResult and BatchLookup stamp the lexicon's language tags onto results through
 * FillLangTags, while LookupHtmlResult reads the row directly and hands it to the optional
 * formatter set by SetDefFormatter. Once Conn is null, whether never set or after Dispose, every
 * lookup returns an empty result instead of querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using IxvoNo.Common;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;
using IxvoNo.Internal.Sqlite;

namespace IxvoNo.Lexicon;

/// <summary>
/// TBuilder must build TEntity, so ReadEntity and FillLangTags can create entities of the concrete
/// type without knowing it.
/// </summary>
public class LemmaDsLexicon<TEntity, TBuilder> : ILemmaLexicon<TEntity>, ILiteralLexicon, IDisposable
    where TEntity : LemmaEntity, new()
    where TBuilder : LemmaEntity.LemmaEntityBuilder<TEntity>, new()
{
    public string ShortName { get; } = "Entries";
    public string Title { get; set; } = string.Empty;
    public string FromLangTag { get; set; } = "en";
    public string ToLangTag { get; set; } = "zh";

    protected SqliteConnection Conn;

    protected LemmaDsLexicon(SqliteConnection conn) { Conn = conn; }

    public string Name => ShortName;

    /// <summary>
    /// Common SELECT columns for reading TEntity entries.
    /// </summary>
    protected virtual string SelectColumns => "iid, lemma, title, def";

    /// <summary>
    /// Read a TEntity from a SqliteDataReader.
    /// Subclasses can override for extended columns.
    /// </summary>
    protected virtual TEntity ReadEntity(SqliteDataReader reader)
    {
        // Column ordinals 0 to 3 follow the order in SelectColumns; changing one without the other
        // misreads columns.
        var b = new TBuilder { Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0) };
        b.Key = reader.IsDBNull(1) ? null : reader.GetString(1);
        b.Title = reader.IsDBNull(2) ? null : reader.GetString(2);
        b.Def = reader.IsDBNull(3) ? null : reader.GetString(3);
        return b.Build();
    }

    // {{{ --- Lookup ---

    public HtmlResult LookupHtmlResult(string searchString, string langCode)
    {
        if (Conn == null || string.IsNullOrEmpty(searchString))
            return HtmlResult.Empty;

        // This does not go through Lookup, so the entity given to the formatter carries no
        // language tags.
        var sql = "SELECT " + SelectColumns + " FROM \"Entries\" WHERE lemma = @key LIMIT 1";
        var entity = Conn.QuerySingle<TEntity>(sql, ReadEntity,
            ("key", searchString));

        if (entity.IsNullOrEmpty())
            return HtmlResult.Empty;

        // With no formatter set, the raw Def text is used as the HTML, and an entry with a null
        // Def yields an empty string.
        var html = _defFormatter?.Format(entity) ?? entity.Def ?? string.Empty;

        return new HtmlResult.Builder
        {
            HeadWord = entity.Key,
            HtmlContent = html
        }.Build();
    }

    /// <summary>
    /// The definition as text: one line per part of speech of Def, read as PosMultipleDefsFormatter
    /// reads it.
    /// </summary>
    public TextResult LookupTextResult(string searchString, string langCode = null)
    {
        // Lookup never returns null, so a miss is detected through IsNullOrEmpty on the fresh
        // TEntity it returns.
        var entity = Lookup(searchString);
        if (entity.IsNullOrEmpty())
            return TextResult.Empty;

        // Parts of speech with no definitions are dropped, so an entry whose Def parses to nothing
        // gives a TextResult with an empty list.
        var defs = PosMultipleDef.ParseList(entity.Def)
            .Where(d => d.Defs.Count > 0)
            .Select(d => d.ToSimpleString())
            .ToList();
        return new TextResult(entity.Key, defs);
    }

    public TEntity Lookup(string searchString)
    {
        if (Conn == null || string.IsNullOrEmpty(searchString))
            return new TEntity();

        var sql = "SELECT " + SelectColumns + " FROM \"Entries\" WHERE lemma = @key LIMIT 1";
        var entity = Conn.QuerySingle<TEntity>(sql, ReadEntity,
            ("key", searchString));

        // A missing row becomes a new empty TEntity so callers never receive null from this
        // method.
        if (entity == null)
            return new TEntity();

        return FillLangTags(entity);
    }

    /// <summary>
    /// Batch lookup — uses SQL IN clause instead of N individual queries.
    /// </summary>
    public virtual IReadOnlyDictionary<string, TEntity> BatchLookup(IReadOnlyList<string> keys)
    {
        return BatchLookupByColumn(keys, "lemma");
    }

    /// <summary>
    /// Batch lookup by a specific column name.
    /// </summary>
    protected IReadOnlyDictionary<string, TEntity> BatchLookupByColumn(IReadOnlyList<string> keys, string columnName)
    {
        if (Conn == null || keys.Count == 0)
            return new Dictionary<string, TEntity>();

        // Parameters are named k0, k1, … by position, and a null key is sent as an empty string
        // rather than NULL.
        var parameters = keys.Select((x, i) => ("k" + i, (object)(x ?? string.Empty))).ToArray();
        var placeholders = parameters.Select(p => "@" + p.Item1);
        // The column name is placed in the SQL as a quoted identifier, not as a parameter, while
        // each key value stays a parameter.
        var sql = $"SELECT {SelectColumns} FROM \"Entries\" WHERE \"{columnName}\" IN ({string.Join(",", placeholders)})";

        var entities = Conn.Query(sql, ReadEntity, parameters).ToList();
        var results = new Dictionary<string, TEntity>();
        foreach (var entity in entities)
        {
            var filled = FillLangTags(entity);
            // The dictionary is keyed by the entity's Key, which Build lowercases, and rows with
            // an empty Key are skipped; when two rows share a key, the later one replaces the
            // earlier.
            if (!string.IsNullOrEmpty(filled.Key))
                results[filled.Key] = filled;
        }
        return results;
    }

    // }}} --- Lookup ---
    // {{{ --- Utilities ---

    protected TEntity FillLangTags(TEntity entity)
    {
        // Rebuilds through a fresh builder, so a new entity is returned and the one passed in
        // keeps its original tags.
        var builder = new TBuilder();
        builder.CopyFrom(entity);
        builder.FromLangTag = FromLangTag;
        builder.ToLangTag = ToLangTag;
        return builder.Build();
    }

    private ILemmaEntityFormatter<TEntity> _defFormatter;
    public void SetDefFormatter(ILemmaEntityFormatter<TEntity> defFormatter) { _defFormatter = defFormatter; }

    // {{{ --- IDisposable ---

    public virtual void Dispose()
    {
        // Clearing Conn makes later calls take the null-connection branches instead of touching a
        // disposed connection.
        Conn?.Dispose();
        Conn = null;
    }

    // }}} --- IDisposable ---

}
