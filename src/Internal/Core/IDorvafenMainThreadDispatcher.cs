#nullable enable
using System;

namespace IxvoNo.Internal.Core;

/// <summary>
/// Dispatches actions to the main program thread. The necessity of this interface exists to address
/// the problem that in some environments UI operations are not thread safe and must be performed on the
/// same thread that created the controls.
/// </summary>
public interface IDorvafenMainThreadDispatcher {
    /// <summary>
    /// Requests an action to be done by the context's main thread or synchronized appropriately.
    /// </summary>
    /// <param name="action"></param>
    /// <param name="maskExceptions"></param>
    bool RequestMainThreadAction(Action action, bool maskExceptions = true);
}
