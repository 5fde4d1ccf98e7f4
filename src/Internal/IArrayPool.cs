#nullable enable
using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

/// <summary>Implements a simple pool for array caching.</summary>
/// <typeparam name="T">The item type.</typeparam>
#if !LIBLOG_PROVIDERS
public 
#endif
interface IArrayPool<T>
{
    /// <summary>Retrieves a buffer that is at least the requested length.</summary>
    /// <param name="minimumLength">The minimum length of the array.</param>
    /// <returns>An array of type T that is at least minimumLength in length.</returns>
    T[] Rent(int minimumLength);

    /// <summary>Returns an array to the pool that was previously obtained using the Rent method.</summary>
    /// <param name="array">A buffer to return to the pool that was previously obtained using the Rent method.</param>
    void Return(T[] array);
}
