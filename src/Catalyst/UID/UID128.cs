using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using MessagePack;

namespace IxvoNo.Catalyst.UID;

/// <summary>
/// This structure is used to represent a 128 bit unique identifier
/// </summary>
/// <remarks>
/// This structure is used to represent a 128 bit unique identifier.
/// It can be used to generate a unique identifier, or to compare two unique identifiers for equality.  
/// </remarks>
[MessagePackObject(keyAsPropertyName: true)]
public readonly partial struct UID128
{
    #region Public Methods

    /// <summary>
    /// Checks if this uid is equal to another uid with the same value
    /// </summary>
    /// <param name="other">The other UID to compare</param>
    /// <returns>True if the values are equal</returns>
    public bool Equals(UID128 other) => High == other.High && Low == other.Low;

    #endregion
}
