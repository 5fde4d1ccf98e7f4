/*
 * Follows the same connection-owning pattern as ExsDs, for a LemmaExses table that maps a lemma to
 * a list of integer ids. The list is stored as a JSON array in one text column. An empty or null
 * list is written as NULL, and NULL reads back as an empty list, so both come back the same way.
 * After Dispose, reads return zero, empty or null, writes return false and InitTable throws.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;
using System.Collections.Generic;
using System.Text.Json;

namespace IxvoNo.Lexicon;

public class LemmaExsesDs : ILemmaExsesDs
{
    private SqliteConnection? _conn;

    /// <summary>
    /// The column order sets reader indices 0 to 2 in ReadEntity; rowid is listed because the table
    /// declares no primary key.
    /// </summary>
    private const string SelectColumns = "rowid, \"Lemma\", \"ExsIds\"";

    internal LemmaExsesDs(SqliteConnection conn)
    {
        _conn = conn;
    }

    public class Factory : ILemmaExsesDsFactory
    {
        private readonly IFileStore _fileStore;

        public Factory(IServiceProvider ioC)
        {
            _fileStore = ioC.GetRequiredService<IFileStore>();
        }

        public LemmaExsesDs CreateDs(string dbFilePath)
        {
            string nativePath = _fileStore.NativePath(dbFilePath);
            string? dir = Path.GetDirectoryName(nativePath);
            if (dir != null)
                _fileStore.EnsureFolderExists(dir);
            var conn = SqliteHelper.Open(nativePath);
            return new LemmaExsesDs(conn);
        }
    }

    public int Count()
    {
        if (_conn is null) return 0;
        return SqliteHelper.QueryScalar<int>(_conn, "SELECT COUNT(*) FROM \"LemmaExses\"");
    }

    public IEnumerable<LemmaExsesEntity> FindAll()
    {
        if (_conn is null) return Array.Empty<LemmaExsesEntity>();
        return SqliteHelper.Query(_conn, $"SELECT {SelectColumns} FROM \"LemmaExses\"", ReadEntity);
    }

    public LemmaExsesEntity? FindOneByLemma(string lemma)
    {
        if (_conn is null) return null;
        // LIMIT 1 takes a single row even if several share the lemma; the Lemma index created by
        // InitTable serves this lookup.
        return SqliteHelper.QuerySingle(_conn, $"SELECT {SelectColumns} FROM \"LemmaExses\" WHERE \"Lemma\" = @lemma LIMIT 1", ReadEntity, ("lemma", lemma));
    }

    public void InitTable()
    {
        if (_conn is null) throw new InvalidOperationException("Db not open");
        SqliteHelper.ExecuteAll(_conn, "CREATE TABLE IF NOT EXISTS \"LemmaExses\" (\"Lemma\" TEXT NOT NULL DEFAULT '', \"ExsIds\" TEXT);" +
            "CREATE INDEX IF NOT EXISTS idx_lemmaexses_lemma ON \"LemmaExses\"(\"Lemma\");");
    }

    public bool CreateOrUpdateAll(IEnumerable<LemmaExsesEntity> entities)
    {
        if (_conn is null) return false;
        SqliteHelper.RunInTransaction(_conn, conn =>
        {
            using var cmd = SqliteHelper.CreateInsertCommand(conn, "LemmaExses", ["rowid", "Lemma", "ExsIds"]);
            foreach (var entity in entities)
            {
                cmd.Parameters["@rowid"].Value = entity.Iid.HasValue ? entity.Iid.Value : DBNull.Value;
                cmd.Parameters["@Lemma"].Value = (object?)entity.Lemma ?? DBNull.Value;
                // Ids are serialized as a JSON array, e.g. the list 3, 17 becomes the text [3,17];
                // an empty list is stored as NULL, not as [].
                cmd.Parameters["@ExsIds"].Value = entity.ExsIds != null && entity.ExsIds.Count > 0
                    ? JsonSerializer.Serialize(entity.ExsIds)
                    : DBNull.Value;
                cmd.ExecuteNonQuery();
            }
        });
        return true;
    }

    public void Vacuum()
    {
        if (_conn is null) return;
        SqliteHelper.ExecuteAll(_conn, "VACUUM");
    }

    public void Dispose()
    {
        _conn?.Dispose();
        _conn = null;
    }

    private static LemmaExsesEntity ReadEntity(SqliteDataReader reader)
    {
        var builder = new LemmaExsesEntity.Builder
        {
            Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0),
            Lemma = reader.IsDBNull(1) ? null : reader.GetString(1),
            ExsIds = reader.IsDBNull(2)
                ? new List<int>()
                : (JsonSerializer.Deserialize<List<int>>(reader.GetString(2)) ?? new List<int>())
        };
        return builder.Build();
    }
}
