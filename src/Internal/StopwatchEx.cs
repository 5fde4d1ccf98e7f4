/*
 * Returns a started Stopwatch, or null when returnNull is true, so callers must handle a null
 * result.
 */
using System.Diagnostics;

namespace IxvoNo.Internal
{
    public static class StopwatchEx
    {
        public static Stopwatch? StartNewOrNull(bool returnNull = false)
        {
            if (returnNull)
            {
                return null;
            }
            else
            {
                return Stopwatch.StartNew();
            }
        }
    }
}
