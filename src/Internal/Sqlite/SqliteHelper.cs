using Microsoft.Data.Sqlite;

namespace IxvoNo.Internal.Sqlite;

/// <summary>
/// Thin helpers over Microsoft.Data.Sqlite. Parameters are given as (name, value) pairs, names
/// without '@'; every value is bound, never put into the SQL text.
/// </summary>
public static class SqliteHelper
{
    public static SqliteConnection Open(string path, bool readOnly = false)
    {
        var builder = new SqliteConnectionStringBuilder
        {
            DataSource = path,
            Mode = readOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate,
            Pooling = false,
        };
        var conn = new SqliteConnection(builder.ToString());
        conn.Open();
        return conn;
    }

    /// <summary>
    /// Runs the query and maps every row; the rows are read before returning.
    /// </summary>
    public static IEnumerable<T> Query<T>(this SqliteConnection conn, string sql, Func<SqliteDataReader, T> map,
        params (string name, object? value)[] p)
    {
        using var cmd = CreateCommand(conn, sql, p);
        using var reader = cmd.ExecuteReader();
        var results = new List<T>();
        while (reader.Read())
            results.Add(map(reader));
        return results;
    }

    /// <summary>
    /// The first row mapped, or null (default) when there is none.
    /// </summary>
    public static T? QuerySingle<T>(this SqliteConnection conn, string sql, Func<SqliteDataReader, T> map,
        params (string name, object? value)[] p)
    {
        using var cmd = CreateCommand(conn, sql, p);
        using var reader = cmd.ExecuteReader();
        return reader.Read() ? map(reader) : default;
    }

    /// <summary>
    /// The first column of the first row, converted to T (COUNT(*) comes back as a long).
    /// </summary>
    public static T QueryScalar<T>(this SqliteConnection conn, string sql, params (string name, object? value)[] p)
    {
        using var cmd = CreateCommand(conn, sql, p);
        var value = cmd.ExecuteScalar();
        if (value is null or DBNull)
            return default!;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Executes SQL that may hold several statements.
    /// </summary>
    public static void ExecuteAll(this SqliteConnection conn, string sql)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Runs the action in one transaction: committed when it returns, rolled back when it throws.
    /// </summary>
    public static void RunInTransaction(this SqliteConnection conn, Action<SqliteConnection> action)
    {
        using var transaction = conn.BeginTransaction();
        action(conn);
        transaction.Commit();
    }

    /// <summary>
    /// An INSERT OR REPLACE into the table with one parameter "@column" per column, to be filled
    /// and executed once per row.
    /// </summary>
    public static SqliteCommand CreateInsertCommand(this SqliteConnection conn, string table, params string[] columns)
    {
        var cmd = conn.CreateCommand();
        cmd.CommandText = $"INSERT OR REPLACE INTO \"{table}\" ({string.Join(", ", columns.Select(c => $"\"{c}\""))}) " +
                          $"VALUES ({string.Join(", ", columns.Select(c => "@" + c))})";
        foreach (var column in columns)
            cmd.Parameters.Add(new SqliteParameter("@" + column, DBNull.Value));
        return cmd;
    }

    private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, (string name, object? value)[] p)
    {
        var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (name, value) in p)
            cmd.Parameters.AddWithValue("@" + name, value ?? DBNull.Value);
        return cmd;
    }
}
