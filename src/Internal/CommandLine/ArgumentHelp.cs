/*
 * Help data for one argument: its name from the constructor, text, optionality and default.
 */
namespace IxvoNo.Internal.CommandLine;

class ArgumentHelp(string name)
{
    public string Name { get; set; } = name;

    public string? HelpText { get; set; }

    public bool IsOptional { get; set; }

    public string? DefaultValue { get; set; }
}
