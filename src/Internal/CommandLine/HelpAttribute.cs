/*
 * Attribute for any target holding help text, read for the assembly, controllers, actions and
 * arguments.
 */
namespace IxvoNo.Internal.CommandLine;

[AttributeUsageAttribute(AttributeTargets.All)]
public sealed class HelpAttribute : Attribute
{
    private string _text;

    public HelpAttribute(string text)
    {
        _text = text;
    }

    public string Text
    {
        get => _text;
        set => _text = value ?? throw new ArgumentNullException(nameof(value));
    }
}
