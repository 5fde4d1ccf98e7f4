namespace IxvoNo.Internal;

/// <summary>
/// Result of an async try-operation, which can't use an out parameter.
/// </summary>
public readonly record struct TryResult<T>(bool Success, T Value);

public static class TryResult
{
    public static TryResult<T> Create<T>(bool success, T value) => new(success, value);
}
