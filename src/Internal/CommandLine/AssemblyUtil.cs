/*
 * Finds command controllers in the entry assembly by reflection. A controller is any non-abstract
 * type that declares a public instance constructor and whose name ends with the suffix. Lookups by
 * controller or action name rescan the assembly on every call, compare names ignoring case and
 * return the first match. Actions are public methods that carry ActionAttribute. A type-load
 * failure in the assembly is absorbed, so discovery still returns the types that did load.
 */
using System.Reflection;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.CommandLine;

internal static class AssemblyUtil
{
    public static readonly string ControllerSuffix = "Controller";

    public static IEnumerable<Type> GetAllControllerTypes()
    {
        Assembly? a = Assembly.GetEntryAssembly();
        // With no entry assembly there are no controllers, so every name lookup below returns null
        // instead of throwing.
        if (a == null) return [];
        return a
            .CreatableTypes()
            .EndingWith(ControllerSuffix);
    }

    private static IEnumerable<Type> CreatableTypes(this Assembly assembly)
    {
        return assembly.ExceptionSafeGetTypes()
            .Select(t => t.GetTypeInfo())
            .Where(t => !t.IsAbstract)
            .Where(t => t.DeclaredConstructors.Any(c => !c.IsStatic && c.IsPublic))
            .Select(t => t.AsType());
    }

    private static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
    {
        // EndsWith(string) is case-sensitive here, so "HomeController" matches but
        // "Homecontroller" does not, even though the name lookups later ignore case.
        return types.Where(x => x.Name.EndsWith(endingWith));
    }

    private static IEnumerable<Type> ExceptionSafeGetTypes(this Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // If any one type fails to load, only the failing type is skipped; the types that
            // loaded are still returned.
            return ex.Types.OfType<Type>();
        }
    }

    public static bool IsValidController(string controllerName)
    {
        return GetControllerType(controllerName) != null;
    }

    public static Type? GetControllerType(string controllerName)
    {
        if (string.IsNullOrEmpty(controllerName))
            return null;
        // The parser has already appended the suffix, so "build" arrives as "buildController" and
        // matches a type named BuildController. If two types share that name, the first in
        // GetTypes order wins.
        return GetAllControllerTypes().FirstOrDefault(t => t.Name.Equals(controllerName, StringComparison.OrdinalIgnoreCase));
    }

    public static bool IsValidAction(string controllerName, string actionName)
    {
        return GetActionInfo(controllerName, actionName) != null;
    }

    public static MethodInfo? GetActionInfo(string controllerName, string actionName)
    {
        Type? type = GetControllerType(controllerName);
        if (type == null)
            return null;
        return GetActionInfo(type, actionName);
    }

    public static MethodInfo? GetActionInfo(Type controllerType, string actionName)
    {
        return GetAllActionInfos(controllerType)
            .FirstOrDefault(t => t.Name.Equals(actionName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// GetRuntimeMethods includes inherited and static methods, so any public one with the
    /// attribute qualifies. For overloads that share a name, GetActionInfo takes whichever comes
    /// first.
    /// </summary>
    public static IEnumerable<MethodInfo> GetAllActionInfos(Type controllerType)
    {
        return controllerType
            .GetRuntimeMethods()
            .Where(t => t.IsPublic && t.GetCustomAttribute<ActionAttribute>() != null);
    }
}
