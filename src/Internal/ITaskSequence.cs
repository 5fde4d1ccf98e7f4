#nullable enable

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxvoNo.Internal;

/// <summary>
/// Statuses a task could have its running.
/// </summary>
public enum StatusInTaskSequence {
    /// <summary>
    /// None is 0 and the default value, distinct from Created and Started. An uninitialized
    /// StatusInTaskSequence therefore reads as None, not Created.
    /// </summary>
    None,
    /// <summary>
    /// Created but not started.
    /// </summary>
    Created,
    /// <summary>
    /// Started.
    /// </summary>
    Started
}

/// <summary>
/// Simple task sequence container, it's helpfull to manage series of asynchronous tasks.
/// </summary>
public interface ITaskSequence<TKey, TArg, TResult> : IDisposable
{
    /// <summary>
    /// Maximum number of concurrency running tasks at a time.
    /// </summary>
    int MaxConcurrency {get;set;}

    /// <summary>
    /// Maximum number of tasks in TaskSequence, regardless of running or not.
    /// </summary>
    int MaxCount {get;set;}

    /// <summary>
    /// Gets or sets DelayBeforeTaskStarted.
    /// </summary>
    TimeSpan DelayBeforeTaskStarted { get; set; }

    /// <summary>
    /// Gets or sets DelayBeforeRunnerStarted.
    /// </summary>
    TimeSpan DelayBeforeRunnerStarted { get; set; }

    #region Notifications
    /// <summary>
    /// Occurs when task is started.
    /// </summary>
    Action<TKey>? TaskStarted {get; set;}

    /// <summary>
    /// Occurs when task is created
    /// </summary>
    Action<TKey>? TaskCreated {get; set;}
    
    /// <summary>
    /// Occurs when task is caceled
    /// </summary>
    Action<TKey>? TaskCanceled {get; set;}

    /// <summary>
    /// Occurs when task is failed
    /// </summary>
    Action<TKey, Exception>? TaskFailed {get; set;}

    /// <summary>
    /// Occurs when task has done its work.
    /// </summary>
    Action<TKey, TResult>? TaskCompleted {get; set;}
    #endregion

    /// <summary>
    /// Gets the current keys of added items.
    /// </summary>
    IReadOnlyList<TKey> GetKeys();

    /// <summary>
    /// Adds a new task using specified key.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="removeSameKeyBeforeAdd">True to remove the existing task with same key before adding, default is False.</param>
    void Add(TKey key, bool removeSameKeyBeforeAdd = false);

    /// <summary>
    /// Adds a new task using specified args.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="arg"></param>
    /// <param name="removeSameKeyBeforeAdd">True to remove the existing task with same key.</param>
    void Add(TKey key, TArg arg, bool removeSameKeyBeforeAdd = false);

    /// <summary>
    /// Deletes an existing task.
    /// </summary>
    /// <param name="key"></param>
    void Delete(TKey key);

    /// <summary>
    /// 异步删除指定的任务。
    /// </summary>
    /// <param name="key"></param>
    Task DeleteAsync(TKey key);

    /// <summary>
    /// Clears all tasks
    /// </summary>
    void Clear();

    /// <summary>
    /// Gets whether all runners were not running.
    /// </summary>
    bool IsIdle();

    /// <summary>
    /// Waits for how long if there's any running task.
    /// </summary>
    /// <param name="millisecondsTimeout"></param>
    void WaitAllTasksCompleted(int millisecondsTimeout = 3000);

    /// <summary>
    /// Asynchronously waits until running tasks are completed.
    /// </summary>
    Task WaitAllTasksCompletedAsync();

    /// <summary>
    /// Gets status of the specified key. It may not exist.
    /// </summary>
    /// <param name="key"></param>
    StatusInTaskSequence GetRealtimeStatus(TKey key);
}

/// <summary>
/// Task sequence whose tasks take no argument and give no result.
/// </summary>
public interface ITaskSequence<TKey> : ITaskSequence<TKey, object, object>
{
}

/// <summary>
/// Task sequence whose tasks take an argument and give no result.
/// </summary>
public interface ITaskSequence<TKey, TArg> : ITaskSequence<TKey, TArg, object>
{
}
