/*
 * Top-level help data: application name, text, syntax elements and per-controller help. Both
 * collections start empty, not null.
 */
namespace IxvoNo.Internal.CommandLine;

class AssemblyHelp
{
    public string? ApplicationName { get; set; }

    public string? HelpText { get; set; }

    public IEnumerable<string> SyntaxElements { get; set; } = Enumerable.Empty<string>();

    public IList<ControllerHelp> ControllerHelps { get; set; } = new List<ControllerHelp>();
}
