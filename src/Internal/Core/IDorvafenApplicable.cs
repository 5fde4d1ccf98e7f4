#nullable enable
namespace IxvoNo.Internal.Core;

/// <summary>
/// Apply something.
/// </summary>
public interface IDorvafenApplicable
{
    /// <summary>
    /// Applies something.
    /// </summary>
    void Apply();
}
