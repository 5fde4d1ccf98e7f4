using System.Diagnostics.CodeAnalysis;

namespace IxvoNo.Internal;

/// <summary>
///   An extension methods of ID entity interfaces.
/// </summary>
public static class IdEntityInterfaceExtensions
{
    /// <summary>
    ///   Determines whether the ID of an instance of an <see cref="IIdEntity" /> implementer is an empty string.
    /// </summary>
    /// <param name="self"><see cref="IIdEntity" /> instance</param>
    /// <returns>True if empty.</returns>
    public static bool IsEmptyId([NotNullWhen(false)] this IIdEntity? self) => self == null || string.IsNullOrWhiteSpace(self.Id);
}
