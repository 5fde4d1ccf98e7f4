#nullable enable
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace IxvoNo.Internal;


/// <summary>
/// Asynchronous completion helper.
/// </summary>
public interface IAsyncCompletion {

    /// <summary>
    /// Gets a task that is signaled when the corresponding asynchronous operation has completed.
    /// </summary>
    /// <value>
    /// A <see cref="Task"/> that represents the completion of the asynchronous operation.
    /// </value>
    Task Completion { get;  }

    /// <summary>
    /// Completes the associated asynchronous operation.
    /// </summary>
    void Complete();
}
