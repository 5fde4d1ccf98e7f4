// Stands in for the Catalyst/Mosaik disk storage (no registry serves the library): the storage in use,
// the file-system IStorage, and the locked stream and memory-mapped file it hands out.
using System.Collections.Concurrent;
using System.IO.MemoryMappedFiles;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// The storage the object store reads and writes; callers set it at start-up.
    /// </summary>
    public static class Storage
    {
        public static IStorage Current { get; set; }
    }

    /// <summary>
    /// A file resource held for exclusive use; disposing it closes the resource and frees the file.
    /// </summary>
    public abstract class Locked<T> : IDisposable where T : IDisposable
    {
        private readonly SemaphoreSlim _lock;

        protected Locked(T value, SemaphoreSlim fileLock)
        {
            Value = value;
            _lock = fileLock;
        }

        public T Value { get; }

        public void Dispose()
        {
            Value.Dispose();
            _lock.Release();
        }
    }

    /// <summary>
    /// A stream opened for exclusive use of its file.
    /// </summary>
    public sealed class LockedStream(Stream stream, SemaphoreSlim fileLock) : Locked<Stream>(stream, fileLock);

    /// <summary>
    /// A read-only memory-mapped file held for exclusive use.
    /// </summary>
    public sealed class LockedMemoryMappedFile(MemoryMappedFile file, SemaphoreSlim fileLock) : Locked<MemoryMappedFile>(file, fileLock);

    /// <summary>
    /// <see cref="IStorage"/> on the local file system under a base folder. Locked opens of one path wait
    /// for each other within the process.
    /// </summary>
    public class DiskStorage : IStorage
    {
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> _locks = new();

        public DiskStorage(string basePath)
        {
            BasePath = Path.GetFullPath(basePath);
            TempPath = Path.Combine(BasePath, "temp");
        }

        public string BasePath { get; }

        public string TempPath { get; }

        public async Task AppendAsync(Stream data, string path)
        {
            CreateDirectory(Path.GetDirectoryName(path));
            using var file = new FileStream(path, FileMode.Append, FileAccess.Write);
            await data.CopyToAsync(file);
        }

        public Task<bool> DeleteAsync(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
                return Task.FromResult(true);
            }
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive: true);
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        public Task<bool> ExistsAsync(string path) => Task.FromResult(File.Exists(path) || Directory.Exists(path));

        public FileStream GetTempStream()
        {
            CreateDirectory(TempPath);
            return new FileStream(Path.Combine(TempPath, Guid.NewGuid().ToString("N") + ".tmp"), FileMode.CreateNew,
                FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);
        }

        public IEnumerable<string> ListFiles(string path, string pattern, SearchOption searchOption)
        {
            return Directory.Exists(path) ? Directory.EnumerateFiles(path, pattern, searchOption) : Enumerable.Empty<string>();
        }

        public Task<LockedStream> OpenLockedStreamAsync(string path, FileAccess access)
        {
            return WithLockAsync(path, async fileLock => new LockedStream(await OpenStreamAsync(path, access), fileLock));
        }

        /// <summary>
        /// Reading opens an existing file; writing creates its folder and replaces the file.
        /// </summary>
        public Task<Stream> OpenStreamAsync(string path, FileAccess access)
        {
            if (access == FileAccess.Read)
            {
                return Task.FromResult<Stream>(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read));
            }
            CreateDirectory(Path.GetDirectoryName(path));
            return Task.FromResult<Stream>(new FileStream(path, FileMode.Create, access, FileShare.None));
        }

        public Task<FileInfo> GetFileInfoAsync(string path) => Task.FromResult(new FileInfo(path));

        public Task<LockedMemoryMappedFile> OpenMemoryMappedFileAsync(string path)
        {
            return WithLockAsync(path, fileLock => Task.FromResult(new LockedMemoryMappedFile(
                MemoryMappedFile.CreateFromFile(path, FileMode.Open, null, 0, MemoryMappedFileAccess.Read), fileLock)));
        }

        public async Task PutAsync(Stream data, string path)
        {
            using var file = await OpenStreamAsync(path, FileAccess.Write);
            await data.CopyToAsync(file);
        }

        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        public void DeleteEmptyDirectories(string path)
        {
            foreach (var dir in Directory.EnumerateDirectories(path))
            {
                DeleteEmptyDirectories(dir);
                if (!Directory.EnumerateFileSystemEntries(dir).Any())
                {
                    Directory.Delete(dir);
                }
            }
        }

        /// <summary>
        /// The file sits in the target's folder, named by <see cref="GetDataPath"/>, with ".binz" when
        /// compressed and ".bin" when not.
        /// </summary>
        public string GetPath(IStorageTarget storeTarget, Language language, string modelType, int version, string tag, bool compressed)
        {
            return Path.Combine(storeTarget.GetPath(BasePath, language, modelType, version, tag),
                GetDataPath(language, modelType, version, tag) + (compressed ? ".binz" : ".bin"));
        }

        /// <summary>
        /// The file name, without extension, of a model: "English-TFIDFModel-v3" or, with a tag,
        /// "English-TFIDFModel-v3-news".
        /// </summary>
        public string GetDataPath(Language language, string modelType, int version, string tag)
        {
            return $"{language}-{modelType}-v{version}" + (string.IsNullOrEmpty(tag) ? "" : "-" + tag);
        }

        /// <summary>
        /// Waits for the path's lock and opens the resource under it; the lock is freed if opening fails.
        /// </summary>
        private static async Task<T> WithLockAsync<T>(string path, Func<SemaphoreSlim, Task<T>> open)
        {
            var fileLock = _locks.GetOrAdd(Path.GetFullPath(path), _ => new SemaphoreSlim(1, 1));
            await fileLock.WaitAsync();
            try
            {
                return await open(fileLock);
            }
            catch
            {
                fileLock.Release();
                throw;
            }
        }
    }
}
