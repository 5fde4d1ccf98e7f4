#nullable enable
namespace IxvoNo.Internal;

public interface IEntryAssembly
{
    /// <summary>Name of the extension (entry assembly), it's generated from the entry
    /// assembly name.</summary>
    string Name {get;}
    /// <summary>
    /// Version is text, not System.Version; parse it before comparing versions numerically.
    /// </summary>
    string Version {get;}
}
