#nullable enable

namespace IxvoNo.Internal.CommandLine;

/// <summary>
/// Help render that use hierarchical structure to present scheme metadata.
/// Each method returns finished text, and printing is left to the caller.
/// </summary>
internal interface IHelpRender
{
    /// <summary>
    /// Shows a usage description.
    /// </summary>
    string RenderUsage();
    string RenderDescription();
    /// <summary>
    /// Help narrows by argument: no argument for the whole scheme, then a controller name, then a
    /// controller plus an action.
    /// </summary>
    string RenderSummaryHelp();
    string RenderDetailHelp();
    string RenderControllerSummaryHelp(string controllerName);
    string RenderControllerDetailHelp(string controllerName);
    string RenderActionHelp(string controllerName, string actionName);
}
