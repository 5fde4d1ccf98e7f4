namespace IxvoNo.Internal;

/// <summary>
/// Has no members. Dorvafen.Uex passes typeof(Uex) as the context type to mark user-facing error
/// entries.
/// </summary>
internal class Uex
{
}
