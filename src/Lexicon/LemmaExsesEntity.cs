/*
 * Holds one lemma and its list of Exs row ids. The setters are private, so the nested Builder
 * fills them after base.Build. Build turns a null ExsIds into an empty list. CopyFrom takes the
 * entity's list reference, so the builder and the entity then share one list.
 */
using MessagePack;
using IxvoNo.Internal.DataStore;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace IxvoNo.Lexicon;

public class LemmaExsesEntity : Entity
{
    public override long? Iid { get; protected set; }

    public string? Lemma { get; private set; }

    public List<int> ExsIds { get; private set; } = [];

    public LemmaExsesEntity() : base() { }

    public class Builder : Entity.Builder<LemmaExsesEntity>
    {
        public override long? Iid { get; set; }

        public string? Lemma { get; set; }

        public List<int>? ExsIds { get; set; }

        public override LemmaExsesEntity Build()
        {
            var entity = base.Build();
            entity.Lemma = Lemma;
            entity.ExsIds = ExsIds ?? [];
            return entity;
        }

        public override Entity.Builder<LemmaExsesEntity> CopyFrom(LemmaExsesEntity entity)
        {
            Lemma = entity.Lemma;
            ExsIds = entity.ExsIds;
            return base.CopyFrom(entity);
        }
    }

}
