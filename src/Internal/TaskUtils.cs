/*
 * Polls a condition every 50 ms until it holds or the timeout (5 s by default) passes, and returns
 * whether it held.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace IxvoNo.Internal
{
    public static class TaskUtils
    {
        //------------------------------------ WaitFor
        public static async Task<bool> WaitFor(
            Func<bool> endCondition,
            TimeSpan? timeout = default)
        {
            timeout = timeout ?? TimeSpan.FromSeconds(5);
            var watch = Stopwatch.StartNew();
            var isTimeout = false;
            while (!isTimeout && !endCondition())
            {
                // The timeout is recorded before the delay, so a condition that turns true during
                // the final delay still yields false.
                isTimeout = watch.Elapsed >= timeout;
                await Task.Delay(TimeSpan.FromMilliseconds(50));
            }
            watch.Stop();

            return !isTimeout;
        }
    }
}
