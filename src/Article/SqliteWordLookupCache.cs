/*
 * Persists word lookup results in a SQLite table keyed by provider, model, language pair,
 * normalized word and detail level. LoadAsync and SaveAsync normalize keys the same way (trimmed,
 * lower-cased, blank becomes empty), which is what lets a saved record be found again. Both do
 * their work synchronously and return already-completed tasks. The connection opened in the
 * constructor is shared by every call and closed by Dispose.
 */
using Microsoft.Data.Sqlite;
using IxvoNo.Internal.Sqlite;
using System.Text.Json;

namespace IxvoNo.Article;

public sealed class SqliteWordLookupCache : IWordLookupCache, IDisposable
{
    private readonly SqliteConnection _connection;

    /// <summary>
    /// Creates the parent directory when the path has one, then opens the file read-write and
    /// creates the table if needed, so the cache is usable as soon as it is constructed.
    /// </summary>
    public SqliteWordLookupCache(string filePath)
    {
        var directoryPath = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrWhiteSpace(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        _connection = SqliteHelper.Open(filePath, readOnly: false);
        EnsureSchema();
    }

    public Task<IReadOnlyList<WordLookupCacheRecord>> LoadAsync(
        IReadOnlyList<string> words,
        string sourceLang,
        string targetLang,
        string providerId,
        string model,
        CancellationToken ct = default)
    {
        if (words.Count == 0)
        {
            return Task.FromResult<IReadOnlyList<WordLookupCacheRecord>>(Array.Empty<WordLookupCacheRecord>());
        }

        // Example: [" Run ", "run", "", "Jump"] becomes ["run", "jump"], and only these normalized
        // keys are queried.
        var normalizedWords = words
            .Select(word => word.Trim().ToLowerInvariant())
            .Where(word => !string.IsNullOrWhiteSpace(word))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        if (normalizedWords.Length == 0)
        {
            return Task.FromResult<IReadOnlyList<WordLookupCacheRecord>>(Array.Empty<WordLookupCacheRecord>());
        }

        var records = new List<WordLookupCacheRecord>();
        // Batches of 400 keep each statement at 404 parameters, below SQLite's traditional default
        // limit of 999 host parameters. Example: 950 words run three queries, of 400, 400 and 150
        // words.
        foreach (var batch in BatchWords(normalizedWords, 400))
        {
            // Key values go through NormalizeValue with blank mapped to empty, which matches what
            // SaveAsync stores.
            var parameters = new List<(string, object?)>
            {
                ("providerId", NormalizeValue(providerId) ?? string.Empty),
                ("model", NormalizeValue(model) ?? string.Empty),
                ("sourceLang", NormalizeValue(sourceLang) ?? string.Empty),
                ("targetLang", NormalizeValue(targetLang) ?? string.Empty)
            };

            var placeholders = new List<string>(batch.Count);
            for (var index = 0; index < batch.Count; index++)
            {
                var name = $"word{index}";
                placeholders.Add($"@{name}");
                parameters.Add((name, batch[index]));
            }

            // The query does not filter by detail level, so a word saved at several levels returns
            // one record per level.
            var sql = $"""
                SELECT providerId, model, sourceLang, targetLang, wordKey, detailLevel, payloadJson
                FROM WordLookupCache
                WHERE providerId = @providerId
                  AND model = @model
                  AND sourceLang = @sourceLang
                  AND targetLang = @targetLang
                  AND wordKey IN ({string.Join(", ", placeholders)})
                """;

            var batchRecords = SqliteHelper.Query(_connection, sql, reader =>
            {
                // A null deserialization result becomes an empty WordLookupResult. The stored
                // wordKey and detailLevel columns then override whatever the payload holds.
                var result = JsonSerializer.Deserialize<WordLookupResult>(reader.GetString(6), JsonSerializerOptions.Web) ?? new WordLookupResult();
                return new WordLookupCacheRecord
                {
                    ProviderId = reader.GetString(0),
                    Model = reader.GetString(1),
                    SourceLang = reader.GetString(2),
                    TargetLang = reader.GetString(3),
                    Result = result with
                    {
                        WordKey = reader.GetString(4),
                        DetailLevel = (WordLookupDetailLevel)reader.GetInt32(5)
                    }
                };
            }, parameters.ToArray());

            records.AddRange(batchRecords);
        }

        return Task.FromResult<IReadOnlyList<WordLookupCacheRecord>>(records);
    }

    /// <summary>
    /// Writes all records in one transaction, using a single command whose parameter values are
    /// reassigned for each record. An empty input writes nothing.
    /// </summary>
    public Task SaveAsync(IEnumerable<WordLookupCacheRecord> records, CancellationToken ct = default)
    {
        var recordList = records.ToList();
        if (recordList.Count == 0)
        {
            return Task.CompletedTask;
        }

        SqliteHelper.RunInTransaction(_connection, connection =>
        {
            using var command = connection.CreateCommand();
            // INSERT OR REPLACE acts on the six-column primary key: saving a word at an existing
            // detail level overwrites that row, and rows at other levels are kept.
            command.CommandText = """
                INSERT OR REPLACE INTO WordLookupCache (providerId, model, sourceLang, targetLang, wordKey, detailLevel, payloadJson, updatedAt)
                VALUES (@providerId, @model, @sourceLang, @targetLang, @wordKey, @detailLevel, @payloadJson, @updatedAt)
                """;

            command.Parameters.Add(new SqliteParameter("@providerId", null));
            command.Parameters.Add(new SqliteParameter("@model", null));
            command.Parameters.Add(new SqliteParameter("@sourceLang", null));
            command.Parameters.Add(new SqliteParameter("@targetLang", null));
            command.Parameters.Add(new SqliteParameter("@wordKey", null));
            command.Parameters.Add(new SqliteParameter("@detailLevel", null));
            command.Parameters.Add(new SqliteParameter("@payloadJson", null));
            command.Parameters.Add(new SqliteParameter("@updatedAt", null));

            foreach (var record in recordList)
            {
                // Source and NeedsUpgrade are reset before serializing, so the stored payload does
                // not carry them. The word key is normalized the same way as LoadAsync's keys.
                var normalized = record.Result with
                {
                    Source = WordLookupSource.Unknown,
                    NeedsUpgrade = false,
                    WordKey = NormalizeValue(record.Result.WordKey) ?? string.Empty
                };

                command.Parameters["@providerId"].Value = NormalizeValue(record.ProviderId) ?? string.Empty;
                command.Parameters["@model"].Value = NormalizeValue(record.Model) ?? string.Empty;
                command.Parameters["@sourceLang"].Value = NormalizeValue(record.SourceLang) ?? string.Empty;
                command.Parameters["@targetLang"].Value = NormalizeValue(record.TargetLang) ?? string.Empty;
                command.Parameters["@wordKey"].Value = normalized.WordKey;
                command.Parameters["@detailLevel"].Value = (int)normalized.DetailLevel;
                command.Parameters["@payloadJson"].Value = JsonSerializer.Serialize(normalized, JsonSerializerOptions.Web);
                // Round-trip ISO 8601 text in UTC.
                command.Parameters["@updatedAt"].Value = DateTimeOffset.UtcNow.ToString("O");
                command.ExecuteNonQuery();
            }
        });

        return Task.CompletedTask;
    }

    public void Dispose()
    {
        _connection.Dispose();
    }

    /// <summary>
    /// Both statements use IF NOT EXISTS, so opening an existing file leaves its data intact.
    /// </summary>
    private void EnsureSchema()
    {
        SqliteHelper.ExecuteAll(_connection,
            """
            CREATE TABLE IF NOT EXISTS WordLookupCache (
                providerId TEXT NOT NULL,
                model TEXT NOT NULL DEFAULT '',
                sourceLang TEXT NOT NULL,
                targetLang TEXT NOT NULL,
                wordKey TEXT NOT NULL,
                detailLevel INTEGER NOT NULL,
                payloadJson TEXT NOT NULL,
                updatedAt TEXT NOT NULL,
                PRIMARY KEY (providerId, model, sourceLang, targetLang, wordKey, detailLevel)
            );
            CREATE INDEX IF NOT EXISTS idx_word_lookup_cache_word
                ON WordLookupCache(providerId, model, sourceLang, targetLang, wordKey);
            """);
    }

    /// <summary>
    /// Lazily yields copies of consecutive slices. The last slice holds the remainder, and an empty
    /// list yields nothing.
    /// </summary>
    private static IEnumerable<IReadOnlyList<string>> BatchWords(IReadOnlyList<string> words, int batchSize)
    {
        for (var index = 0; index < words.Count; index += batchSize)
        {
            var count = Math.Min(batchSize, words.Count - index);
            var values = new string[count];
            for (var offset = 0; offset < count; offset++)
            {
                values[offset] = words[index + offset];
            }

            yield return values;
        }
    }

    /// <summary>
    /// Null or whitespace becomes null so callers can substitute an empty string. Other values are
    /// trimmed and lower-cased invariantly; for example, " EN " becomes "en".
    /// </summary>
    private static string? NormalizeValue(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim().ToLowerInvariant();
    }
}
