/*
 * Argument and state guards that return the checked value on success, so they can be used inline,
 * and throw otherwise. Every failure path first runs NotEmpty on parameterName itself, so a blank
 * name is reported as a problem with parameterName before the real exception is raised. Several
 * overloads take the name from CallerArgumentExpression, so callers normally pass only the value.
 * Messages for empty strings and collections come from CoreStrings.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

[DebuggerStepThrough]
public static class Check
{
    public static void OpRequires(bool condition, string message)
    {
        if (!condition)
        {
            throw new InvalidOperationException(message);
        }
    }

    /// <summary>
    /// Example: Requires(count &gt; 0, count) with count = -3 throws ArgumentException with the
    /// message "Invalid value '-3'." and the parameter name "count". A non-empty message is
    /// appended after a space.
    /// </summary>
    public static T Requires<T>(bool condition, T value, [CallerArgumentExpression(nameof(value))] string parameterName = "", string message = "")
    {
        if (!condition)
        {
            NotEmpty(parameterName, nameof(parameterName));
            var innerMessage = $"Invalid value '{value}'.";
            if (!string.IsNullOrEmpty(message))
            {
                innerMessage += " " + message;
            }

            throw new ArgumentException(innerMessage, parameterName);
        }

        return value;
    }

    /// <summary>
    /// Unlike NotNull, a null value here yields InvalidOperationException with the text
    /// "&lt;name&gt; is null", and parameterName has no caller-supplied default.
    /// </summary>
    public static T RequiresNotNull<T>(T? value, string parameterName)
    {
        if (value == null)
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new InvalidOperationException(parameterName + " is null");
        }

        return value;
    }

    /// <summary>
    /// The NotNull attribute tells nullable analysis that value is non-null after a normal return.
    /// The exception text does not name the argument.
    /// </summary>
    public static T AssertNotNull<T>([NotNull] T value)
    {
        if (value == null)
        {
            throw new InvalidOperationException("value is null");
        }

        return value;
    }

    /// <summary>
    /// Tests value but puts parameterValue in the message, so a null lookup result can be reported
    /// with the input that produced it, e.g. "Invalid value 'key7'." under that input's name.
    /// </summary>
    [return: NotNull]
    public static T NotNull<T, TParam>(T? value, TParam? parameterValue, string parameterName, string message = "")
    {
        if (value == null)
        {
            NotEmpty(parameterName, nameof(parameterName));
            var innerMessage = $"Invalid value '{parameterValue}'.";
            if (!string.IsNullOrEmpty(message))
            {
                innerMessage += " " + message;
            }

            throw new ArgumentException(innerMessage, parameterName);
        }

        return value;
    }

    [return: NotNull]
    public static T NotNull<T>(T? value, [CallerArgumentExpression(nameof(value))] string parameterName = "")
    {
        if (value == null)
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new ArgumentNullException(parameterName);
        }

        return value;
    }

    public static T Is<T>(object value, string parameterName)
        where T : class
    {
        // A null value also fails this pattern test, so null is reported as not being an instance
        // of T.
        if (value is not T t)
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new ArgumentException("Argument " + parameterName + " is not an instance of " + typeof(T).FullName + ".", parameterName);
        }

        return t;
    }

    #pragma warning disable CA1062 // validated

    public static IReadOnlyList<T> NotEmpty<T>(IReadOnlyList<T>? value, string parameterName)
    {
        NotNull(value, parameterName);

        if (value.Count == 0)
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new ArgumentException(CoreStrings.CollectionArgumentIsEmpty(parameterName));
        }

        return value;
    }

    #pragma warning restore CA1062

    /// <summary>
    /// Whitespace counts as empty: "  " trims to length 0 and throws ArgumentException, while null
    /// throws ArgumentNullException. The exception is built first and thrown only after
    /// parameterName passes the same check. For a blank parameterName, the recursive call checks
    /// the literal "parameterName", which passes, so recursion stops after one level.
    /// </summary>
    public static string NotEmpty(string? value, [CallerArgumentExpression(nameof(value))] string parameterName = "")
    {
        Exception? ex = null;
        if (value == null)
        {
            ex = new ArgumentNullException(parameterName);
        }
        else if (value.Trim().Length == 0)
        {
            ex = new ArgumentException(CoreStrings.ArgumentIsEmpty(parameterName));
        }

        if (ex != null)
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw ex;
        }

        return value;
    }

    public static string? NullButNotEmpty(string? value, [CallerArgumentExpression(nameof(value))] string parameterName = "")
    {
        // Only length 0 is rejected; null and "  " both pass unchanged.
        if (value is { Length: 0 })
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new ArgumentException(CoreStrings.ArgumentIsEmpty(parameterName));
        }

        return value;
    }

    public static IReadOnlyList<T> HasNoNulls<T>(IReadOnlyList<T>? value, string parameterName)
        where T : class
    {
        value = NotNull(value, parameterName);

        // The thrown ArgumentException carries parameterName as its message, not as its ParamName.
        if (value.Any(e => e == null))
        {
            NotEmpty(parameterName, nameof(parameterName));
            throw new ArgumentException(parameterName);
        }

        return value;
    }
}
