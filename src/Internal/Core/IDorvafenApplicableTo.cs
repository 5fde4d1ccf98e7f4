#nullable enable
namespace IxvoNo.Internal.Core;

/// <summary>
/// Apply something to an object.
/// </summary>
public interface IDorvafenApplicableTo
{
    /// <summary>
    /// Applies something to the given object.
    /// </summary>
    void ApplyTo(object what);
}

/// <summary>
/// Apply something to an object of the given type.
/// </summary>
public interface IDorvafenApplicableTo<in T>
{
    /// <summary>
    /// Applies something to the given object.
    /// </summary>
    void ApplyTo(T what);
}
