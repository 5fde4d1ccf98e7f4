using System.Runtime.ExceptionServices;

namespace IxvoNo.Internal;

/// <summary>
///   Provides extension methods for common usage of the <see cref="System.Threading.Tasks.Task" /> class.
/// </summary>
public static class AsyncHelpers
{
    /// <summary>
    ///   Constructs and awaits a task constructed with a construction function.
    /// </summary>
    /// <typeparam name="TResource">The type of the resource.</typeparam>
    /// <param name="constructTask">Construction function. This function should not throw.</param>
    /// <param name="process">Process task. This function should not throw.</param>
    /// <returns>Task that will complete when the constructed and processed tasks are completed.</returns>
    /// <exception cref="System.OperationCanceledException"><paramref name="constructTask" /> was cancelled.</exception>
    public static async Task Using<TResource>(Func<Task<TResource>> constructTask, Func<TResource, Task> process) where TResource : IAsyncCompletion
    {
        // The constructed resource is awaited first, so a fault or cancellation there propagates
        // before any processing starts.
        TResource construct = await constructTask();
        await Using(() => construct, process);
    }

    /// <summary>
    ///   Constructs and awaits a task constructed with a construction function and a result.
    /// </summary>
    /// <typeparam name="TResource">The type of the resource.</typeparam>
    /// <param name="construct">Construction function. This function should not throw.</param>
    /// <param name="process">Process task. This function should not throw.</param>
    /// <exception cref="System.OperationCanceledException">
    ///   The task produced by <paramref name="process" /> was cancelled.
    /// </exception>
    public static async Task Using<TResource>(Func<TResource> construct, Func<TResource, Task> process) where TResource : IAsyncCompletion
    {
        // Construct
        TResource resource = construct();

        // Process
        Exception? exception = null;
        // A failure in process is held back, so the resource is still completed and drained before
        // the error surfaces.
        try
        {
            await process(resource);
        }
        catch (Exception ex)
        {
            exception = ex;
        }

        // Let resource know that no more work is being requested
        resource.Complete();

        // Wait until the resource completes all internal work
        await resource.Completion;

        // Rethrow exception
        if (exception is not null)
        {
            // Rethrowing through ExceptionDispatchInfo keeps the original stack trace. A fault in
            // Completion here escapes before this point and replaces the process error.
            ExceptionDispatchInfo.Capture(exception).Throw();
        }
    }

    /// <summary>
    ///   Constructs and awaits a task constructed with a construction function and a result with default value.
    /// </summary>
    /// <typeparam name="TResource">The type of the resource.</typeparam>
    /// <typeparam name="TResult">The type of the process result.</typeparam>
    /// <param name="construct">Construction function. This function should not throw.</param>
    /// <param name="process">Process task. This function should not throw.</param>
    /// <returns>
    ///   Result of the process task or the default value if the <paramref name="process" /> task did not complete
    ///   successfully.
    /// </returns>
    /// <exception cref="System.OperationCanceledException">The task was cancelled.</exception>
    public static async Task<TResult> Using<TResource, TResult>(Func<TResource> construct, Func<TResource, Task<TResult>> process)
        where TResource : IAsyncCompletion
    {
        // default! makes the fallback the type's default, for example null or 0.
        return await UsingInternal(construct, process, default!);
    }

    /// <summary>
    ///   Constructs and awaits a task constructed with a construction function and a result with default value.
    /// </summary>
    /// <typeparam name="TResource">The type of the resource.</typeparam>
    /// <typeparam name="TResult">The type of the process result.</typeparam>
    /// <param name="construct">Construction function. This function should not throw.</param>
    /// <param name="process">Process task. This function should not throw.</param>
    /// <param name="defaultValue">Default value result.</param>
    /// <returns>
    ///   Result of the process task or the default value if the <paramref name="process" /> task did not complete
    ///   successfully.
    /// </returns>
    /// <exception cref="System.OperationCanceledException">The task was cancelled.</exception>
    public static async Task<TResult> Using<TResource, TResult>(Func<TResource> construct, Func<TResource, Task<TResult>> process, TResult defaultValue)
        where TResource : IAsyncCompletion
    {
        return await UsingInternal(construct, process, defaultValue);
    }

    /// <summary>
    ///   Constructs and awaits a task constructed with a construction function and a result with default
    ///   value.
    /// </summary>
    /// <typeparam name="TResource">The type of the resource.</typeparam>
    /// <typeparam name="TResult">The type of the process result.</typeparam>
    /// <param name="construct">Construction function. This function should not throw.</param>
    /// <param name="process">Process task. This function should not throw.</param>
    /// <param name="defaultValue">Default value result.</param>
    /// <returns>
    ///   Result of the process task or the default value if the <paramref name="process" /> task did not complete
    ///   successfully.
    /// </returns>
    /// <exception cref="System.OperationCanceledException">
    ///   The task produced by <paramref name="process"/> was cancelled.
    /// </exception>
    private static async Task<TResult> UsingInternal<TResource, TResult>(Func<TResource> construct, Func<TResource, Task<TResult>> process, TResult? defaultValue)
        where TResource : IAsyncCompletion
    {
        // Construct
        TResource resource = construct();

        // Process
        Exception? exception = null;
        // The result stays default unless process finishes successfully.
        TResult? result = default;
        try
        {
            result = await process(resource);
        }
        catch (Exception ex)
        {
            exception = ex;
        }

        // Let resource know that no more work is being requested
        resource.Complete();

        // Wait until the resource completes all internal work
        try
        {
            // A Completion fault is thrown only when process succeeded; otherwise the process
            // exception takes precedence and is rethrown below.
            await resource.Completion;
        }
        catch
        {
            if (exception is null)
            {
                throw;
            }
        }

        // Rethrow exception
        if (exception is not null)
        {
            ExceptionDispatchInfo.Capture(exception).Throw();
        }

        // A null result from a successful process is also replaced by defaultValue.
        return result ?? defaultValue!;
    }
}
