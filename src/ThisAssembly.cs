using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    internal const string AssemblyVersion = "1.0.0.0";
    internal const string AssemblyFileVersion = "1.0.43.64214";
    internal const string AssemblyInformationalVersion = "1.0.43+fad6b9ab78";
    internal const string AssemblyName = "IxvoNo";
    internal const string AssemblyTitle = "IxvoNo";
    internal const string RootNamespace = "IxvoNo";
    internal const string AssemblyConfiguration = "Release";
    internal const bool IsPublicRelease = true;
    internal const bool IsPrerelease = false;
    internal static readonly DateTime GitCommitDate = new DateTime(639106139670000000L, DateTimeKind.Utc);
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(639106139670000000L, DateTimeKind.Utc);
    internal const string GitCommitId = "fad6b9ab78c026b1875bd328ac445bbadcf354e5";
}
