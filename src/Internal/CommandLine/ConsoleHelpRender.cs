/*
 * Turns the help collected by HelpExtractor into console text. Each public method fetches the
 * stored help, builds a list of HelpRow entries and hands them to ConsoleHelpFormatter together
 * with MaxWidth. The entries are header/text pairs and separator rows. The private overloads build
 * the rows for one controller or one action, and they nest: controller detail rows contain the
 * full action rows, and whole-assembly detail repeats controller detail for each controller. The
 * extractor should already have run Extract, as HelpRenderFactory arranges, because this class
 * only reads what is stored.
 */
using System.Text;

namespace IxvoNo.Internal.CommandLine;

internal class ConsoleHelpRender : IHelpRender
{
    private readonly HelpExtractor _extractor;

    /// <summary>
    /// Total line width in columns, passed to every formatter call; usage text gets only the width
    /// left after the prefix.
    /// </summary>
    public int MaxWidth { get; set; } = 80;

    public ConsoleHelpRender(HelpExtractor extractor)
    {
        _extractor = extractor;
    }

    public string RenderUsage()
    {
        var assemblyHelp = _extractor.GetAssemblyHelp();
        var result = new StringBuilder();
        var prefix = "usage: " + assemblyHelp.ApplicationName;
        result.Append(prefix);
        // A space separates the prefix from the syntax only when syntax elements follow it.
        if (assemblyHelp.SyntaxElements!.Any())
            result.Append(" ");

        // Syntax text starts just after the prefix and its space, so the available width shrinks
        // by that amount. With MaxWidth 80 and an application named tool, the prefix 'usage: tool'
        // is 11 long, so left is 12 and width is 68.
        var left = prefix.Length + 1;
        var width = MaxWidth - left;

        ConsoleHelpFormatter.WriteWordWrapped(result, assemblyHelp.SyntaxElements!, left, width);

        return result.ToString();
    }

    public string RenderDescription()
    {
        var assemblyHelp = _extractor.GetAssemblyHelp();
        var result = new StringBuilder();
        // Missing assembly help text becomes an empty string; 4 is passed as the column argument,
        // against the full MaxWidth.
        ConsoleHelpFormatter.WriteWordWrapped(result, assemblyHelp.HelpText ?? string.Empty, 4, MaxWidth);

        return result.ToString();
    }

    public string RenderSummaryHelp()
    {
        var assemblyHelp = _extractor.GetAssemblyHelp();
        var result = new StringBuilder();

        // One header/text row per controller, without listing its actions.
        var helpMessages = assemblyHelp.ControllerHelps.Select(help =>
            new ConsoleHelpFormatter.HelpRow
            {
                Header = help.Name ?? string.Empty,
                Text = help.HelpText ?? string.Empty
            }).ToList();

        ConsoleHelpFormatter.WriteRows(result, helpMessages, MaxWidth);

        return result.ToString();
    }

    public string RenderDetailHelp()
    {
        var assemblyHelp = _extractor.GetAssemblyHelp();
        var result = new StringBuilder();

        var helpMessages = new List<ConsoleHelpFormatter.HelpRow>();
        foreach (var controllerHelp in assemblyHelp.ControllerHelps)
        {
            var messages = RenderControllerDetailHelp(controllerHelp);
            helpMessages.AddRange(messages);
            // A separator row with the default separator character closes each controller's block.
            helpMessages.Add(new ConsoleHelpFormatter.HelpRow { IsSeparator = true });
        }

        ConsoleHelpFormatter.WriteRows(result, helpMessages, MaxWidth);

        return result.ToString();
    }

    public string RenderControllerSummaryHelp(string controllerName)
    {
        // An unknown controller name yields null help, which the private overload turns into an
        // empty row list before it reaches the formatter.
        var messages = RenderControllerSummaryHelp(_extractor.GetControllerHelp(controllerName));
        var result = new StringBuilder();
        ConsoleHelpFormatter.WriteRows(result, messages, MaxWidth);

        return result.ToString();
    }

    public string RenderControllerDetailHelp(string controllerName)
    {
        var messages = RenderControllerDetailHelp(_extractor.GetControllerHelp(controllerName));
        var result = new StringBuilder();
        ConsoleHelpFormatter.WriteRows(result, messages, MaxWidth);

        return result.ToString();
    }

    public string RenderActionHelp(string controllerName, string actionName)
    {
        var messages = RenderActionHelp(_extractor.GetActionHelp(controllerName, actionName));
        var result = new StringBuilder();
        ConsoleHelpFormatter.WriteRows(result, messages, MaxWidth);

        return result.ToString();
    }

    /// <summary>
    /// Builds the controller's header row and a '-' separator, then one row per action holding only
    /// the action's name and help text.
    /// </summary>
    private List<ConsoleHelpFormatter.HelpRow> RenderControllerSummaryHelp(ControllerHelp? controllerHelp)
    {
        if (controllerHelp == null) return [];

        var helpMessages = new List<ConsoleHelpFormatter.HelpRow>
        {
            new()
            {
                Header = controllerHelp.Name ?? string.Empty,
                Text = controllerHelp.HelpText ?? string.Empty
            },
            new()
            {
                IsSeparator = true,
                SeparatorChar = '-'
            }
        };

        foreach (var actionHelp in controllerHelp.ActionHelps)
        {
            helpMessages.Add(new ConsoleHelpFormatter.HelpRow
            {
                Header = actionHelp.Name ?? string.Empty,
                Text = actionHelp.HelpText ?? string.Empty
            });
        }

        return helpMessages;
    }

    /// <summary>
    /// Like the summary rows, but each action is expanded into its full argument rows and closed
    /// with a default separator row.
    /// </summary>
    private List<ConsoleHelpFormatter.HelpRow> RenderControllerDetailHelp(ControllerHelp? controllerHelp)
    {
        if (controllerHelp == null) return [];

        var helpMessages = new List<ConsoleHelpFormatter.HelpRow>
        {
            new()
            {
                Header = controllerHelp.Name ?? string.Empty,
                Text = controllerHelp.HelpText ?? string.Empty
            },
            new()
            {
                IsSeparator = true,
                SeparatorChar = '-'
            }
        };

        foreach (var actionHelp in controllerHelp.ActionHelps)
        {
            var messages = RenderActionHelp(actionHelp);
            helpMessages.AddRange(messages);
            helpMessages.Add(new ConsoleHelpFormatter.HelpRow { IsSeparator = true });
        }

        return helpMessages;
    }

    /// <summary>
    /// Returns the action's header row, then one row per argument; each argument header is its name
    /// placed behind '    : '.
    /// </summary>
    private List<ConsoleHelpFormatter.HelpRow> RenderActionHelp(ActionHelp? actionHelp)
    {
        if (actionHelp == null) return [];

        var helpMessages = new List<ConsoleHelpFormatter.HelpRow>
        {
            new()
            {
                Header = actionHelp.Name ?? string.Empty,
                Text = actionHelp.HelpText ?? string.Empty
            }
        };

        foreach (var argumentHelp in actionHelp.ArgumentHelps)
        {
            // Optional arguments get a prefix and a trailing default. For example, optional count
            // with help Items and default 5 gives '(Optional) Items Default: 5'. A required
            // argument gives just its help text, which is empty when null because string
            // concatenation treats null as empty.
            var optional = argumentHelp.IsOptional ? "(Optional) " : string.Empty;
            var defaultValue = argumentHelp.IsOptional ? " Default: " + argumentHelp.DefaultValue : string.Empty;

            var helpMessage = optional + argumentHelp.HelpText + defaultValue;

            helpMessages.Add(new ConsoleHelpFormatter.HelpRow
            {
                Header = "    : " + argumentHelp.Name,
                Text = helpMessage
            });
        }

        return helpMessages;
    }
}
