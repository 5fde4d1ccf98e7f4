/*
 * Hands out char buffers from an optional pool, or allocates plain arrays when no pool is given,
 * so callers use one code path either way.
 */
namespace IxvoNo.Internal
{
    internal static class BufferUtils
    {
        public static char[] RentBuffer(IArrayPool<char> bufferPool, int minSize)
        {
            if (bufferPool == null)
                return new char[minSize];

            return bufferPool.Rent(minSize);
        }

        public static void ReturnBuffer(IArrayPool<char> bufferPool, char[] buffer)
        {
            bufferPool?.Return(buffer);
        }

        /// <summary>
        /// Buffer contents are never copied. With a pool, the old buffer goes back to the pool
        /// before the new one is rented.
        /// </summary>
        public static char[] EnsureBufferSize(IArrayPool<char> bufferPool, int size, char[] buffer)
        {
            if (bufferPool == null)
                return new char[size];

            if (buffer != null)
                bufferPool.Return(buffer);

            return bufferPool.Rent(size);
        }
    }
}
