/*
 * Waits on tasks and on TaskCompletionSource instances used as idle signals. It offers synchronous
 * spin-waiting and a timed wait that reports whether the timeout won. The "wait then recreate"
 * methods return a fresh, uncompleted source once the old one has completed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoNo.Internal
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Busy-waits on the calling thread with no timeout; a faulted or cancelled task just ends
        /// the loop, and its exception is not observed.
        /// </summary>
        public static void SpinUntilCompleted(this Task task)
        {
            if (task == null)
            {
                return;
            }

            var spinner = new SpinWait();

            while (!task.IsCompleted)
            {
                spinner.SpinOnce();
            }
        }

        public static async Task<bool> WaitForTimeoutAsync(this Task task, int timeoutInMilliseconds = 1 * 1000)
        {
            Task timeoutTask = Task.Delay(TimeSpan.FromMilliseconds(timeoutInMilliseconds));

            // True means the timeout finished first; the task keeps running and is not cancelled.
            if (await Task.WhenAny(task, timeoutTask) == timeoutTask)
            {
                return true;
            }
            else
            {
                // Awaiting the finished task rethrows its fault or cancellation.
                await task; // for throwing exception captured in this task
                return false;
            }
        }

        public static async Task<TaskCompletionSource> WaitForIdleAndRecreateAsync(this TaskCompletionSource tsc)
        {
            await tsc.WaitForIdleAsync();

            // The caller must store the returned source, because the old one stays completed.
            return new TaskCompletionSource();
        }

        public static async Task WaitForIdleAsync(this TaskCompletionSource tsc)
        {
            if(tsc == null)
            {
                return;
            }

            await tsc.Task;
        }

        public static TaskCompletionSource WaitForIdleAndRecreate(this TaskCompletionSource tsc)
        {
            // Blocks the thread until the source completes and never returns if nothing completes
            // it; a null source returns a new one at once.
            tsc.WaitForIdle();

            return new TaskCompletionSource();
        }

        public static void WaitForIdle(this TaskCompletionSource tsc)
        {
            if (tsc == null)
            {
                return;
            }

            tsc.Task.SpinUntilCompleted();
        }
    }
}
