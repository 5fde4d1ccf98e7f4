using System;
using System.Diagnostics;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Lightweight, light-overhead, high-precision stopwatch struct.
    /// Mimics the API for <see cref="Stopwatch"/> but adds a <see cref="GetElapsedTime"/> 
    /// method that returns a <see cref="TimeSpan"/> instead of the raw tick count.
    /// </summary>
    public struct ValueStopwatch
    {
        /// <summary>
        /// Converts Stopwatch ticks to TimeSpan ticks, of which there are 10,000,000 per second. At
        /// a frequency of 1,000,000,000 the factor is 0.01, so a delta of 2,500,000,000 becomes
        /// 25,000,000 ticks, or 2.5 seconds.
        /// </summary>
        private static readonly double TimestampToTicks = TimeSpan.TicksPerSecond / (double)Stopwatch.Frequency;

        /// <summary>
        /// Zero is reserved to mean default(ValueStopwatch); IsActive relies on it.
        /// </summary>
        private readonly long _startTimestamp;

        /// <summary>
        /// Gets a value indicating whether the stopwatch instance was initialized via
        /// the <see cref="StartNew"/> method.
        /// </summary>
        public bool IsActive => _startTimestamp != 0;

        private ValueStopwatch(long startTimestamp)
        {
            _startTimestamp = startTimestamp;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueStopwatch"/> struct, using
        /// the <seealso cref="Stopwatch.GetTimestamp"/> method to obtain the current timestamp.
        /// </summary>
        public static ValueStopwatch StartNew() => new ValueStopwatch(Stopwatch.GetTimestamp());

        public TimeSpan GetElapsedTime()
        {
            // Start timestamp can't be zero in an initialized ValueStopwatch.
            // It would have to be literally the first thing executed when the machine boots to be 0.
            // So it being 0 is a clear indication of default(ValueStopwatch)
            if (!IsActive)
            {
                throw new InvalidOperationException($"An uninitialized, or 'default', {nameof(ValueStopwatch)} cannot be used to get elapsed time.");
            }

            // The stopwatch never stops, so every call measures from the same start to now.
            long end = Stopwatch.GetTimestamp();
            long timestampDelta = end - _startTimestamp;
            // Multiplying in double avoids overflowing a long product for large deltas; the
            // fractional tick is truncated.
            long ticks = (long)(TimestampToTicks * timestampDelta);
            return new TimeSpan(ticks);
        }
    }
}
