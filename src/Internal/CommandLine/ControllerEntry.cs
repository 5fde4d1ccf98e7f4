/*
 * Runs a command line against controller classes. The arguments are parsed, and then either help
 * text is printed, or a controller is created, given its property values, and one of its methods
 * is invoked with arguments converted from text. Help goes through HelpRenderFactory and
 * IHelpRender. Execution goes through AssemblyUtil lookups, an optional resolver hook and
 * reflection. Every value arrives as a string and passes through the same converter, so controller
 * properties and action arguments accept the same forms.
 */
using System.Reflection;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.CommandLine;

public static class ControllerEntry
{
    /// <summary>
    /// When set, this hook creates controllers in place of the service provider passed to
    /// ProcessArgsAndRun.
    /// </summary>
    public static Func<Type, object>? ResolveControllerFunc;

    public static async Task ProcessArgsAndRun(IServiceProvider ioC, string[] args, CancellationToken ct)
    {
        var parser = new CommandLineParser();
        parser.Parse(args);

        if (parser.IsHelpCommand)
            PrintHelp(parser);
        else
            await RunAction(ioC, parser, ct);
    }

    private static void PrintHelp(CommandLineParser parser)
    {
        var render = HelpRenderFactory.CreateConsoleHelpRender(Assembly.GetEntryAssembly()!);

        // The most specific valid target wins: a valid controller and action give action help, a
        // valid controller alone gives controller help, and anything else gives help for the whole
        // application. Each branch prints usage and description first.
        if (AssemblyUtil.IsValidAction(parser.ControllerName, parser.ActionName))
        {
            PrintUsage(render);
            ConEx.Ln(render.RenderActionHelp(parser.ControllerName!, parser.ActionName!));
        }
        else if (AssemblyUtil.IsValidController(parser.ControllerName))
        {
            PrintUsage(render);
            // The detail flag only matters at controller and application level; action help has a
            // single form.
            ConEx.Ln(parser.IsDetailHelp
                ? render.RenderControllerDetailHelp(parser.ControllerName!)
                : render.RenderControllerSummaryHelp(parser.ControllerName!));
        }
        else
        {
            PrintUsage(render);
            ConEx.Ln(parser.IsDetailHelp ? render.RenderDetailHelp() : render.RenderSummaryHelp());
        }
    }

    private static void PrintUsage(IHelpRender render)
    {
        ConEx.Info(render.RenderUsage());
        ConEx.Ln(render.RenderDescription());
    }

    private static async Task RunAction(IServiceProvider ioC, CommandLineParser parser, CancellationToken ct)
    {
        var controllerType = AssemblyUtil.GetControllerType(parser.ControllerName!);
        if (controllerType == null) throw new Exception($"Invalid controller '{parser.ControllerName}'.");

        // The hook takes priority over the service provider, and a null result from either aborts
        // the run.
        var controller = ResolveControllerFunc != null
            ? ResolveControllerFunc(controllerType)
            : ioC.GetService(controllerType);
        if (controller == null) throw new Exception($"Create controller '{parser.ControllerName}' failed.");
        // Properties are assigned before the action is looked up, so property errors are reported
        // ahead of action errors.
        SetControllerProperties(controller, parser.ControllerProperties);

        var actionInfo = AssemblyUtil.GetActionInfo(controllerType, parser.ActionName!);
        if (actionInfo == null) throw new Exception($"Invalid action '{parser.ActionName}'.");

        var methodParameters = GetMethodParameters(actionInfo, parser.ActionArguments!, ct);

        ConEx.Info($"Command: {controllerType.Name}.{actionInfo.Name}");

        // Only a returned Task is awaited; any other return value is discarded.
        if (actionInfo.Invoke(controller, methodParameters) is Task task)
            await task;

        // Cancellation is judged from the token after the action returns, so an action that ends
        // early on cancellation is reported as cancelled rather than done.
        if (ct.IsCancellationRequested)
            ConEx.Warn($"{controllerType.Name}.{actionInfo.Name} cancelled!");
        else
            ConEx.Succeed($"{controllerType.Name}.{actionInfo.Name} done!");
    }

    // Helpers

    /// <summary>
    /// Sets each name=value pair given before the action on the controller's public writable
    /// property of that name (ignoring case), converted as action arguments are.
    /// </summary>
    private static void SetControllerProperties(object controller, IList<KeyValuePair<string, string>> properties)
    {
        var propertyInfos = controller.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(t => t.GetSetMethod() != null).ToArray();
        var invalidPropertyNames = properties
            .Where(p => !propertyInfos.Any(t => t.Name.EqualsOrdinalIgnoreCase(p.Key))).Select(p => p.Key).ToList();
        if (invalidPropertyNames.Count > 0)
            throw new ArgumentException($"Invalid parameter(s) '{StringExtensions.Join(invalidPropertyNames, ", ")}'.");

        foreach (var property in properties)
        {
            var propertyInfo = propertyInfos.First(t => t.Name.EqualsOrdinalIgnoreCase(property.Key));
            propertyInfo.SetValue(controller, ConvertValue(property.Value, propertyInfo.PropertyType));
        }
    }

    private static object[]? GetMethodParameters(
        MethodInfo methodInfo, IList<KeyValuePair<string, string>> arguments, CancellationToken ct)
    {
        // A null argument list short-circuits to null and skips the name checks.
        if (arguments == null) return null;

        var parameterInfos = methodInfo.GetParameters();

        // Check parameters
        var invalidParameterNames = new List<string>();
        // Every bad name is collected before throwing, so one error lists them all. A name
        // matching a CancellationToken parameter is also rejected, because this method supplies
        // that parameter from ct.
        foreach (var arg in arguments)
        {
            if (parameterInfos.Any(t => t.Name.EqualsOrdinalIgnoreCase(arg.Key)) == false
                || parameterInfos.Any(t => t.Name.EqualsOrdinalIgnoreCase(arg.Key) && t.ParameterType == typeof(CancellationToken)))
            {
                invalidParameterNames.Add(arg.Key);
            }
        }

        if (invalidParameterNames.Count > 0)
        {
            var names = StringExtensions.Join(invalidParameterNames, ", ");
            throw new ArgumentException($"Invalid parameter(s) '{names}'.");
        }

        var values = new List<object?>();
        // Values are built in the method's parameter order, as Invoke needs. For example,
        // Copy(string src, CancellationToken ct, int count = 1) with src=a gives ["a", ct, 1].
        foreach (var parameterInfo in parameterInfos)
        {
            if (parameterInfo.ParameterType == ct.GetType())
            {
                values.Add(ct);
            }
            else
            {
                // Get specified parameter value
                var specifiedParameter = arguments.FirstOrDefault(t => t.Key.EqualsOrdinalIgnoreCase(parameterInfo.Name));
                // An absent parameter takes its declared default if it is optional, and otherwise
                // stops the run. Matching ignores case, and when several arguments share a name
                // the first is used.
                if (specifiedParameter.IsDefault())
                {
                    if (parameterInfo.IsOptional)
                    {
                        values.Add(parameterInfo.DefaultValue);
                    }
                    else
                    {
                        throw new ArgumentException($"Parameter '{parameterInfo.Name}' not specified.");
                    }
                }

                if (specifiedParameter.IsDefault() == false)
                {
                    values.Add(ConvertValue(specifiedParameter.Value, parameterInfo.ParameterType));
                }
            }
        }

        return values.ToArray();
    }

    /// <summary>
    /// Null stays null and strings pass through unchanged. Primitives go through
    /// Convert.ChangeType, while other types try Convert.ChangeType before falling back to JSON;
    /// for example, '[1,2]' for int[] fails the first step and is deserialized as an array.
    /// </summary>
    private static object? ConvertValue(string? stringValue, Type type)
    {
        try
        {
            if (stringValue == null)
                return null;

            if (type == typeof(string))
                return stringValue;

            var typeInfo = type.GetTypeInfo();
            if (typeInfo.IsSubclassOf(typeof(string)))
                return stringValue;

            if (typeInfo.IsPrimitive)
                return Convert.ChangeType(stringValue, type);

            try
            {
                return Convert.ChangeType(stringValue, type);
            }
            catch (Exception)
            {
                return System.Text.Json.JsonSerializer.Deserialize(stringValue, type, JsonSerializerOptionsEx.Default);
            }
        }
        catch (Exception x)
        {
            // Any failure, including one from the JSON fallback, is rethrown as ArgumentException
            // naming the text, the target type and the inner exception.
            throw new ArgumentException($"Convert '{stringValue}' to {type.Name} failed.\n{x}");
        }
    }
}
