using System;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Defines a model version suite tool 
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// These four values line up with the language, type, version and tag arguments of
        /// IStorage.GetPath.
        /// </summary>
        Language Language { get; }
        string Type { get; }
        string Tag { get; }
        int Version { get; }
    }
}
