/*
 * Parameter attribute holding a default as text; help output prefers it over the parameter's
 * declared default.
 */
namespace IxvoNo.Internal.CommandLine;

[AttributeUsageAttribute(AttributeTargets.Parameter)]
public sealed class DefaultValueAttribute : Attribute
{
    private string _value;

    public DefaultValueAttribute(string value)
    {
        _value = value;
    }

    public string Value
    {
        get => _value;
        set => _value = value ?? throw new ArgumentNullException(nameof(value));
    }
}
