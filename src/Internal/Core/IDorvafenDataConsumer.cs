#nullable enable
namespace IxvoNo.Internal.Core;

/// <summary>
/// Data consume ability.
/// </summary>
public interface IDorvafenDataConsumer {
    /// <summary>
    /// Data consumer requests internal data object from the inner implementation.
    /// </summary>
    object? DataContext {get;set;}
}
