/*
 * Provides read and write access to a SQLite lemma file whose rows hold phonetics, ids and a
 * frequency rank in addition to the base columns. Reads reuse the base SelectColumns and
 * ReadEntity pattern, widened to nine columns, and every query method returns null, zero or an
 * empty sequence when no connection is open. Writes go through InitTable, which creates the table
 * and its indexes, then CreateOrUpdateAll inside a transaction. The nested Factory opens a
 * writable connection for a given path but does not create the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using IxvoNo.Common;
using IxvoNo.Internal;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;

namespace IxvoNo.Lexicon;

/// <summary>
/// Dictionary lemma database implementation using SQLite.
/// </summary>
public class LiteLemmaDs : LemmaDsLexicon<LiteLemmaEntity, LiteLemmaEntity.Builder>
{
    // {{{ --- Lifecycle hooks ---

    internal LiteLemmaDs(SqliteConnection conn) : base(conn) { }
    // }}} --- Lifecycle hooks ---
    // {{{ --- ReadEntity ---

    protected override string SelectColumns =>
        "iid, lemma, title, def, id, \"refId\", \"phoneticA\", \"phoneticB\", \"freqRank\"";

    /// <summary>
    /// Ordinals 4 to 8 extend the base layout in the same order as SelectColumns; a NULL freqRank
    /// becomes 0.
    /// </summary>
    protected override LiteLemmaEntity ReadEntity(SqliteDataReader reader)
    {
        var b = new LiteLemmaEntity.Builder { Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0) };
        b.Key = reader.IsDBNull(1) ? null : reader.GetString(1);
        b.Title = reader.IsDBNull(2) ? null : reader.GetString(2);
        b.Def = reader.IsDBNull(3) ? null : reader.GetString(3);
        b.Id = reader.IsDBNull(4) ? null : reader.GetString(4);
        b.RefId = reader.IsDBNull(5) ? null : reader.GetString(5);
        b.PhoneticA = reader.IsDBNull(6) ? null : reader.GetString(6);
        b.PhoneticB = reader.IsDBNull(7) ? null : reader.GetString(7);
        b.FreqRank = reader.IsDBNull(8) ? 0 : reader.GetInt32(8);
        return b.Build();
    }

    // }}} --- ReadEntity ---

    // {{{ --- Query operations ---

    public int Count()
    {
        // With no open connection, the count is reported as 0 rather than throwing.
        if (Conn == null) return 0;
        const string sql = "SELECT COUNT(*) FROM \"Entries\"";
        return Conn.QueryScalar<int>(sql);
    }

    public IEnumerable<LiteLemmaEntity> FindAll()
    {
        if (Conn == null) return Array.Empty<LiteLemmaEntity>();

        var sql = "SELECT " + SelectColumns + " FROM \"Entries\"";
        return Conn.Query(sql, ReadEntity);
    }

    public LiteLemmaEntity FindOneByKey(string key)
    {
        // The single-row finders return null when there is no connection, while the sequence
        // methods return an empty array.
        if (Conn == null) return null;

        var sql = "SELECT " + SelectColumns + " FROM \"Entries\" WHERE lemma = @key LIMIT 1";
        return Conn.QuerySingle(sql, ReadEntity,
            ("key", key));
    }

    public LiteLemmaEntity FindOneById(string id)
    {
        if (Conn == null) return null;

        var sql = "SELECT " + SelectColumns + " FROM \"Entries\" WHERE id = @id LIMIT 1";
        return Conn.QuerySingle(sql, ReadEntity,
            ("id", id));
    }

    /// <summary>
    /// Returns every row with the exact lemma, whereas FindOneByKey stops at the first one.
    /// </summary>
    public IEnumerable<LiteLemmaEntity> FindByKey(string key)
    {
        if (Conn == null) return Array.Empty<LiteLemmaEntity>();

        var sql = "SELECT " + SelectColumns + " FROM \"Entries\" WHERE lemma = @key";
        return Conn.Query(sql, ReadEntity,
            ("key", key));
    }

    // }}} --- Query operations ---
    // {{{ --- Write operations ---

    public void InitTable()
    {
        // Only InitTable throws on a missing connection; the other members of this class return a
        // default value.
        if (Conn == null) throw new InvalidOperationException("Db not open");

        // The IF NOT EXISTS clauses let this run again on an existing file; the indexes cover the
        // lemma, id and refId columns used by the finders.
        const string sql = @"
CREATE TABLE IF NOT EXISTS ""Entries"" (iid INTEGER PRIMARY KEY, lemma TEXT, title TEXT, def TEXT, id TEXT, ""refId"" TEXT, ""phoneticA"" TEXT, ""phoneticB"" TEXT, ""freqRank"" INTEGER DEFAULT 0);
CREATE INDEX IF NOT EXISTS idx_entries_lemma ON ""Entries""(lemma);
CREATE INDEX IF NOT EXISTS idx_entries_id ON ""Entries""(id);
CREATE INDEX IF NOT EXISTS idx_entries_refid ON ""Entries""(""refId"");";
        Conn.ExecuteAll(sql);
    }

    public bool CreateOrUpdateAll(IEnumerable<LiteLemmaEntity> entities)
    {
        if (Conn == null) return false;

        Conn.RunInTransaction(conn =>
        {
            // One command is prepared and reused for every entity; its parameters are looked up as
            // "@" followed by the column name, so they must be created with those names.
            using var cmd = conn.CreateInsertCommand("Entries",
                "iid",
                "lemma",
                "title",
                "def",
                "id",
                "refId",
                "phoneticA",
                "phoneticB",
                "freqRank");
            foreach (var entity in entities)
            {
                // A null Iid is sent as NULL, which SQLite fills with a new rowid for the INTEGER
                // PRIMARY KEY column on insert.
                cmd.Parameters["@iid"].Value = entity.Iid.HasValue ? (object)entity.Iid.Value : DBNull.Value;
                cmd.Parameters["@lemma"].Value = entity.Key ?? (object)DBNull.Value;
                cmd.Parameters["@title"].Value = entity.Title ?? (object)DBNull.Value;
                cmd.Parameters["@def"].Value = entity.Def ?? (object)DBNull.Value;
                cmd.Parameters["@id"].Value = entity.Id ?? (object)DBNull.Value;
                cmd.Parameters["@refId"].Value = entity.RefId ?? (object)DBNull.Value;
                cmd.Parameters["@phoneticA"].Value = entity.PhoneticA ?? (object)DBNull.Value;
                cmd.Parameters["@phoneticB"].Value = entity.PhoneticB ?? (object)DBNull.Value;
                // FreqRank is an int, so it is always written as a number, never NULL.
                cmd.Parameters["@freqRank"].Value = entity.FreqRank;
                cmd.ExecuteNonQuery();
            }
        });

        // True here only means a connection was open; it reports nothing about how many rows were
        // written.
        return true;
    }

    public void Vacuum()
    {
        if (Conn == null) return;
        Conn.ExecuteAll("VACUUM");
    }
    // }}} --- Write operations ---

    // {{{ --- Factory ---

    /// <summary>
    /// Factory for loading or creating LiteLemmaDs instances.
    /// </summary>
    public class Factory
    {
        private readonly IFileStore _fileStore;

        /// <summary>
        /// The file store is resolved once here, so constructing the factory fails if IFileStore is
        /// not registered.
        /// </summary>
        public Factory(IServiceProvider ioC)
        {
            _fileStore = ioC.GetRequiredService<IFileStore>();
        }

        public LiteLemmaDs CreateDs(string dbFilePath)
        {
            var nativePath = _fileStore.NativePath(dbFilePath);
            var dir = Path.GetDirectoryName(nativePath);
            if (dir != null) _fileStore.EnsureFolderExists(dir);
            // The second argument is false, so the connection is writable; callers must run
            // InitTable themselves on a new file.
            var conn = SqliteHelper.Open(nativePath, false);
            return new LiteLemmaDs(conn);
        }
    }

    // }}} --- Factory ---
}
