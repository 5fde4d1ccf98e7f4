#nullable enable
using System.Runtime.CompilerServices;

namespace IxvoNo.Internal;

/// <summary>
/// Identity exposed both as an int and as a string, plus an IsEmpty flag.
/// </summary>
public interface IIdEntity {
    int IntId {get;}
    string Id {get;}
    bool IsEmpty {get;}
}
