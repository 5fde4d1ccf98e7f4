/*
 * Adds a string Id, serialized as "id", to the Iid of Entity. Equality needs both Iid and Id to
 * match, and emptiness needs both to be blank. The nested builder lower-cases the Id when it
 * builds.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Internal.DataStore;

public abstract class IdEntity : Entity, IEquatable<IdEntity>, IIdEntity
{
	/// <summary>
	/// Id
	/// </summary>
	[JsonPropertyName("id")]
	public virtual string? Id { get; protected set; } = String.Empty;

	public bool Equals(IdEntity? other)
	{
		if (other is null) return false;
		if (ReferenceEquals(this, other)) return true;
		// The Id comparison is ordinal and case-sensitive, so "abc" and "ABC" differ.
		return (base.Equals(other) && String.Equals(Id, other.Id));
	}

	[JsonIgnore]
	public override bool IsEmpty => (!Iid.HasValue || Iid == 0) && String.IsNullOrWhiteSpace(Id);

	public bool IsIdEmpty() => String.IsNullOrWhiteSpace(Id);

	/// <summary>
	/// Validation fails on a null or blank Id even when Iid is set.
	/// </summary>
	public override bool Validate() => base.Validate() && !String.IsNullOrWhiteSpace(this.Id);

	public override bool Equals(object? obj)
	{
		if (obj is null) return false;
		if (ReferenceEquals(this, obj)) return true;
		if (obj.GetType() != this.GetType()) return false;
		return Equals((IdEntity)obj);
	}

	/// <summary>
	/// Because * binds tighter than ^, the Iid hash is multiplied by 397 before the Id hash is
	/// XOR-ed in.
	/// </summary>
	public override int GetHashCode() => base.GetHashCode() * 397 ^ Id.GetHashCode();
	public static bool operator ==(IdEntity? left, IdEntity? right) => Equals(left, right);
	public static bool operator !=(IdEntity? left, IdEntity? right) => !Equals(left, right);

	#region Builder
	public abstract class IdEntityBuilder<TEntity> : Builder<TEntity>
		where TEntity : IdEntity, new()
	{
		public virtual string? Id { get; set; }

		public override TEntity Build()
		{
			return new TEntity()
			{
				Iid = Iid,
				Id = Id?.ToLowerInvariant() ?? String.Empty,
			};
		}

		public override Builder<TEntity> CopyFrom(TEntity entity)
		{
			this.Id = entity.Id;
			return base.CopyFrom(entity);
		}
	}
	#endregion
}

/// <summary>
/// A plain pair of int Iid and title, not derived from Entity.
/// </summary>
public class IidTitleEntity
{
	public IidTitleEntity() { }

	public IidTitleEntity(int iid, string title)
	{
		Iid = iid;
		Title = title;
	}

	public int Iid { get; set; }
	public string Title { get; set; } = String.Empty;
}
