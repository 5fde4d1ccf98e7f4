using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Provides an abstraction over the physical file system used for Catalyst
    /// object storage. Higher-level components should rely on this interface
    /// rather than directly interacting with directories or files on disk.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// The root directory where long-lived objects are stored.
        /// </summary>
        string BasePath { get; }

        /// <summary>
        /// The directory used for temporary storage operations.
        /// </summary>
        string TempPath { get; }

        /// <summary>
        /// Appends the contents of the provided stream to the file at the
        /// specified path.
        /// </summary>
        Task AppendAsync(Stream data, string path);

        /// <summary>
        /// Deletes a file or directory at the specified path.
        /// </summary>
        Task<bool> DeleteAsync(string path);

        /// <summary>
        /// Determines whether a file or directory exists at the specified path.
        /// </summary>
        Task<bool> ExistsAsync(string path);

        /// <summary>
        /// Acquires and returns a temporary file stream suitable for staging
        /// intermediate data before final placement in storage.
        /// </summary>
        FileStream GetTempStream();

        /// <summary>
        /// Returns an enumeration of candidate file names matching
        /// <paramref name="pattern"/> within the specified directory.
        /// </summary>
        IEnumerable<string> ListFiles( string path, string pattern, SearchOption searchOption );

        /// <summary>
        /// Opens a locked stream for exclusive access to the file at
        /// <paramref name="path"/>.
        /// </summary>
        Task<LockedStream> OpenLockedStreamAsync(string path, FileAccess access);

        /// <summary>
        /// Opens a stream to the file at the specified path with the requested
        /// file access mode.
        /// </summary>
        Task<Stream> OpenStreamAsync(string path, FileAccess access);

        /// <summary>
        /// Returns metadata describing the file at <paramref name="path"/>.
        /// </summary>
        Task<FileInfo> GetFileInfoAsync(string path);

        /// <summary>
        /// Opens a locked memory-mapped view of the file at
        /// <paramref name="path"/>.
        /// </summary>
        Task<LockedMemoryMappedFile> OpenMemoryMappedFileAsync(string path);

        /// <summary>
        /// Writes the contents of the provided stream to the file at the
        /// specified path.
        /// </summary>
        Task PutAsync(Stream data, string path);

        /// <summary>
        /// Creates a directory at the specified path.
        /// </summary>
        void CreateDirectory(string path);

        /// <summary>
        /// Removes empty directories beneath the specified path.
        /// </summary>
        void DeleteEmptyDirectories(string path);

        /// <summary>
        /// Returns the computed file path for a given storage target, language,
        /// model type, version, and optional tag.
        /// </summary>
        string GetPath(IStorageTarget storeTarget, Language language, string modelType, int version, string tag, bool compressed);

        /// <summary>
        /// Constructs a data path based on language, type, version, and tag.
        /// </summary>
        string GetDataPath(Language language, string modelType, int version, string tag);
    }
}
