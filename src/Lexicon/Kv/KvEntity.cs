/*
 * Key/value row built through its Builder, which adds Key and Value on top of the base entity
 * builder.
 */
using IxvoNo.Internal.DataStore;

namespace IxvoNo.Lexicon.Kv;

public class KvEntity : Entity
{
    public string? Key { get; private set; }
    public string? Value { get; private set; }

    public class Builder : Entity.Builder<KvEntity>
    {
        public string? Key { get; set; }
        public string? Value { get; set; }

        /// <summary>
        /// The base builder creates the entity first, and Key and Value are set on it afterwards.
        /// </summary>
        public override KvEntity Build()
        {
            var ret = base.Build();
            ret.Key = Key;
            ret.Value = Value;
            return ret;
        }

        public override Entity.Builder<KvEntity> CopyFrom(KvEntity entity)
        {
            Key = entity.Key;
            Value = entity.Value;
            return base.CopyFrom(entity);
        }
    }
}
