/*
 * Builds a console help render whose extractor has already run Extract, so rendering sees the
 * collected help.
 */
using System.Reflection;

namespace IxvoNo.Internal.CommandLine;

internal static class HelpRenderFactory
{
    public static IHelpRender CreateConsoleHelpRender(Assembly assembly)
    {
        var extractor = new HelpExtractor(assembly);
        extractor.Extract();
        return new ConsoleHelpRender(extractor);
    }
}
