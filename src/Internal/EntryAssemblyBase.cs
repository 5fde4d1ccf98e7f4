/*
 * Reports the name and version of the assembly that defines the concrete subclass, because
 * GetType() returns the runtime type.
 */
using System.Reflection;

namespace IxvoNo.Internal
{
    public abstract class EntryAssemblyBase : IEntryAssembly
    {
        protected EntryAssemblyBase()
        {
            Assembly = GetType().Assembly;
        }

        Assembly Assembly { get; }

        public string Name => Assembly.GetName().Name;

        public string Version => Assembly.GetName().Version.ToString();
    }
}
