/*
 * Wraps one SQLite connection to a table named Exses. The nested Factory resolves a path through
 * the file store, makes sure its folder exists and opens the connection. The data source then
 * counts, reads, creates and bulk-writes rows through SqliteHelper, and every entity it reads is
 * built by ReadEntity, whose column indices follow SelectColumns. After Dispose the connection is
 * null, so reads return zero, empty or null, writes return false and InitTable throws.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;

namespace IxvoNo.Lexicon;

public class ExsDs : IExsDs
{

    /// <summary>
    /// Null once Dispose has run; every public method checks it first.
    /// </summary>
    private SqliteConnection? _conn;

    /// <summary>
    /// rowid is listed explicitly because the table created by InitTable declares no primary key
    /// column; this order fixes the reader indices 0 to 4 in ReadEntity.
    /// </summary>
    private const string SelectColumns = "rowid, \"Text\", \"Trans\", \"Src\", id";

    internal ExsDs(SqliteConnection conn)
    {
        _conn = conn;
    }

    public class Factory : IExsDsFactory
    {
        private readonly IFileStore _fileStore;

        public Factory(IServiceProvider ioC)
        {
            _fileStore = ioC.GetRequiredService<IFileStore>();
        }

        public ExsDs CreateDs(string dbFilePath)
        {
            string nativePath = _fileStore.NativePath(dbFilePath);
            // Ensures the file's folder exists before SqliteHelper.Open is called; a path with no
            // directory part gives null and skips this step.
            string? dir = Path.GetDirectoryName(nativePath);
            if (dir != null)
                _fileStore.EnsureFolderExists(dir);
            var conn = SqliteHelper.Open(nativePath);
            return new ExsDs(conn);
        }
    }

    public int Count()
    {
        if (_conn is null) return 0;
        return SqliteHelper.QueryScalar<int>(_conn, "SELECT COUNT(*) FROM \"Exses\"");
    }

    public IEnumerable<ExsEntity> FindAll()
    {
        if (_conn is null) return Array.Empty<ExsEntity>();
        return SqliteHelper.Query(_conn, $"SELECT {SelectColumns} FROM \"Exses\"", ReadEntity);
    }

    public ExsEntity? FindByIid(long iid)
    {
        if (_conn is null) return null;
        return SqliteHelper.QuerySingle(_conn, $"SELECT {SelectColumns} FROM \"Exses\" WHERE rowid = @iid LIMIT 1", ReadEntity, ("iid", iid));
    }

    public ExsEntity? FindOneByText(string text)
    {
        if (_conn is null) return null;
        // Text is indexed by InitTable; with duplicate texts, LIMIT 1 returns whichever matching
        // row SQLite yields first.
        return SqliteHelper.QuerySingle(_conn, $"SELECT {SelectColumns} FROM \"Exses\" WHERE \"Text\" = @text LIMIT 1", ReadEntity, ("text", text));
    }

    public void InitTable()
    {
        if (_conn is null) throw new InvalidOperationException("Db not open");
        // Both statements use IF NOT EXISTS, so running this on an existing database leaves its
        // rows and index untouched.
        SqliteHelper.ExecuteAll(_conn, "CREATE TABLE IF NOT EXISTS \"Exses\" (\"Text\" TEXT NOT NULL DEFAULT '', \"Trans\" TEXT, \"Src\" TEXT, id TEXT);" +
            "CREATE INDEX IF NOT EXISTS idx_exses_text ON \"Exses\"(\"Text\");");
    }

    public bool CreateOrUpdateAll(IEnumerable<ExsEntity> entities)
    {
        if (_conn is null) return false;
        SqliteHelper.RunInTransaction(_conn, conn =>
        {
            // One command is built and reused: each entity only rebinds the five parameters, and
            // every execution runs in the same transaction. A null Iid binds DBNull for rowid.
            using var cmd = SqliteHelper.CreateInsertCommand(conn, "Exses", ["rowid", "Text", "Trans", "Src", "id"]);
            foreach (var entity in entities)
            {
                cmd.Parameters["@rowid"].Value = entity.Iid.HasValue ? entity.Iid.Value : DBNull.Value;
                cmd.Parameters["@Text"].Value = (object?)entity.Text ?? DBNull.Value;
                cmd.Parameters["@Trans"].Value = (object?)entity.Trans ?? DBNull.Value;
                cmd.Parameters["@Src"].Value = (object?)entity.Src ?? DBNull.Value;
                cmd.Parameters["@id"].Value = (object?)entity.Id ?? DBNull.Value;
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

    /* ---------- IDisposable Members ---------- */

    public void Dispose()
    {
        // Setting the field to null sends later calls down the closed-connection paths, and a
        // second Dispose does nothing.
        _conn?.Dispose();
        _conn = null;
    }

    /* ---------- Entity mapping ---------- */

   
    private static ExsEntity ReadEntity(SqliteDataReader reader)
    {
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

}
