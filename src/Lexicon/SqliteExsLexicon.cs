/*
 * Read-only lookup over one SQLite file that holds both the Exses and LemmaExses tables. Open must
 * run first: it opens the connection, counts Exses rows into ItemCount and picks Id, Name and
 * Category from the file name. Until then, and after Dispose, lookups return empty results.
 * LookupExses reads a lemma's id list and then fetches each Exs row by rowid, while GetExs fetches
 * one row by rowid or by its id column.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class SqliteExsLexicon(IServiceProvider ioC, string filePath) : IExsLexicon
{
    /// <summary>
    /// Resolved once at construction, so both the connection and the file-name match in Open use
    /// this native path.
    /// </summary>
    private readonly string _filePath = ioC.GetRequiredService<IFileStore>().NativePath(filePath);

    private SqliteConnection? _conn;

    private readonly ExsLexiconInfo _info = new();

    public IExsLexiconInfo Info => _info;

    public string Id => Info.Id;

    public string Name => Info.Name;

    public string FromLangTag => _info.FromLangTag;

    public string ToLangTag => Info.ToLangTag;

    public ExsCategory Category => Info.Category;

    public int ItemCount => Info.ItemCount;

    public IReadOnlyList<IExs> LookupExses(string lemma)
    {
        // A null or empty lemma, or a closed connection, gives a new empty list, never null.
        if (string.IsNullOrEmpty(lemma) || _conn is null)
            return new List<IExs>();
        
        var lemmaExses = SqliteHelper.QuerySingle(_conn,
            "SELECT rowid, \"Lemma\", \"ExsIds\" FROM \"LemmaExses\" WHERE \"Lemma\" = @lemma LIMIT 1",
            ReadLemmaExsesEntity,
            ("lemma", lemma));

        // A row whose IsEmpty is true is treated like a missing lemma.
        if (lemmaExses is null || lemmaExses.IsEmpty)
            return new List<IExs>();

        var result = new List<IExs>();

        // Runs one query per id, in list order. Ids with no matching row, or whose entity is
        // empty, are skipped: with ids 3 and 17 and no row 17, the result holds only row 3.
        foreach (var rowid in lemmaExses.ExsIds)
        {
            var entity = SqliteHelper.QuerySingle(_conn,
                "SELECT rowid, \"Text\", \"Trans\", \"Src\", id FROM \"Exses\" WHERE rowid = @iid LIMIT 1",
                ReadExsEntity,
                ("iid", rowid));
            if (entity is not null && !entity.IsEmpty)
                result.Add(entity);
        }

        return result;
    }

    public IExs GetExs(int exsIid)
    {
        // Ids of zero or below return the shared Empty instance without querying, as do a closed
        // connection and a missing row.
        if (exsIid <= 0 || _conn is null)
            return ExsEntity.Empty;

        return SqliteHelper.QuerySingle(_conn,
            "SELECT rowid, \"Text\", \"Trans\", \"Src\", id FROM \"Exses\" WHERE rowid = @iid LIMIT 1",
            ReadExsEntity,
            ("iid", exsIid)) ?? ExsEntity.Empty;
    }

    public IExs GetExs(string exsId)
    {
        // Blank or whitespace ids return Empty without querying; the match is on the id text
        // column, not on rowid.
        if (string.IsNullOrWhiteSpace(exsId) || _conn is null)
            return ExsEntity.Empty;

        return SqliteHelper.QuerySingle(_conn,
            "SELECT rowid, \"Text\", \"Trans\", \"Src\", id FROM \"Exses\" WHERE id = @id LIMIT 1",
            ReadExsEntity,
            ("id", exsId)) ?? ExsEntity.Empty;
    }

    public void Dispose()
    {
        _conn?.Dispose();
        _conn = null;
    }

    /// <summary>Opens connection to the DB.</summary>
    public void Open()
    {
        // ItemCount is counted once here and not refreshed afterwards.
        _conn = SqliteHelper.Open(_filePath, true);
        _info.ItemCount = SqliteHelper.QueryScalar<int>(_conn, "SELECT COUNT(*) FROM \"Exses\"");
        // Only the file name is compared, exactly and case-sensitively, so a renamed file falls to
        // the last branch with Category Unspecified.
        var fn = Path.GetFileName(_filePath);
        if (fn == "EnZhAuthExs.db3")
        {
            _info.Id = "5e418b7f5f83a50000a336ac";
            _info.Name = "Auth Exses";
            _info.Category = ExsCategory.Auth;
        }
        else if (fn == "EnZhWebExs.db3")
        {
            _info.Id = "5e418b7f5f83a50000a336ad";
            _info.Name = "Web Exses";
            _info.Category = ExsCategory.Web;
        }
        else if(fn == "EnZhWebExs_f100_s3.db3")
        {
            _info.Id = "5e418b7f5f83a50000a336ae";
            _info.Name = "Web Exses F100 S3";
            _info.Category = ExsCategory.Web;
        }
        else if (fn == "EnZhWebExs_f30_s3.db3")
        {
            _info.Id = "5e418b7f5f83a50000a336af";
            _info.Name = "Web Exses F30 S3";
            _info.Category = ExsCategory.Web;
        }
        else
        {
            _info.Id = "5e418db6ab0b9400009822d0";
            _info.Name = "Unknown Exses";
            _info.Category = ExsCategory.Unspecified;
        }
        // The language tags are the same for every file, whichever branch matched.
        _info.FromLangTag = "en";
        _info.ToLangTag = "zh";
    }

    /* ---------- Entity mapping for ExsDs ---------- */

    private static ExsEntity ReadExsEntity(SqliteDataReader reader)
    {
        // Column indices follow the select lists used in this class: rowid, Text, Trans, Src, id.
        var builder = new ExsEntity.Builder
        {
            Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0),
            Text = reader.IsDBNull(1) ? null : reader.GetString(1),
            Trans = reader.IsDBNull(2) ? null : reader.GetString(2),
            Src = reader.IsDBNull(3) ? null : reader.GetString(3),
            Id = reader.IsDBNull(4) ? null : reader.GetString(4),
        };
        return builder.Build();
    }

    /* ---------- Entity mapping for LemmaExsesDs ---------- */

    private static LemmaExsesEntity ReadLemmaExsesEntity(SqliteDataReader reader)
    {
        // Uses the same JSON handling as LemmaExsesDs: NULL or a JSON null becomes an empty list.
        var builder = new LemmaExsesEntity.Builder
        {
            Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0),
            Lemma = reader.IsDBNull(1) ? null : reader.GetString(1),
            ExsIds = reader.IsDBNull(2)
                ? new List<int>()
                : (System.Text.Json.JsonSerializer.Deserialize<List<int>>(reader.GetString(2)) ?? new List<int>())
        };
        return builder.Build();
    }
}
