using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

/// <summary>
///   Basic class for an asynchronous task sequence.
/// </summary>
/// <typeparam name="TKey">Type of task sequence key.</typeparam>
public abstract class TaskSequence<TKey> : TaskSequence<TKey, object, object>
{
    /// <summary>
    ///   Initialized a new instance of the <see cref="TaskSequence{TKey}" />.
    /// </summary>
    /// <param name="asyncAction">Async action.</param>
    /// <param name="maxConcurrency">Maximum concurrency limit.</param>
    protected TaskSequence(Func<TKey, object, CancellationToken, Task<object>> asyncAction, int maxConcurrency) : base(asyncAction, maxConcurrency)
    {
    }
}

/// <summary>
///   Basic class for an asynchronous task sequence.
/// </summary>
/// <typeparam name="TKey">Type of task sequence key.</typeparam>
/// <typeparam name="TArg">Type of argument.</typeparam>
/// <typeparam name="TResult">Type of task result.</typeparam>
public abstract class TaskSequence<TKey, TArg, TResult> : ITaskSequence<TKey, TArg, TResult>, IDisposable
{
    /// <summary>
    ///   Dictionary to retrieve the status of a task by key.
    /// </summary>
    private readonly Dictionary<TKey, TaskData?> _keyDict = new();

    /// <summary>
    ///   Synchronization object for <see cref="_keyDict" />.
    /// </summary>
    private readonly object _keyDictSyncObj = new();

    /// <summary>
    ///   Synchronization object for <see cref="MaxCount" />.
    /// </summary>
    private readonly object _maxCountSyncObj = new();

    /// <summary>
    ///   Synchronization object for <see cref="_runnerCount" />.
    /// </summary>
    private readonly object _runnerCountSyncObj = new();

    /// <summary>
    ///   List of tracked tasks.
    /// </summary>
    private readonly List<Task> _trackedRunners = new();

    /// <summary>
    ///   Number of runner tasks.
    /// </summary>
    private int _runnerCount;

    /// <summary>
    ///   Gets or sets the maximum count of backlogs.
    /// </summary>
    public int MaxCount { get; set; } = -1;

    /// <summary>
    ///   The async action.
    /// </summary>
    protected Func<TKey, TArg, CancellationToken, Task<TResult>> AsyncAction;

    /// <summary>
    ///   Gets the number of backlog.
    /// </summary>
    /// <value>
    ///   The number of backlog.
    /// </value>
    protected abstract int BacklogCount { get; }

    /// <summary>
    ///   Initialized a new instance of the <see cref="TaskSequence{TKey,TArg,TResult}" />.
    /// </summary>
    protected TaskSequence()
    {
        // Placeholder action returning default, to be replaced by derived constructors.
        AsyncAction = (_, _, _) => Task.FromResult<TResult>(default!);
    }

    /// <summary>
    ///   Initialized a new instance of the <see cref="TaskSequence{TKey, TResult}" />.
    /// </summary>
    /// <param name="asyncAction">Async action.</param>
    /// <param name="maxConcurrency">Maximum concurrency limit.</param>
    protected TaskSequence(Func<TKey, TArg, CancellationToken, Task<TResult>> asyncAction, int maxConcurrency)
    {
        Check.NotNull(asyncAction, nameof(asyncAction));
        AsyncAction = asyncAction;
        MaxConcurrency = maxConcurrency;
    }

    /// <summary>
    ///   Gets or sets a method to be invoked when a task is canceled.
    /// </summary>
    public Action<TKey>? TaskCanceled { get; set; }

    /// <summary>
    ///   Gets or sets a method to be invoked when a task is completed.
    /// </summary>
    public Action<TKey, TResult>? TaskCompleted { get; set; }

    /// <summary>
    ///   Gets or sets a method to be invoked when a task is created.
    /// </summary>
    public Action<TKey>? TaskCreated { get; set; }

    /// <summary>
    ///   Gets or sets a method to be invoked when a task fails.
    /// </summary>
    public Action<TKey, Exception>? TaskFailed { get; set; }

    /// <summary>
    ///   Gets or sets a method to be invoked when a task is started.
    /// </summary>
    public Action<TKey>? TaskStarted { get; set; }

    /// <summary>
    ///   Retrieves the keys
    /// </summary>
    /// <returns>Keys</returns>
    public IReadOnlyList<TKey> GetKeys()
    {
        lock (_keyDictSyncObj)
            return _keyDict.Keys.ToList();
    }

    /// <summary>
    ///   Dispose
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///   Removes all scheduled tasks and releases completed runners.
    /// </summary>
    /// <param name="disposing">True when called from <see cref="Dispose()" />.</param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Clear();
            CleanupCompletedTrackedRunners();
        }
    }

    /// <summary>
    ///   Gets the real-time status of the task specified by the key.
    /// </summary>
    /// <param name="key">A task key.</param>
    /// <returns>The status in a task sequence.</returns>
    public StatusInTaskSequence GetRealtimeStatus(TKey key)
    {
        Check.NotNull(key, nameof(key));

        lock (_keyDictSyncObj)
        {
            if (!_keyDict.TryGetValue(key, out TaskData? value))
                return StatusInTaskSequence.None;

            // A null entry means the key is queued but not yet picked up by a runner.
            return value?.Status ?? StatusInTaskSequence.Created;
        }
    }

    /// <summary>
    ///   Waits all tasks is completed.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout.</param>
    public void WaitAllTasksCompleted(int millisecondsTimeout = 3000)
    {
        lock (_trackedRunners)
        {
            // Returns after the timeout even if some tasks are still running; it does not throw on
            // timeout.
            Task.WaitAll(_trackedRunners.Where(t => !t.Status.IsCompleted()).ToArray(), millisecondsTimeout);
        }
    }

    /// <summary>
    ///   Waits all tasks is completed.
    /// </summary>
    /// <returns>A task.</returns>
    public Task WaitAllTasksCompletedAsync()
    {
        lock (_trackedRunners)
        {
            return Task.WhenAll(_trackedRunners.Where(t => !t.Status.IsCompleted()).ToArray());
        }
    }

    private void CleanupCompletedTrackedRunners()
    {
        lock (_trackedRunners)
        {
            // FindAll copies the matches, so removing items while iterating is allowed.
            foreach (Task? tracked in _trackedRunners.FindAll(t => t.Status.IsCompleted()))
            {
                _trackedRunners.Remove(tracked);
                tracked.Dispose();
            }
        }
    }

    /// <summary>
    ///   Adds the specified key and specified argument.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="arg">The argument.</param>
    /// <param name="removeSameKeyBeforeAdd">
    ///   If set to <c>true</c>, you remove same key.
    ///   You can specify it to false if you created your own TaskSequence.
    /// </param>
    public void Add(TKey key, bool removeSameKeyBeforeAdd = false)
    {
        Add(key, default!, removeSameKeyBeforeAdd);
    }

    /// <summary>
    ///   Adds the specified key and specified argument.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="arg">The argument.</param>
    /// <param name="removeSameKeyBeforeAdd">
    ///   If set to <c>true</c>, you remove same key.
    ///   You can specify it to false if you created your own TaskSequence.
    /// </param>
    public void Add(TKey key, TArg arg, bool removeSameKeyBeforeAdd = false)
    {
        Check.NotNull(key, nameof(key));

        // If the maximum count is greater than or equal to the number of backlogs,
        // find the oldest backlog key and remove the corresponding key, task, and backlog.
        lock (_maxCountSyncObj)
        {
            // When MaxCount is reached, the oldest backlog entry is evicted first. A negative
            // MaxCount means no limit, and 0 evicts on every add.
            if (MaxCount >= 0 && BacklogCount >= MaxCount)
            {
                if (GetOldestFromBacklog(out var okey))
                    Delete(okey);
            }
        }

        // Delete any existing tasks with the same key.
        // This step is optional and should only be used if you wish to delete the TasSequence structure manually in the pattern.
        if (removeSameKeyBeforeAdd)
            Delete(key);

        var exists = false;
        lock (_keyDictSyncObj)
        {
            // A duplicate key is not queued twice; its backlog entry is moved and gets the new
            // arg.
            if (_keyDict.TryGetValue(key, out TaskData? running))
            {
                exists = true;
                if (running is not null)
                    running.Requeued = true;
            }
            else
                _keyDict.Add(key, null);
        }

        if (!exists)
        {
            // TaskCreated fires only for keys new to the sequence.
            TaskCreated?.Invoke(key);
            lock (_maxCountSyncObj)
                AddToBacklog(key, arg);
        }
        else
        {
            lock (_maxCountSyncObj)
            {
                // This is an operation to update the position in the backlog linked list.
                RemoveFromBacklog(key);
                AddToBacklog(key, arg);
            }
        }


        // If the number of task runners is insufficient, create a new runner.
        var needCreateNewRunner = false;
        lock (_runnerCountSyncObj)
        {
            if (_runnerCount < MaxConcurrency)
            {
                needCreateNewRunner = true;
                _runnerCount++;
            }
        }

        Task? runner = null;
        if (needCreateNewRunner)
        {
            // The runner count was already incremented under the lock above, so subsequent Adds
            // see it.
            runner = CreateNewRunnerAsync();
        }

        if (runner != null)
        {
            lock (_trackedRunners)
                _trackedRunners.Add(runner);
            // Each Add prunes finished runners, so the tracked list does not grow without bound.
            CleanupCompletedTrackedRunners();
        }
    }

    /// <summary>
    ///   Returns <see langword="true" /> value if both tasks runner count and backlogs are <c>0</c>.
    /// </summary>
    /// <returns>Returns <see langword="true" /> if idle.</returns>
    public bool IsIdle()
    {
        lock (_runnerCountSyncObj)
            lock (_trackedRunners)
                return _runnerCount == 0 && _trackedRunners.TrueForAll(t => t.Status.IsCompleted());
    }

    /// <summary>
    ///   Deletes the key-task entry with the specified key.
    ///   If the task is running, it will be canceled.
    /// </summary>
    /// <param name="key">Key.</param>
    public void Delete(TKey key)
    {
        Check.NotNull(key, nameof(key));

        var needNotifyCanceled = false;
        lock (_maxCountSyncObj)
        lock (_keyDictSyncObj)
        {
            // mustRemove is true even when the entry is null, meaning the key is queued but not
            // started.
            bool mustRemove = _keyDict.TryGetValue(key, out TaskData? td);
            if (td is not null)
            {
                // A running task is only cancelled; the runner's catch for
                // OperationCanceledException raises TaskCanceled for it.
                td.Cts?.Cancel();
            }
            else
            {
                // This notifies for keys that were never started and for keys that are absent, so
                // unknown keys also raise TaskCanceled.
                needNotifyCanceled = true;
            }

            if (mustRemove)
                _keyDict.Remove(key);
            RemoveFromBacklog(key);
        }

        if (needNotifyCanceled)
            TaskCanceled?.Invoke(key);
    }

    /// <summary>
    ///   Deletes the key-task entry with the specified key.
    ///   If the task is running, it will be canceled.
    /// </summary>
    /// <param name="key">Key.</param>
    public async Task DeleteAsync(TKey key)
    {
        Check.NotNull(key, nameof(key));

        var needNotifyCanceled = false;
        TaskData? td;
        lock (_maxCountSyncObj)
        lock (_keyDictSyncObj)
        {
            // The entry is removed before cancelling, so the runner's cleanup finds no matching
            // entry and only disposes the token source.
            _keyDict.Remove(key, out td);
            RemoveFromBacklog(key);
        }

        if (td is not null)
        {
            await td.Cts?.CancelAsync();
        }
        else
        {
            needNotifyCanceled = true;
        }

        if (needNotifyCanceled)
            TaskCanceled?.Invoke(key);
    }

    /// <summary>
    ///   Removes all scheduled tasks.
    /// </summary>
    public void Clear()
    {
        TKey[] keys;
        lock (_keyDictSyncObj)
            keys = _keyDict.Keys.ToArray();
        foreach (TKey key in keys)
            Delete(key);
    }

    /// <summary>
    ///   Gets the oldest key from the backlog.
    /// </summary>
    /// <param name="key">Key</param>
    /// <returns>True if found.</returns>
    protected abstract bool GetOldestFromBacklog(out TKey key);

    /// <summary>
    ///   Adds the specified key to the backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="arg">The argument.</param>
    protected abstract void AddToBacklog(TKey key, TArg arg);

    /// <summary>
    ///   Removes the specified key from backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    protected abstract void RemoveFromBacklog(TKey key);

    /// <summary>
    ///   Takes the oldest key-task pair from the backlog.
    /// </summary>
    /// <param name="key">The oldest key from the backlog.</param>
    /// <param name="arg">The oldest task from the backlog.</param>
    /// <returns>
    ///   Returns <see langword="true" /> if successful, <see langword="false" /> if there are no items in the
    ///   backlog.
    /// </returns>
    protected abstract bool TakeFromBacklog(out TKey key, out TArg arg);

    /// <summary>
    ///   Creates a new task runner runs when a task is added.
    /// </summary>
    private async Task CreateNewRunnerAsync()
    {
        // Yield makes Add return before the runner does any work.
        await Task.Yield();

        if (DelayBeforeRunnerStarted > TimeSpan.Zero)
        {
            await Task.Delay(DelayBeforeRunnerStarted);
        }

        await StartRunner();
    }

    /// <summary>
    ///   Tasks runner.
    /// </summary>
    private async Task StartRunner()
    {
        TKey key = default!;
        TaskData? td = null;
        while (true)
        {
            if (DelayBeforeTaskStarted > TimeSpan.Zero)
            {
                await Task.Delay(DelayBeforeTaskStarted);
            }

            // Pull key-task pair from backlogs.
            TArg? arg;
            lock (_runnerCountSyncObj)
            {
                lock (_maxCountSyncObj)
                {
                    // Both locks are held, so the check for an empty backlog and the runner
                    // decrement happen together with Add's count check.
                    if (!TakeFromBacklog(out key, out arg))
                    {
                        // No tasks to process.
                        _runnerCount--;
                        break;
                    }
                }
            }

            // Set new status.
            lock (_keyDictSyncObj)
            {
                // A key deleted after it left the backlog is skipped without any callback.
                if (!_keyDict.ContainsKey(key))
                    continue;

                td = new()
                {
                    Status = StatusInTaskSequence.Started,
                    Cts = new()
                };
                _keyDict[key] = td;
            }

            try
            {
                TaskStarted?.Invoke(key);
                // The action may run on any thread, so callbacks after it are not on the caller's
                // context.
                TResult result = await AsyncAction(key, arg, td.Cts.Token)
                    .ConfigureAwait(false);
                CleanupTaskData();
                TaskCompleted?.Invoke(key, result);
            }
            catch (OperationCanceledException)
            {
                CleanupTaskData();
                TaskCanceled?.Invoke(key);
            }
            catch (Exception ex)
            {
                CleanupTaskData();
                TaskFailed?.Invoke(key, ex);
            }
        }

        return;
        void CleanupTaskData()
        {
            lock (_keyDictSyncObj)
            {
                if (_keyDict.TryGetValue(key, out TaskData? otd))
                {
                    // The entry is removed only if it still holds this run's data, so a newer Add
                    // of the same key is not wiped out; a key added again while running is
                    // reset to queued.
                    if (otd == td)
                    {
                        if (td!.Requeued)
                            _keyDict[key] = null;
                        else
                            _keyDict.Remove(key);
                    }
                }
                // The token source is disposed even when the entry was already removed by Delete.
                td!.Cts.Dispose();
            }
        }
    }

    /// <summary>
    ///   Gets or sets the maximum concurrency limit. If this limit is reached, the task is queued.
    /// </summary>
    public int MaxConcurrency { get; set; }

    /// <summary>
    ///   Gets or sets the delay time before a task starts.
    /// </summary>
    /// <value>
    ///   The delay time before start.
    /// </value>
    public TimeSpan DelayBeforeTaskStarted { get; set; }

    /// <summary>
    ///   Gets or sets the delay time before a runner starts.
    /// </summary>
    /// <value>
    ///   The delay time before start.
    /// </value>
    public TimeSpan DelayBeforeRunnerStarted { get; set; }

    /// <summary>
    ///   Status in task.
    /// </summary>
    private class TaskData
    {
        /// <summary>
        ///   Gets or sets the status in task.
        /// </summary>
        /// <value>
        ///   The status.
        /// </value>
        public StatusInTaskSequence Status { get; set; }

        /// <summary>
        ///   Gets or sets the cancellation token source.
        /// </summary>
        /// <value>
        ///   The cancellation token source.
        /// </value>
        public CancellationTokenSource Cts { get; set; } = null!;

        /// <summary>
        ///   Gets or sets whether the key was added again while this task was running.
        /// </summary>
        public bool Requeued { get; set; }
    }
}
