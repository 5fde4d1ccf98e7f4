namespace IxvoNo.Internal.CommandLine;

/// <summary>
/// Each method returns finished text, and printing is left to the caller.
/// </summary>
public interface IHelpRender
{
    string RenderUsage();
    string RenderDescription();
    string RenderSummaryHelp();
    string RenderDetailHelp();
    string RenderControllerSummaryHelp(string controllerName);
    string RenderControllerDetailHelp(string controllerName);
    string RenderActionHelp(string controllerName, string actionName);
}
