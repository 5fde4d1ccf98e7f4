using MessagePack;

namespace IxvoNo.Catalyst.Base
{
    /// <summary>
    /// This enum specifies the type of quantization to use.  Its important to specify a defined type for consistency when
    /// applying certain algorithms like FastText which are very sensitive to changes in quantization items.
    /// </summary>
    public enum QuantizationType
    {
        /// <summary>
        /// Stored as the member's ordinal, so reordering or inserting members changes what saved
        /// models read back as.
        /// </summary>
        None,
        ModelOutputFull,
        EightBit,
        SixteenBit,
        TwentyFourBit,
        ThirtyTwoBit
    }
}
