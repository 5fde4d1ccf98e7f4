/*
 * Turns argv into a controller name, an optional action name and two ordered lists of key=value
 * pairs. Help flags are stripped out first and switch on help mode; -help and --help also ask for
 * detailed help. The first remaining token names the controller. Pairs before the bare action
 * token become controller properties, and pairs after it become action arguments. A command that
 * has no action falls back to help.
 */
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.CommandLine;

internal class CommandLineParser
{
    private static readonly string ControllerSuffix = AssemblyUtil.ControllerSuffix;

    public string? ControllerName { get; private set; }
    public string? ActionName { get; private set; }
    public bool IsHelpCommand { get; private set; }
    public bool IsDetailHelp { get; private set; }

    public IList<KeyValuePair<string, string>> ControllerProperties { get; } = new List<KeyValuePair<string, string>>();
    public IList<KeyValuePair<string, string>> ActionArguments { get; } = new List<KeyValuePair<string, string>>();

    public void Parse(string[] args)
    {
        if (args.Length == 0)
        {
            // Bare invocation shows detailed help and sets no controller.
            IsHelpCommand = true;
            IsDetailHelp = true;
            return;
        }

        if (IsHelpArgs(args))
        {
            IsHelpCommand = true;
        }

        // Only -help or --help asks for detail, so "-h" alone gives summary help.
        IsDetailHelp = args.Any(IsDetailHelpArg);

        string[] a;

        if (IsHelpCommand)
        {
            // Compacts in place so that only non-help tokens remain: ["build","-h","x=1"] becomes
            // ["build","x=1"] with j=2.
            a = new string[args.Length];

            int j = 0;

            foreach (string arg in args)
            {
                if (!IsHelpArg(arg))
                {
                    a[j++] = arg;
                }
            }

            Array.Resize(ref a, j);
        }
        else
        {
            a = args;
        }

        // Only help flags were given, so the result is help with no controller.
        if (a.Length == 0)
            return;

        ControllerName = a[0] + ControllerSuffix;

        for (var i = 1; i < a.Length; i++)
        {
            // Any token containing '=' is treated as a pair, wherever the '=' falls.
            if (a[i].Contains('='))
            {
                var kvp = ParseKeyValuePair(a[i]);

                if (!kvp.HasValue)
                    throw new ArgumentException("Invalid argument '" + a[i] + "'");

                // Position decides the list: "build env=prod run n=3" gives property env=prod,
                // action run and argument n=3.
                if (string.IsNullOrEmpty(ActionName))
                {
                    ControllerProperties.Add(kvp.Value);
                }
                else
                {
                    ActionArguments.Add(kvp.Value);
                }
            }
            else
            {
                // A second bare token throws, as in "build run extra".
                if (ActionName == null || string.IsNullOrEmpty(ActionName))
                {
                    ActionName = a[i].Trim();
                }
                else
                {
                    throw new ArgumentException("Invalid argument '" + a[i] + "'");
                }
            }
        }

        // An action is required to run anything, so a missing one falls back to help (summary
        // unless -help was given).
        if (string.IsNullOrEmpty(ActionName) && !IsHelpCommand)
        {
            IsHelpCommand = true;
        }
    }

    internal static bool IsHelpArgs(string[] args)
    {
        return args.Length == 0 || args.Any(IsHelpArg);
    }

    private static bool IsHelpArg(string s)
    {
        return IsDetailHelpArg(s) || IsSummaryHelpArg(s);
    }

    private static bool IsDetailHelpArg(string s)
    {
        return s.EqualsOrdinalIgnoreCase("-help")
        || s.EqualsOrdinalIgnoreCase("--help");
    }

    private static bool IsSummaryHelpArg(string s)
    {
        return s.EqualsOrdinalIgnoreCase("-h")
        || s.EqualsOrdinalIgnoreCase("--h");
    }

    private KeyValuePair<string, string>? ParseKeyValuePair(string str)
    {
        var index = str.IndexOf('=');

        // Rejects a token with no '=' or with nothing before it, such as "=x".
        if (index <= 0)
            return null;

        var k = str[..index].Trim();

        if (k.IsNullOrWhiteSpace())
            return null;

        // The value is neither trimmed nor split further: "k = v " gives key "k" and value " v ",
        // "a=b=c" gives value "b=c", and "k=" gives an empty value.
        var v = str.Substring(index + 1, str.Length - index - 1);

        return new KeyValuePair<string, string>(k, v);
    }
}
