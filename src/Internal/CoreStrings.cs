/*
 * Builds the English message texts used by the guards in Check; each method interpolates its
 * argument into a fixed sentence, where null prints as empty.
 */
namespace IxvoNo.Internal;

public static class CoreStrings
{
    public static string ArgumentIsEmpty(object? argumentName)
    {
        return $"The string argument '{argumentName}' cannot be empty.";
    }

    public static string ArgumentPropertyNull(object? property, object? argument)
    {
        return $"The property '{property}' of the argument '{argument}' cannot be null.";
    }

    public static string CollectionArgumentIsEmpty(object? argumentName)
    {
        return $"The collection argument '{argumentName}' must contain at least one element.";
    }
}
