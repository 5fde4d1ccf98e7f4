#nullable enable

using System;

namespace IxvoNo.Internal.Core;

/// <summary>
/// Provides an event point for IDispose.
/// </summary>
public interface IDorvafenDisposeSource {
    /// <summary>
    /// Fires when called IDispose
    /// </summary>
    event EventHandler DisposeCalled;
}
