/*
 * Stores lemma entries in a SQLite "Entries" table and reads them back as LiteLemmaEntity objects.
 * Every read builds its SELECT from SelectColumns and maps rows through ReadEntity, so the column
 * list and the reader's ordinals must stay in step; results pass through FillLangTags before being
 * returned. Writes bind all nine columns by name through SetEntityParams, and InitTable creates
 * the table with its lemma, id and refId indexes. If the connection is null, reads return empty
 * results while writes and InitTable throw. LookupWithMorph adds apostrophe stripping and
 * fallbacks from an English IWordMorph on top of the base Lookup.
 */
namespace IxvoNo.Lexicon;

using System.Data;
using IxvoNo.Common;
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.File;
using IxvoNo.Internal.Sqlite;
using IxvoNo.Lexicon;
using IxvoNo.WordNet;

using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;

using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Lightweight lemma lexicon.
/// </summary>
public class LiteLemmaLexicon : LemmaDsLexicon<LiteLemmaEntity, LiteLemmaEntity.Builder>,
    IEditableLiteLemmaLexicon
{
    /// <summary>
    /// Used to create the English word-morph object each time LookupWithMorph misses on its direct
    /// lookups.
    /// </summary>
    private readonly IWordMorphFactory _wordMorphFactory;

    internal LiteLemmaLexicon(SqliteConnection conn, IWordMorphFactory wordMorphFactory) :
        base(conn)
    {
        this._wordMorphFactory = wordMorphFactory;
    }

    /// <summary>
    /// The order of these columns fixes the ordinals 0 to 8 that ReadEntity reads, so a column
    /// added here must also be read there at the matching position.
    /// </summary>
    protected override string SelectColumns => "iid, lemma, title, def, id, \"refId\", \"phoneticA\", \"phoneticB\", \"freqRank\"";

    /// <summary>
    /// Maps one row in SelectColumns order; a NULL in any column becomes null, except freqRank,
    /// where NULL becomes 0.
    /// </summary>
    protected override LiteLemmaEntity ReadEntity(SqliteDataReader reader)
    {
        var b = new LiteLemmaEntity.Builder
        {
            Iid = reader.IsDBNull(0) ? null : reader.GetInt64(0),
            Key = reader.IsDBNull(1) ? null : reader.GetString(1),
            Title = reader.IsDBNull(2) ? null : reader.GetString(2),
            Def = reader.IsDBNull(3) ? null : reader.GetString(3),
            Id = reader.IsDBNull(4) ? null : reader.GetString(4),
            RefId = reader.IsDBNull(5) ? null : reader.GetString(5),
            PhoneticA = reader.IsDBNull(6) ? null : reader.GetString(6),
            PhoneticB = reader.IsDBNull(7) ? null : reader.GetString(7),
            FreqRank = reader.IsDBNull(8) ? 0 : reader.GetInt32(8)
        };

        return b.Build();
    }

    #region Read

    /// <summary>
    /// Collects an entry and the entries pointing to it. The first query takes rows whose id equals
    /// refId and whose own refId is that value or empty. The second takes rows whose refId equals
    /// it but whose id differs, so a row that matches both queries is added only once. Results keep
    /// that order.
    /// </summary>
    public IReadOnlyList<LiteLemmaEntity> LookupByRefId(string refId)
    {
        if (this.Conn is null)
        {
            return Array.Empty<LiteLemmaEntity>();
        }

        var res = new List<LiteLemmaEntity>();
        var selectByIdResult = SqliteHelper.Query(
            conn: this.Conn,
            sql: $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE id = @id""",
            ReadEntity,
            ("id", refId))
            .Where(x => x.RefId == refId || string.IsNullOrEmpty(x.RefId));

        res.AddRange(selectByIdResult);

        var selectByRefIdResult = SqliteHelper.Query(
            conn: this.Conn,
            sql:  $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE "refId" = @refId""",
            ReadEntity,
            ("refId", refId))
            .Where(x => x.Id != refId); 

        res.AddRange(selectByRefIdResult);

        return res.Select(FillLangTags).ToList();
    }

    /// <inheritdoc/>
    public LiteLemmaEntity LookupById(string id)
    {
        // Never returns null: a null connection or an id with no row both yield a new empty
        // entity.
        if (this.Conn is null)
        {
            return new LiteLemmaEntity();
        }

        var e = SqliteHelper.QuerySingle<LiteLemmaEntity>(
                conn: this.Conn,
                sql: $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE id = @id LIMIT 1""",
                reader => ReadEntity(reader),
                ("id", id));

        return e is not null ? FillLangTags(e) : new LiteLemmaEntity();
    }

    /// <summary>
    /// Same contract as LookupById, but keyed on the integer primary key iid.
    /// </summary>
    public LiteLemmaEntity LookupByIid(long iid)
    {
        if (this.Conn is null)
        {
            return new LiteLemmaEntity();
        }

        var e = SqliteHelper.QuerySingle(
            conn: this.Conn,
            sql: $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE iid = @iid LIMIT 1""",
            ReadEntity,
            ("iid", iid));

        return e is not null ? FillLangTags(e) : new LiteLemmaEntity();
    }

    /// <summary>
    /// Fetches many ids in one query and maps each found entry by its Id; an empty list returns an
    /// empty dictionary without querying.
    /// </summary>
    public IReadOnlyDictionary<string, LiteLemmaEntity> BatchLookupIds(IReadOnlyList<string> ids)
    {
        if (this.Conn is null || ids.Count == 0)
        {
            return new Dictionary<string, LiteLemmaEntity>();
        }

        // Build batch query with IN clause
        var idParams = ids
            .Select((x, i) => ($"id{i}", (object)(x ?? string.Empty)))
            .ToArray();
        // Each id gets its own numbered parameter, so ids "a" and "b" give IN (@id0,@id1); a null
        // id is bound as an empty string.
        string sql = $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE id IN ({{string.Join(",", idParams.Select(p => "@" + p.Item1))}})""";

        var results = SqliteHelper.Query(this.Conn, sql, ReadEntity, idParams);
        var dict = new Dictionary<string, LiteLemmaEntity>();

        foreach (var entity in results)
        {
            var filled = FillLangTags(entity);
            if (!string.IsNullOrEmpty(filled.Id))
            {
                // Rows with an empty Id are skipped, a duplicate id keeps the last row read, and
                // requested ids with no row are absent from the result.
                dict[filled.Id] = filled;
            }
        }

        return dict;
    }

    /// <summary>
    /// Tries, in order, the normalized word, then an apostrophe-shortened form, then morphological
    /// forms; blank input returns LiteLemmaEntity.Empty at once.
    /// </summary>
    public LiteLemmaEntity LookupWithMorph(string word)
    {
        if (string.IsNullOrWhiteSpace(word))
        {
            return LiteLemmaEntity.Empty;
        }

        // Lowercases and maps ’ to ' and — to -, so the typographic and ASCII spellings of a word
        // are looked up the same way.
        string lw = word.ToLowerInvariant()
                        .Replace('’', '\'')
                        .Replace('—', '-');

        var r = this.Lookup(lw);

        if (r is null || r.IsEmpty)
        {
            // Note: This is a simple heurstic solution. Not all of
            // these words are palural forms.
            // The exceptional case: "this" is not become "thi"
            if (lw.Length > 2 && (lw[^2] == '’' || lw[^2] == '\''))
            {
                var suffix = lw.Substring(lw.Length - 1, 1)
                    .ToLowerInvariant();
                
                if (suffix == "d" || suffix == "t" || suffix == "s")
                {
                    // Drops the apostrophe and the letter after it: "didn't" becomes "didn" and
                    // "cat's" becomes "cat", while "this" is untouched because its second-to-last
                    // character is not an apostrophe.
                    lw = lw.Substring(0, lw.Length - 2);
                    r = this.Lookup(lw);
                }
            }
        }

        if (!r.IsEmpty)
        {
            return r;
        }

        // The word-morph object is disposed when this method returns, after LookupMorph has
        // finished using it.
        using var engWordMorph = this._wordMorphFactory.Create("eng");

        // lw may already be the shortened form from the apostrophe step, so the morphological
        // search starts from that.
        return this.LookupMorph(lw, engWordMorph);
    }
    #endregion

    /// <summary>
    /// Returns up to limit random base entries: no refId, an empty title, and a freqRank from 1 to
    /// maxFreqRank.
    /// </summary>
    public IReadOnlyList<LiteLemmaEntity> SampleByMaxFreqRank(
        int maxFreqRank,
        int limit)
    {
        if (this.Conn is null)
        {
            return Array.Empty<LiteLemmaEntity>();
        }

        var entities = SqliteHelper.Query(
            conn: this.Conn,
            sql: $$"""SELECT {{this.SelectColumns}} FROM "Entries" WHERE "refId" IS NULL AND title = '' AND "freqRank" > 0 AND "freqRank" <= @maxFreqRank""",
            reader => ReadEntity(reader),
            ("maxFreqRank", maxFreqRank));

        // OrderBy reads all matching rows and sorts them on fresh GUIDs before Take, so each call
        // can return a different sample.
        return entities
            .OrderBy(_ => Guid.NewGuid())
            .Take(limit)
            .Select(FillLangTags)
            .ToList();
    }

    #region Write

    /// <summary>
    /// Binds every column of entity to a fresh command and runs it once; the entity is returned as
    /// passed, not reread from the table.
    /// </summary>
    public LiteLemmaEntity CreateOrUpdate(LiteLemmaEntity entity)
    {
        if (this.Conn is null)
        {
            throw new InvalidOperationException("Db not open");
        }

        // The column names must match the parameter names SetEntityParams looks up, which are "@"
        // plus the column name.
        using var cmd = SqliteHelper.CreateInsertCommand(this.Conn, "Entries",
            "iid", "lemma", "title", "def", "id", "refId", "phoneticA", "phoneticB", "freqRank");

        SetEntityParams(cmd, entity);
        cmd.ExecuteNonQuery();

        return entity;
    }

    public IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdate(IEnumerable<LiteLemmaEntity> entities)
    {
        if (this.Conn is null)
        {
            throw new InvalidOperationException("Db not open");
        }

        var results = new List<LiteLemmaEntity>();

        // All rows go through one reused command inside RunInTransaction; entities is enumerated
        // once, and each is added to results right after its command runs.
        SqliteHelper.RunInTransaction(this.Conn, (conn) =>
        {
            using var cmd = SqliteHelper.CreateInsertCommand(conn, "Entries",
                "iid", "lemma", "title", "def", "id", "refId", "phoneticA", "phoneticB", "freqRank");

            foreach (var entity in entities)
            {
                SetEntityParams(cmd, entity);
                cmd.ExecuteNonQuery();
                results.Add(entity);
            }
        });

        return results;
    }

    #endregion
    
    #region InitTable
    /// <summary>
    /// IF NOT EXISTS lets this run repeatedly. The indexes cover lemma, id and refId; id and refId
    /// are the columns the lookups here filter on.
    /// </summary>
    public void InitTable()
    {
        if (this.Conn is null)
        {
            throw new InvalidOperationException("Db not open");
        }

        SqliteHelper.ExecuteAll(this.Conn, 
            $$"""
            CREATE TABLE IF NOT EXISTS "Entries" (iid INTEGER PRIMARY KEY, lemma TEXT, title TEXT, def TEXT, id TEXT, "refId" TEXT, "phoneticA" TEXT, "phoneticB" TEXT, "freqRank" INTEGER DEFAULT 0);
            CREATE INDEX IF NOT EXISTS idx_entries_lemma ON "Entries"(lemma);
            CREATE INDEX IF NOT EXISTS idx_entries_id ON "Entries"(id);
            CREATE INDEX IF NOT EXISTS idx_entries_refid ON "Entries"("refId");
            """);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Overwrites all nine parameters on each call, which lets one command be reused across rows;
    /// null fields are sent as DBNull.
    /// </summary>
    private static void SetEntityParams(SqliteCommand cmd, LiteLemmaEntity entity)
    {
        cmd.Parameters["@iid"].Value = entity.Iid.HasValue ? entity.Iid.Value : DBNull.Value;
        cmd.Parameters["@lemma"].Value = entity.Key ?? (object)DBNull.Value;
        cmd.Parameters["@title"].Value = entity.Title ?? (object)DBNull.Value;
        cmd.Parameters["@def"].Value = entity.Def ?? (object)DBNull.Value;
        cmd.Parameters["@id"].Value = entity.Id ?? (object)DBNull.Value;
        cmd.Parameters["@refId"].Value = entity.RefId ?? (object)DBNull.Value;
        cmd.Parameters["@phoneticA"].Value = entity.PhoneticA ?? (object)DBNull.Value;
        cmd.Parameters["@phoneticB"].Value = entity.PhoneticB ?? (object)DBNull.Value;
        // FreqRank is always written as a number; ReadEntity also turns a NULL back into 0.
        cmd.Parameters["@freqRank"].Value = entity.FreqRank;
    }

    /// <summary>
    /// Tries two strategies with the given IWordMorph. First, Trim offers trimmed forms of lw to
    /// the callback. If that finds nothing, FindLemma runs for each part of speech on lw stripped
    /// of non-word characters, rejecting proper nouns. Returns Empty if neither strategy finds an
    /// entry.
    /// </summary>
    private LiteLemmaEntity LookupMorph(string lw, IWordMorph wordMorph)
    {
        if (wordMorph is null)
        {
            return LiteLemmaEntity.Empty;
        }

        LiteLemmaEntity entity = LiteLemmaEntity.Empty;

        wordMorph.Trim(
            lw,
            onTrimmed: w =>
            {
                // Each lookup overwrites entity, so after Trim it holds the last form tried; the
                // callback returns whether that form was found.
                entity = this.Lookup(w);
                return !entity.IsEmpty;
            }
        );

        if (!entity.IsEmpty)
        {
            return entity;
        }

        string w2 = lw.TrimNonWordChars(true);

        foreach (var pos in PartOfSpeech.PartOfSpeeches.Values)
        { 
            // The local function writes into entity through its out argument, so the check below
            // sees the last form FindLemma offered for this part of speech.
            wordMorph.FindLemma(
                w2,
                pos,
                (w, a) => lookFuncExcludeProperNoun(w,
                    excludePn: true,
                    out entity)
            );

            if (!entity.IsEmpty)
            {
                return entity;
            }
        }

        return LiteLemmaEntity.Empty;

        // A rejected hit sets e to Empty and returns false, so the caller's entity stays empty and
        // the search moves on.
        bool lookFuncExcludeProperNoun(string w, bool excludePn, out LiteLemmaEntity e)
        {
            e = this.Lookup(w);

            // Note, proper nouns are not normalized to lower case in base form.
            // Exclude proper noun.
            if (excludePn &&
                !e.IsEmpty && 
                !string.IsNullOrEmpty(e.DisplayTitle) && 
                char.IsUpper(e.DisplayTitle[0]))
            {
                e = LiteLemmaEntity.Empty;
                return false;
            }

            return !e.IsEmpty;
        }
    }
    #endregion
}
