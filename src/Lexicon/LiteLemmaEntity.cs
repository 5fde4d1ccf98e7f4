/*
 * Extends the lemma entity with an id, a reference id, two phonetics and a frequency rank,
 * together with a builder that carries them. Def stays hidden from JSON; the structured
 * definitions parsed from it are exposed instead and also drive FormattedDef, IsProperNoun and
 * GetDefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using IxvoNo.Catalyst.Base;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;

// ReSharper disable PossibleMultipleEnumeration

namespace IxvoNo.Lexicon;

/// <summary>
/// Lite lemma entity.
/// </summary>
public class LiteLemmaEntity : LemmaEntity
{
    /// <summary>
    /// An entity counts as empty only when the base check holds and Id is also blank.
    /// </summary>
    public override bool IsEmpty => base.IsEmpty && string.IsNullOrWhiteSpace(Id);

    /// <summary>Refers the Id field of data store.</summary>
    [JsonPropertyName("id")]
    public string Id { get; private set; }
    public string RefId { get; private set; }

    /// <summary>
    /// Falls back to Id when RefId is null or empty, and can return null when both are unset.
    /// </summary>
    public string GetRefId() => string.IsNullOrEmpty(RefId) ? Id : RefId;

    public string PhoneticA { get; private set; }
    public string PhoneticB { get; private set; }
    public int FreqRank { get; private set; }

    /// <summary>No need to exposure raw data.</summary>
    [JsonIgnore] public override string Def => base.Def;

    /// <summary>Structured definitions filtered by POS.</summary>
    [JsonPropertyName("pmDefs")]
    public IReadOnlyList<PosMultipleDef> PosMultipleDefs
    {
        get
        {
            // Def is parsed again on every access, and Web entries are removed only when there is
            // more than one entry: [n., Web] becomes [n.], [Web] stays [Web], and [Web, Web]
            // becomes empty.
            var defs = PosMultipleDef.ParseList(Def).ToList();
            // remove web defs if more
            return defs.Count > 1 ? defs.Where(t => t.Pos != "Web").ToList() : defs;
        }
    }

    /// <summary>Flat, filtered definition string, pre-built for UI display.</summary>
    [JsonIgnore] public string FormattedDef => string.Join(";\n", PosMultipleDefs.Select(t => t.ToSimpleString()));

    /// <summary>Whether this entry is a proper noun (name or place).</summary>
    [JsonIgnore]
    public bool IsProperNoun
    {
        get
        {
            // A single remaining entry whose POS is WEB or PROPN, compared without regard to case,
            // marks a proper noun straight away.
            if (PosMultipleDefs.Count == 1)
            {
                string upper = PosMultipleDefs[0].Pos.ToUpper();
                if (upper == "WEB" || upper == PartOfSpeech.PROPN.ToString()) return true;
            }
            // Otherwise, the entry is a proper noun if any definition contains one of the four
            // bracketed markers.
            return PosMultipleDefs.Any(x => x.Defs.Any(d =>
                d.Contains("【男名】") || d.Contains("【女名】") ||
                d.Contains("【人名】") || d.Contains("【地名】")));
        }
    }

    // {{{ --- Builder ---

    public new class Builder : LemmaEntityBuilder<LiteLemmaEntity>
    {
        public string Id { get; set; }
        public string RefId { get; set; }
        public string PhoneticA { get; set; }
        public string PhoneticB { get; set; }
        public int FreqRank { get; set; }

        /// <summary>
        /// The base Build creates the entity and sets the common fields before the lite fields are
        /// assigned.
        /// </summary>
        public override LiteLemmaEntity Build()
        {
            var e = base.Build();
            e.Id = Id;
            e.RefId = RefId;
            e.PhoneticA = PhoneticA;
            e.PhoneticB = PhoneticB;
            e.FreqRank = FreqRank;
            return e;
        }

        public override Builder<LiteLemmaEntity> CopyFrom(LiteLemmaEntity lemmaEntity)
        {
            Id = lemmaEntity.Id;
            RefId = lemmaEntity.RefId;
            PhoneticA = lemmaEntity.PhoneticA;
            PhoneticB = lemmaEntity.PhoneticB;
            FreqRank = lemmaEntity.FreqRank;
            return base.CopyFrom(lemmaEntity);
        }
    }

    // }}} --- Builder ---

    /// <summary>Singleton empty entity.</summary>
    public static LiteLemmaEntity Empty { get; } = new();
}


/// <summary>
/// Convenience method for Refid, multiple defs.
/// </summary>
public static class LiteLemmaEntityExtensions
{
    /// <summary>
    /// Unlike the instance method, this returns an empty string rather than null when both ids are
    /// unset.
    /// </summary>
    public static string GetRefId(this LiteLemmaEntity entity) =>
        string.IsNullOrEmpty(entity.RefId) ? entity.Id ?? string.Empty : entity.RefId;

    public static IReadOnlyList<string> GetDefs(this LiteLemmaEntity entity)
    {
        var list = new List<string>();
        foreach (var def in entity.PosMultipleDefs)
            foreach (var d in def.Defs)
                list.AddRange(d.Split('\t', '\n'));
        return list;
    }
}
