namespace IxvoNo.Internal;

/// <summary>
///   Provide delay methods.
/// </summary>
public static class Delay
{
    /// <summary>
    ///   Wait until end condition.
    /// </summary>
    /// <param name="endCondition">End condition.</param>
    /// <param name="timeout">Timeout.</param>
    /// <param name="interval">Check interval.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <exception cref="T:System.TimeoutException">
    ///   When the end condition is not met and <see cref="F:System.TimeSpan.TimeSpan.MaxValue" />
    ///   is not specified.
    /// </exception>
    /// <exception cref="T:System.OperationCanceledException">
    ///   When the <paramref name="ct" /> has already been requestd.
    /// </exception>
    /// <returns>A task.</returns>
    public static async Task Until(Func<bool> endCondition, TimeSpan timeout, TimeSpan interval, CancellationToken ct = default)
    {
        using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(ct);

        // Cancellation from the timeout and from the caller's ct both come through the linked
        // source, but only the timeout is reported as TimeoutException.
        try
        {
            // TimeSpan.MaxValue means no timeout, and CancelAfter is skipped.
            if (timeout < TimeSpan.MaxValue)
            {
                cts.CancelAfter(timeout);
            }

            while (true)
            {
                // The condition is checked before the first delay, so a condition that is already
                // true returns without waiting.
                if (endCondition())
                {
                    break;
                }

                await Task.Delay(interval, cts.Token);
            }
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            throw new TimeoutException($"{timeout} timeout");
        }
    }

    /// <summary>
    ///   Wait until end condition.
    /// </summary>
    /// <param name="endCondition">End condition.</param>
    /// <param name="timeoutMillis">Millsec timeout.</param>
    /// <param name="intervalMillis">Millsec interval.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <exception cref="T:System.TimeoutException">
    ///   When the end condition is not met and <see cref="F:System.TimeSpan.TimeSpan.MaxValue" />
    ///   is not specified.
    /// </exception>
    /// <exception cref="T:System.OperationCanceledException">
    ///   When the <paramref name="ct" /> has already been requestd.
    /// </exception>
    /// <returns>A task.</returns>
    [Obsolete("Use Func<bool> style Until() alternatively.")]
    public static async Task Until(Func<bool> endCondition, int timeoutMillis = default, int intervalMillis = default, CancellationToken ct = default)
    {
        // A non-positive timeout means wait forever.
        TimeSpan timeout = timeoutMillis > 0 ? TimeSpan.FromMilliseconds(timeoutMillis) : TimeSpan.MaxValue;
        // A default interval of a tenth of the timeout is clamped to 1 to 1000 ms. For example, a
        // 5000 ms timeout polls every 500 ms, and with no timeout TotalMilliseconds/10 is huge, so
        // it polls every 1000 ms.
        double interval = intervalMillis > 0 ? intervalMillis : Math.Max(1, Math.Min(timeout.TotalMilliseconds / 10, 1000));

        await Until(endCondition, timeout, TimeSpan.FromMilliseconds(interval), ct);
    }
}
