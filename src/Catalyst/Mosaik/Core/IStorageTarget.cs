namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Conveys how to build the directory path of a target component
    /// </summary>
    public interface IStorageTarget
    {
        /// <summary>
        /// Gets the name of the target
        /// </summary>
        string Name { get; }

        /// <summary>
        /// True to allow automatic version if the version is not specified
        /// </summary>
        bool AllowAutoVersioning { get; }

        /// <summary>
        /// Gets the directory path of the specified model type
        /// </summary>
        /// <param name="basePath">the base path of the model</param>
        /// <param name="language">the target language of the model</param>
        /// <param name="modelType">the type of model</param>
        /// <param name="version">the version of the model</param>
        /// <param name="tag">the optional identifier of the specified model</param>
        string GetPath(string basePath, Language language, string modelType, int version, string tag);
    }
}
