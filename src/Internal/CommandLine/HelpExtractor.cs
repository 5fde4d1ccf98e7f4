/*
 * Collects help metadata once by reflection and keeps it for later lookups. Extract fills one
 * AssemblyHelp with the application name, a fixed usage syntax and the assembly help text. It then
 * adds, for each controller type from AssemblyUtil, the controller's help and each action's help
 * and argument details. The getters only read that stored tree, so Extract must run before them,
 * as HelpRenderFactory does.
 */
using System.Reflection;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.CommandLine;

internal class HelpExtractor
{
    private static readonly string ControllerSuffix = AssemblyUtil.ControllerSuffix;

    private readonly Assembly _assembly;
    private readonly AssemblyHelp _assemblyHelp = new();

    public HelpExtractor(Assembly assembly)
    {
        _assembly = assembly;
    }

    public void Extract()
    {
        // Once an application name is stored the work is skipped, so repeat calls do not append
        // controllers a second time.
        if (string.IsNullOrEmpty(_assemblyHelp.ApplicationName) == false) return;

        // Get application name
        _assemblyHelp.ApplicationName = _assembly.GetName().Name;

        _assemblyHelp.SyntaxElements =
        [
            "[-h|-help]",
            "<controller>",
            "<action>",
            "[arg1=value1]...[argN=valueN]"
        ];

        // Get assembly help text
        var assemblyHelpAttribute = _assembly.GetCustomAttribute<HelpAttribute>();
        _assemblyHelp.HelpText = assemblyHelpAttribute?.Text;

        var controllerTypes = AssemblyUtil.GetAllControllerTypes();
        foreach (var controllerType in controllerTypes)
        {
            var controllerHelp = ExtractControllerHelp(controllerType);
            _assemblyHelp.ControllerHelps.Add(controllerHelp);
        }
    }

    private ControllerHelp ExtractControllerHelp(Type controllerType)
    {
        var controllerHelp = new ControllerHelp
        {
            Name = GetControllerNameWithoutSuffix(controllerType.Name)
        };

        // Help attributes are read with the inherit flag set, so the text can come from a base
        // declaration.
        var controllerHelpAttribute = controllerType.GetTypeInfo().GetCustomAttribute<HelpAttribute>(true);
        controllerHelp.HelpText = controllerHelpAttribute?.Text;

        var actionInfos = AssemblyUtil.GetAllActionInfos(controllerType);

        foreach (var actionInfo in actionInfos)
        {
            var actionHelp = ExtractActionHelp(actionInfo);
            controllerHelp.ActionHelps.Add(actionHelp);
        }

        return controllerHelp;
    }

    /// <summary>
    /// Strips one trailing ControllerSuffix, compared ignoring case; names without it come back
    /// unchanged.
    /// </summary>
    private string GetControllerNameWithoutSuffix(string controllerName)
    {
        var cleanedControllerName = controllerName;
        if (cleanedControllerName.EndsWith(ControllerSuffix, StringComparison.OrdinalIgnoreCase))
            cleanedControllerName = cleanedControllerName.Substring(0,
                cleanedControllerName.Length - ControllerSuffix.Length);

        return cleanedControllerName;
    }

    private ActionHelp ExtractActionHelp(MethodInfo actionInfo)
    {
        var actionHelp = new ActionHelp
        {
            Name = actionInfo.Name
        };

        var actionHelpAttribute = actionInfo.GetCustomAttribute<HelpAttribute>(true);
        actionHelp.HelpText = actionHelpAttribute?.Text;

        var argumentInfos = actionInfo.GetParameters();
        foreach (var argumentInfo in argumentInfos)
        {
            // CancellationToken parameters are left out of help because ControllerEntry fills them
            // itself and rejects them on the command line.
            if (argumentInfo.ParameterType == typeof(CancellationToken)) continue;

            var argumentHelp = ExtractArgumentHelp(argumentInfo);
            actionHelp.ArgumentHelps.Add(argumentHelp);
        }

        return actionHelp;
    }

    private ArgumentHelp ExtractArgumentHelp(ParameterInfo argumentInfo)
    {
        // Default text prefers DefaultValueAttribute, then the declared default's ToString, then
        // the word null. For example, int count = 5 shows 5 and string name = null shows null;
        // required arguments get an empty default.
        var valueString = argumentInfo.GetCustomAttribute<DefaultValueAttribute>()?.Value;
        valueString ??= argumentInfo.HasDefaultValue ? argumentInfo.DefaultValue?.ToString() : null;
        valueString ??= "null";

        var argumentHelpAttribute = argumentInfo.GetCustomAttribute<HelpAttribute>(true);
        return new ArgumentHelp(argumentInfo.Name!)
        {
            HelpText = argumentHelpAttribute?.Text,
            IsOptional = argumentInfo.IsOptional,
            DefaultValue = argumentInfo.IsOptional ? valueString : string.Empty
        };
    }

    public AssemblyHelp GetAssemblyHelp() => _assemblyHelp;

    public ControllerHelp? GetControllerHelp(string controllerName)
    {
        // Both stored names and the query drop the suffix and compare ignoring case, so either
        // form of a controller name finds the same entry.
        return _assemblyHelp.ControllerHelps.FirstOrDefault(t =>
            t.Name.EqualsOrdinalIgnoreCase(GetControllerNameWithoutSuffix(controllerName)));
    }

    public ActionHelp? GetActionHelp(string controllerName, string actionName)
    {
        var controllerHelp = GetControllerHelp(controllerName);
        if (controllerHelp == null) return null;

        // Action names compare ignoring case; an unknown controller or action gives null.
        return controllerHelp.ActionHelps.FirstOrDefault(t => t.Name.EqualsOrdinalIgnoreCase(actionName));
    }
}
