// Stands in for the UID part of the Catalyst NLP library (no registry serves it): the rest of the
// 128-bit identifier whose other part is in src/Catalyst/UID, and the 64-bit identifier.
using System.Globalization;

namespace IxvoNo.Catalyst.UID
{
    public readonly partial struct UID128
    {
        public UID128(ulong high, ulong low)
        {
            High = high;
            Low = low;
        }

        public ulong High { get; }

        public ulong Low { get; }

        /// <summary>
        /// Reads the hexadecimal form <see cref="ToString"/> writes (up to 32 hex digits).
        /// </summary>
        public static UID128 Parse(string value)
        {
            var number = UInt128.Parse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            return new UID128((ulong)(number >> 64), (ulong)number);
        }

        /// <summary>
        /// The 32 lower-case hex digits of High then Low.
        /// </summary>
        public override string ToString() => High.ToString("x16") + Low.ToString("x16");
    }

    /// <summary>
    /// A 64-bit unique identifier.
    /// </summary>
    public readonly struct UID64
    {
        public UID64(ulong value)
        {
            Value = value;
        }

        public ulong Value { get; }

        /// <summary>
        /// The 16 lower-case hex digits of the value.
        /// </summary>
        public override string ToString() => Value.ToString("x16");
    }
}
