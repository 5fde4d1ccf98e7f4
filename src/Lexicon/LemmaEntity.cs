/*
 * Defines the basic lemma entity and the generic builder that creates every lemma subtype. Build
 * copies the builder's values into the entity, normalising Key and Title, and CopyFrom loads a
 * builder from an existing entity so it can be changed and rebuilt.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;

namespace IxvoNo.Lexicon;

/// <summary>
/// General-purpose dictionary lemma.
/// </summary>
public class LemmaEntity : Entity
{
    public override long? Iid { get; protected set; }

    public string Key { get; private set; } = string.Empty;
    public string Title { get; private set; } = string.Empty;
    public virtual string Def { get; private set; }

    [JsonIgnore]
    public string DisplayTitle => string.IsNullOrEmpty(Title) ? Key : Title;

    //lang

    public string FromLangTag { get; private set; }
    public string ToLangTag { get; private set; }


    // {{{ --- Builder ---

    public class LemmaEntityBuilder<TEntity> : Entity.Builder<TEntity> where TEntity : LemmaEntity, new()
    {
        public override long? Iid { get; set; }
        public string Key { get; set; }
        public string Title { get; set; }
        public string Def { get; set; }

        // {{{ --- Pronm ---
        public string FromLangTag { get; set; }
        public string ToLangTag { get; set; }

        // }}} --- Pronm ---

        public override TEntity Build()
        {
            var e = base.Build();
            // Keys are always stored lowercased, for example "Apple" becomes "apple", and a null
            // key becomes an empty string.
            e.Key = Key?.ToLowerInvariant() ?? string.Empty;
            e.Title = Title ?? string.Empty;
            // Unlike Key and Title, Def is passed through unchanged and may remain null.
            e.Def = Def;

            // {{{ --- Pronm ---
            e.FromLangTag = FromLangTag;
            e.ToLangTag = ToLangTag;
            // }}} --- Pronm ---

            return e;
        }

        /// <summary>
        /// Copies this level's fields first, then passes to the base builder for the fields it
        /// holds.
        /// </summary>
        public override Builder<TEntity> CopyFrom(TEntity entryEntity)
        {
            Key = entryEntity.Key;
            Title = entryEntity.Title;
            Def = entryEntity.Def;

            // {{{ --- Pronm ---
            FromLangTag = entryEntity.FromLangTag;
            ToLangTag = entryEntity.ToLangTag;
            // }}} --- Pronm ---

            return base.CopyFrom(entryEntity);
        }
    }

    /// <summary>Default generic entry builder.</summary>
    public class Builder : LemmaEntityBuilder<LemmaEntity> { }

    // }}} --- Builder ---
}
