/*
 * Holds one action's name, help text and list of argument help entries.
 */
namespace IxvoNo.Internal.CommandLine;

class ActionHelp
{
    public string? Name { get; set; }

    public string? HelpText { get; set; }

    public IList<ArgumentHelp> ArgumentHelps { get; set; } = new List<ArgumentHelp>();
}
