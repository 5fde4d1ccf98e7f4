/*
 * Help for one controller: its display name, help text and per-action help.
 */
namespace IxvoNo.Internal.CommandLine;

internal class ControllerHelp
{
    public string? Name { get; set; }
    public string? HelpText { get; set; }
    public IList<ActionHelp> ActionHelps { get; set; } = new List<ActionHelp>();
}
