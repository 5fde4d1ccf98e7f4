/*
 * Base for stored entities identified by a nullable numeric Iid, serialized as "iid". Equality and
 * hashing rest on Iid alone, and an Iid of null or 0 counts as empty. The nested builder sets the
 * protected Iid and creates the entity.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Internal.DataStore;

public abstract class Entity : IEquatable<Entity>
{
    [JsonPropertyName("iid")]
    public virtual long? Iid { get; protected set; }

    [JsonIgnore]
    public int IntId => (Iid != null) ? (int)Iid : 0;

    [JsonIgnore]
    public virtual bool IsEmpty => !Iid.HasValue || Iid == 0;

    public bool Equals(Entity? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Two entities that both have a null Iid compare equal here. So do entities of different
        // types with the same Iid, since this overload does no type check.
        return Iid == other.Iid;
    }

    public virtual bool Validate() => true;

    public override int GetHashCode() => Iid.GetHashCode();

    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact runtime type, so a derived instance never equals a base-typed one
        // through this overload.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((Entity)obj);
    }

    /// <summary>
    /// The static object.Equals handles nulls and then calls the virtual Equals(object), so the
    /// runtime type check applies.
    /// </summary>
    public static bool operator ==(Entity? left, Entity? right) => Equals(left, right);
    public static bool operator !=(Entity? left, Entity? right) => !Equals(left, right);

    #region Builder
    public abstract class Builder<TEntity> where TEntity : Entity, new()
    {
        [JsonPropertyName("iid")]
        public virtual long? Iid { get; set; }

        /// <summary>
        /// Derived builders override this to set their own fields; the base sets only Iid.
        /// </summary>
        public virtual TEntity Build() => new TEntity() { Iid = this.Iid };

        public virtual Builder<TEntity> CopyFrom(TEntity entity)
        {
            this.Iid = entity.Iid;
            return this;
        }
    }
    #endregion
}

/// <summary>
/// Entity に対する拡張メソッド
/// </summary>
public static class EntityExtensions
{
    /// <summary>
    /// この Entity が null または IsEmpty の時 true を返します。
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public static bool IsNullOrEmpty([System.Diagnostics.CodeAnalysis.NotNullWhen(false)] this Entity? entity) => (entity == null || entity.IsEmpty);

    /// <summary>
    /// この Entity が null でない かつ validate を通った時 true を返します。
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public static bool IsValid(this Entity? entity) => (entity != null && entity.Validate());
}
