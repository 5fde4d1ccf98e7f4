/*
 * Runs queued async work one item at a time, keeping only the newest not-yet-started function.
 * Queuing while something runs cancels the running token and overwrites any pending function. The
 * Run loop of whichever caller started it then executes that newest function once the current one
 * finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxvoNo.Internal
{
    /// <summary>
    /// queuing a task while an earlier queued task is still running sets the running task's CancellationToken to cancelled; only the most recently queued task runs next
    /// </summary>
    public class LastOnlyTaskRunner
    {
        CancellationTokenSource _cts = null;
        Func<CancellationToken, Task> _pendingTaskFunc = null;
        Func<CancellationToken, Task> _runningTaskFunc = null;


        public Func<Exception, bool> ExceptionHandler { get; set; }


        public async Task QueueTask(Func<CancellationToken, Task> taskFunc)
        {
            _pendingTaskFunc = taskFunc;
            await TriggerRunOrCancel();
        }

        public async Task QueueTask(Action action)
        {
            // Once the action has started it cannot observe the token. Cancellation only stops it
            // if it has not yet been scheduled.
            _pendingTaskFunc = async (ct) => await Task.Run(() => action(), ct);
            await TriggerRunOrCancel();
        }


        async Task TriggerRunOrCancel()
        {
            // If work is running, this call returns right after cancelling. Its task completes
            // before the queued work runs, because the earlier caller's loop runs that work.
            if (_runningTaskFunc != null)
            {
                _cts?.Cancel();
            }
            else
            {
                await Run();
            }
        }

        async Task Run()
        {
            while (_pendingTaskFunc != null)
            {
                _cts = new CancellationTokenSource();
                _runningTaskFunc = _pendingTaskFunc;
                _pendingTaskFunc = null;
                try
                {
                    await _runningTaskFunc(_cts.Token);
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation is always swallowed, and the handler's return value is ignored
                    // here.
                    ExceptionHandler?.Invoke(ex);
                }
                catch (Exception ex)
                {
                    // The exception is rethrown only when the handler returns true. The loop then
                    // stops, and a pending function waits until the next QueueTask overwrites it
                    // and starts a new loop.
                    if (ExceptionHandler?.Invoke(ex) == true)
                    {
                        throw;
                    }
                }
                finally
                {
                    // The running slot is cleared before the loop checks for pending work, so a
                    // later QueueTask starts its own Run only when nothing is running.
                    _runningTaskFunc = null;
                    _cts.Dispose();
                    _cts = null;
                }
            }
        }
    }
}
