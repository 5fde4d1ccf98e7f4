using System.Threading.Tasks;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Represents an object that can be stored, deleted, or have its version
    /// information removed from persistent storage.
    ///
    /// Implementations are responsible for performing the underlying IO while
    /// keeping callers unaware of storage locations, serialization formats,
    /// or directory layouts.
    /// </summary>
    public interface IStorable
    {
        /// <summary>
        /// Saves the object to persistent storage.
        /// </summary>
        Task StoreAsync();

        /// <summary>
        /// Deletes the object's stored data from persistent storage.
        /// </summary>
        /// <returns>
        /// True if the data was successfully deleted; otherwise false.
        /// </returns>
        Task<bool> DeleteDataAsync();

        /// <summary>
        /// Removes the object's version information from persistent storage.
        /// </summary>
        Task DeleteVersionInfoAsync();

        /// <summary>
        /// Returns information about where and how this object is stored.
        /// </summary>
        StoredObjectInfo GetStoredObjectInfo();
    }
}
