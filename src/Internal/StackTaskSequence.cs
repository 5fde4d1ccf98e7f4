using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

/// <summary>
///   While you are concerned only about the execution order, you can use the simplified pattern.
/// </summary>
/// <typeparam name="TKey"></typeparam>
/// <seealso cref="IxvoNo.Internal.StackTaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class StackTaskSequence<TKey> : StackTaskSequence<TKey, object>, ITaskSequence<TKey>
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.StackTaskSequence`1" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public StackTaskSequence(Func<TKey, CancellationToken, Task> asyncAction, int maxConcurrency)
    {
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
/// <seealso cref="IxvoNo.Internal.StackTaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class StackTaskSequence<TKey, TArg> : StackTaskSequence<TKey, TArg, object>, ITaskSequence<TKey, TArg>
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.StackTaskSequence`2" /> class.
    /// </summary>
    protected StackTaskSequence()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.StackTaskSequence`2" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public StackTaskSequence(Func<TKey, TArg, CancellationToken, Task> asyncAction, int maxConcurrency)
    {
        AsyncAction = async (key, arg, ct) =>
        {
            await asyncAction(key, arg, ct);
            return null!;
        };
        MaxConcurrency = maxConcurrency;
    }
}

/// <summary>
///   Processes tasks in sequence. This is a stack implementation.
/// </summary>
/// <typeparam name="TKey">The type of the key.</typeparam>
/// <typeparam name="TArg">The type of the argument.</typeparam>
/// <typeparam name="TResult">The type of the task result.</typeparam>
/// <seealso cref="IxvoNo.Internal.TaskSequence{TKey,&nbsp;TArg,&nbsp;TResult}" />
public class StackTaskSequence<TKey, TArg, TResult> : TaskSequence<TKey, TArg, TResult>
{
    /// <summary>
    /// This is LIFO: new items go to the head and are taken from the head, so the tail is the
    /// oldest.
    /// </summary>
    private readonly LinkedList<Tuple<TKey, TArg>> _backlogs = new();
    private readonly object _backlogsSyncObj = new();

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.StackTaskSequence`3" /> class.
    /// </summary>
    protected StackTaskSequence()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="T:RxPlus.StackTaskSequence`3" /> class.
    /// </summary>
    /// <param name="asyncAction">The asynchronous action.</param>
    /// <param name="maxConcurrency">The maximum concurrency.</param>
    public StackTaskSequence(Func<TKey, TArg, CancellationToken, Task<TResult>> asyncAction, int maxConcurrency) :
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
            // The tail holds the oldest entry, because AddToBacklog inserts at the head.
            LinkedListNode<Tuple<TKey, TArg>>? item = _backlogs.Last;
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
            _backlogs.AddFirst(Tuple.Create(key, arg));
    }

    /// <summary>
    ///   Removes the specified key from backlog.
    /// </summary>
    /// <param name="key">The key.</param>
    protected override void RemoveFromBacklog(TKey key)
    {
        lock (_backlogsSyncObj)
        {
            // Only the first, newest matching entry is removed.
            Tuple<TKey, TArg>? item = _backlogs.FirstOrDefault(t => t.Item1?.Equals(key) == true);
            if (!Equals(item, null))
                _backlogs.Remove(item);
        }
    }

    /// <summary>
    ///   Takes the newest from backlog.
    /// </summary>
    /// <returns><c>true</c> if want.</returns>
    protected override bool TakeFromBacklog(out TKey key, out TArg arg)
    {
        lock (_backlogsSyncObj)
        {
            // Taking from the head runs the most recently added key first.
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
