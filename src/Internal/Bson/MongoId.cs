/*
 * Equality, hashing and hex text all read through Bytes. Bytes falls back to a shared array when
 * the struct was never constructed, so a default MongoId compares, hashes and prints without null
 * checks.
 */
namespace IxvoNo.Internal.Bson;

/// <summary>
/// A 12-byte object id; its text form is 24 lower-case hex digits. The default is the empty id.
/// </summary>
public readonly struct MongoId : IEquatable<MongoId>
{
    private static readonly byte[] EmptyBytes = new byte[12];

    private readonly byte[]? _bytes;

    public MongoId(byte[] bytes)
    {
        if (bytes == null || bytes.Length != 12)
            throw new ArgumentException("A MongoId has 12 bytes.", nameof(bytes));
        // The array is cloned so later changes to the caller's array can't alter this id.
        _bytes = (byte[])bytes.Clone();
    }

    private ReadOnlySpan<byte> Bytes => _bytes ?? EmptyBytes;

    /// <summary>
    /// Returns a new array each call, so callers can't change the id's own bytes.
    /// </summary>
    public byte[] ToByteArray() => Bytes.ToArray();

    public bool Equals(MongoId other) => Bytes.SequenceEqual(other.Bytes);

    public override bool Equals(object? obj) => obj is MongoId other && Equals(other);

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.AddBytes(Bytes);
        return hash.ToHashCode();
    }

    public static bool operator ==(MongoId a, MongoId b) => a.Equals(b);

    public static bool operator !=(MongoId a, MongoId b) => !a.Equals(b);

    public override string ToString() => Convert.ToHexStringLower(Bytes);
}
