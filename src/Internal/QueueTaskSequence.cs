using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

/// <summary>
///   While you are concerned only about the execution order, you can use the simplified pattern.
/// </summary>
/// <typeparam name="TKey"></typeparam>
/// <seealso cref="IxvoNo.Internal.QueueTaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class QueueTaskSequence<TKey> : QueueTaskSequence<TKey, object>, ITaskSequence<TKey>
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.QueueTaskSequence`1" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public QueueTaskSequence(Func<TKey, CancellationToken, Task> asyncAction, int maxConcurrency = 1)
    {
        // The void-style action is adapted to the result-returning signature, and the null result
        // is discarded.
        AsyncAction = async (key, _, ct) =>
        {
            await asyncAction(key, ct);
            return null!;
        };

        MaxConcurrency = maxConcurrency;
    }
}

/// <summary>
///   While you are concerned only about the execution order, you can use the simplified pattern.
/// </summary>
/// <typeparam name="TKey"></typeparam>
/// <typeparam name="TArg"></typeparam>
/// <seealso cref="IxvoNo.Internal.QueueTaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class QueueTaskSequence<TKey, TArg> : QueueTaskSequence<TKey, TArg, object>, ITaskSequence<TKey, TArg>
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.QueueTaskSequence`2" /> class.
    /// </summary>
    protected QueueTaskSequence()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.QueueTaskSequence`2" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public QueueTaskSequence(Func<TKey, TArg, CancellationToken, Task> asyncAction, int maxConcurrency)
    {
        // Wraps the action so its completion yields a null object result.
        AsyncAction = async (key, arg, ct) =>
        {
            await asyncAction(key, arg, ct);
            return null!;
        };
        MaxConcurrency = maxConcurrency;
    }
}

/// <summary>
///   Processes tasks in sequence. This is a queue implementation.
/// </summary>
/// <typeparam name="TKey">The type of the key.</typeparam>
/// <typeparam name="TArg">The type of the argument.</typeparam>
/// <typeparam name="TResult">The type of the task result.</typeparam>
/// <seealso cref="IxvoNo.Internal.TaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class QueueTaskSequence<TKey, TArg, TResult> : TaskSequence<TKey, TArg, TResult>
{
    /// <summary>
    /// This is FIFO: new items go to the tail and are taken from the head, so the head is the
    /// oldest.
    /// </summary>
    private readonly LinkedList<Tuple<TKey, TArg>> _backlogs = new();
    private readonly object _backlogsSyncObj = new();

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.QueueTaskSequence`3" /> class.
    /// </summary>
    protected QueueTaskSequence()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.QueueTaskSequence`3" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public QueueTaskSequence(Func<TKey, TArg, CancellationToken, Task<TResult>> asyncAction, int maxConcurrency) :
        base(asyncAction, maxConcurrency)
    {
    }

    /// <summary>
    ///   Gets the number of backlog.
    /// </summary>
    /// <value>
    ///   The number of backlog.
    /// </value>
    protected override int BacklogCount
    {
        get
        {
            lock (_backlogsSyncObj)
                return _backlogs.Count;
        }
    }

    /// <summary>
    ///   Gets the oldest key from the backlog.
    /// </summary>
    /// <param name="key">Key</param>
    /// <returns>True if found.</returns>
    protected override bool GetOldestFromBacklog(out TKey key)
    {
        lock (_backlogsSyncObj)
        {
            LinkedListNode<Tuple<TKey, TArg>>? item = _backlogs.First;

            if (item is null)
            {
                key = default!;
                return false;
            }

            key = item.Value.Item1;
            return true;
        }
    }

    /// <summary>
    ///   Adds the specified key to the backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="arg">The argument.</param>
    protected override void AddToBacklog(TKey key, TArg arg)
    {
        lock (_backlogsSyncObj)
            _backlogs.AddLast(Tuple.Create(key, arg));
    }

    /// <summary>
    ///   Removes the specified key from backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    protected override void RemoveFromBacklog(TKey key)
    {
        lock (_backlogsSyncObj)
        {
            // Only the first matching entry is removed; a null key in the list never matches.
            Tuple<TKey, TArg>? item = _backlogs.FirstOrDefault(t => t.Item1?.Equals(key) == true);
            if (!Equals(item, null))
                _backlogs.Remove(item);
        }
    }

    /// <summary>
    ///   Takes the oldest from backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="arg">The argument.</param>
    /// <returns><c>true</c> if want.</returns>
    protected override bool TakeFromBacklog(out TKey key, out TArg arg)
    {
        lock (_backlogsSyncObj)
        {
            // The removal and its result are taken under one lock, so two runners cannot take the
            // same entry.
            LinkedListNode<Tuple<TKey, TArg>>? item = _backlogs.First;

            if (item is not null)
                _backlogs.RemoveFirst();

            bool result = item is not null;
            key = item is null ? default! : item.Value.Item1;
            arg = item is null ? default! : item.Value.Item2;

            return result;
        }
    }
}
