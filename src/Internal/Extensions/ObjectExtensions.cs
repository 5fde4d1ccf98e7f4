namespace IxvoNo.Internal.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// True when the value equals its type's default, e.g. an empty struct or a KeyValuePair that
    /// FirstOrDefault found no match for.
    /// </summary>
    public static bool IsDefault<T>(this T value) where T : struct
    {
        return EqualityComparer<T>.Default.Equals(value, default);
    }

    public static void DisposeIfDisposable(this object? obj)
    {
        (obj as IDisposable)?.Dispose();
    }

    /// <summary>
    /// Han ideographs (CJK Unified Ideographs with extension A and compatibility ideographs); the
    /// supplementary planes can't be told from one char.
    /// </summary>
    public static bool IsHan(this char c)
    {
        return c is >= '\u4E00' and <= '\u9FFF' or >= '\u3400' and <= '\u4DBF' or >= '\uF900' and <= '\uFAFF';
    }
}
