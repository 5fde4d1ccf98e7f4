/*
 * Lexicon backed by a SQLite table named kvmain that maps keys to HTML values. The connection
 * opens in the constructor and stays open until Dispose. InitTable creates the table and a unique
 * key index, BatchCreateOrUpdate writes rows in one transaction, and LookupHtmlResult reads a
 * single row by exact key.
 */
using Microsoft.Data.Sqlite;
using IxvoNo.Internal.Sqlite;

namespace IxvoNo.Lexicon.Kv;

public class KvSqliteLexicon : IKvSqliteLexicon
{
    private SqliteConnection? _conn;

    public string ShortName { get; } = "kvmain";

    public string Name => ShortName;

    public string Title { get; set; } = string.Empty;

    public string FromLangTag { get; set; } = string.Empty;
    public string ToLangTag { get; set; } = string.Empty;

    public KvSqliteLexicon(string filePath, bool readOnly = false)
    {
        _conn = SqliteHelper.Open(filePath, readOnly);
    }

    public HtmlResult LookupHtmlResult(string searchString, string? langCode = null)
    {
        // After Dispose the connection is null, so lookups return empty instead of failing.
        if (string.IsNullOrWhiteSpace(searchString) || _conn == null)
        {
            return HtmlResult.Empty;
        }

        // The key is matched exactly and without trimming. The column has no collation, so SQLite
        // compares the TEXT case-sensitively.
        const string sql = "SELECT iid, \"key\", \"value\" FROM kvmain WHERE \"key\" = @key LIMIT 1";
        var entity = SqliteHelper.QuerySingle(_conn, sql, ReadEntity, ("key", searchString));
        if (entity == null || entity.IsEmpty)
        {
            return HtmlResult.Empty;
        }

        return new HtmlResult.Builder 
        {
            HeadWord = entity.Key ?? string.Empty,
            HtmlContent = entity.Value ?? string.Empty
        }.Build();
    }

    public TextResult LookupTextResult(string searchString, string? langCode = null)
    {
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return TextResult.Empty;
        }

        // Text lookups return Empty for every input.
        return TextResult.Empty;
    }

    public void InitTable()
    {
        if (_conn == null) throw new InvalidOperationException("Db not open");
        // The unique index allows at most one row per key. IF NOT EXISTS lets this run again on an
        // existing file without error.
        const string sql = @"CREATE TABLE IF NOT EXISTS kvmain (iid INTEGER PRIMARY KEY, ""key"" TEXT, ""value"" TEXT);" +
                           @"CREATE UNIQUE INDEX IF NOT EXISTS idx_kvmain_key ON kvmain(""key"");";
        SqliteHelper.ExecuteAll(_conn, sql);
    }

    public IReadOnlyList<KvEntity> BatchCreateOrUpdate(IEnumerable<KvEntity> entities)
    {
        if (_conn == null) throw new InvalidOperationException("Db not open");

        var results = new List<KvEntity>();

        SqliteHelper.RunInTransaction(_conn, conn =>
        {
            using (var cmd = SqliteHelper.CreateInsertCommand(conn, "kvmain", new[] { "iid", "key", "value" }))
            {
                foreach (var content in entities)
                {
                    // A null Iid is bound as SQL NULL, which SQLite turns into a new rowid for an
                    // INTEGER PRIMARY KEY column.
                    cmd.Parameters["@iid"].Value = content.Iid.HasValue ? (object)content.Iid.Value : DBNull.Value;
                    cmd.Parameters["@key"].Value = (object?)content.Key ?? DBNull.Value;
                    cmd.Parameters["@value"].Value = (object?)content.Value ?? DBNull.Value;

                    cmd.ExecuteNonQuery();
                    // The input entities are collected as given, so their Iid does not pick up any
                    // rowid that SQLite generated.
                    results.Add(content);
                }
            }
        });

        return results;
    }

    public void Dispose()
    {
        // A second Dispose does nothing, because the field is cleared.
        _conn?.Dispose();
        _conn = null;
    }

    private static KvEntity ReadEntity(SqliteDataReader reader)
    {
        var builder = new KvEntity.Builder();
        // Column positions follow the SELECT order: iid, key, value.
        builder.Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0);
        builder.Key = reader.IsDBNull(1) ? null : reader.GetString(1);
        builder.Value = reader.IsDBNull(2) ? null : reader.GetString(2);
        return builder.Build();
    }
}
