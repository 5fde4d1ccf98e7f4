namespace IxvoNo.Internal.Bson;

/// <summary>
/// A 12-byte object id; its text form is 24 lower-case hex digits. The default is the empty id.
/// </summary>
public readonly struct MongoId : IEquatable<MongoId>
{
    private readonly byte[]? _bytes;

    public MongoId(byte[] bytes)
    {
        if (bytes == null || bytes.Length != 12)
            throw new ArgumentException("A MongoId has 12 bytes.", nameof(bytes));
        _bytes = (byte[])bytes.Clone();
    }

    public byte[] ToByteArray() => _bytes == null ? new byte[12] : (byte[])_bytes.Clone();

    public bool Equals(MongoId other) => ToByteArray().AsSpan().SequenceEqual(other.ToByteArray());

    public override bool Equals(object? obj) => obj is MongoId other && Equals(other);

    public override int GetHashCode() => Convert.ToHexString(ToByteArray()).GetHashCode();

    public static bool operator ==(MongoId a, MongoId b) => a.Equals(b);

    public static bool operator !=(MongoId a, MongoId b) => !a.Equals(b);

    public override string ToString() => Convert.ToHexString(ToByteArray()).ToLowerInvariant();
}
