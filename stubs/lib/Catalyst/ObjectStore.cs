// Stands in for the Catalyst/Mosaik object store (no registry serves the library): models are kept as
// MessagePack files, through the generated resolver, in the storage set in Storage.Current.
using MessagePack;
using MessagePack.Resolvers;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Writes, finds and reads stored model versions in <see cref="Storage.Current"/>.
    /// </summary>
    public static class ObjectStore
    {
        private static readonly MessagePackSerializerOptions _options = MessagePackSerializerOptions.Standard
            .WithResolver(CompositeResolver.Create(GeneratedMessagePackResolver.Instance, StandardResolver.Instance));

        private static readonly MessagePackSerializerOptions _compressedOptions = _options.WithCompression(MessagePackCompression.Lz4BlockArray);

        /// <summary>
        /// The highest version stored, compressed or not, of a model; -1 when there is none.
        /// </summary>
        public static int FindLatestVersion(IStorageTarget target, Language language, string name, string tag)
        {
            var storage = Storage.Current;
            var latest = -1;
            var marker = int.MaxValue.ToString();
            foreach (var compressed in new[] { false, true })
            {
                // The file name of a version no one stores shows where the version number stands in it.
                var path = storage.GetPath(target, language, name, int.MaxValue, tag, compressed);
                var fileName = Path.GetFileName(path);
                var at = fileName.IndexOf(marker, StringComparison.Ordinal);
                var prefix = fileName[..at];
                var suffix = fileName[(at + marker.Length)..];
                foreach (var file in storage.ListFiles(Path.GetDirectoryName(path), prefix + "*" + suffix, SearchOption.TopDirectoryOnly))
                {
                    var found = Path.GetFileName(file);
                    if (found.EndsWith(suffix, StringComparison.Ordinal)
                        && int.TryParse(found.AsSpan(prefix.Length, found.Length - prefix.Length - suffix.Length), out var version))
                    {
                        latest = Math.Max(latest, version);
                    }
                }
            }
            return latest;
        }

        /// <summary>
        /// Stores <paramref name="data"/> as the given version, replacing a file already there.
        /// </summary>
        public static async Task WriteAsync<T>(IStorageTarget target, T data, Language language, string name, int version, string tag, bool compress)
        {
            var path = Storage.Current.GetPath(target, language, name, version, tag, compress);
            using var locked = await Storage.Current.OpenLockedStreamAsync(path, FileAccess.Write);
            await MessagePackSerializer.SerializeAsync(locked.Value, data, compress ? _compressedOptions : _options);
        }

        /// <summary>
        /// Reads a stored version; throws <see cref="FileNotFoundException"/> when it isn't stored.
        /// </summary>
        public static async Task<T> LoadAsync<T>(IStorageTarget target, Language language, string name, int version, string tag, bool compress)
        {
            var path = Storage.Current.GetPath(target, language, name, version, tag, compress);
            if (!await Storage.Current.ExistsAsync(path))
            {
                throw new FileNotFoundException($"No stored {name} version {version} for {language}", path);
            }
            using var locked = await Storage.Current.OpenLockedStreamAsync(path, FileAccess.Read);
            return await MessagePackSerializer.DeserializeAsync<T>(locked.Value, compress ? _compressedOptions : _options);
        }

        /// <summary>
        /// The names the model type <paramref name="name"/> was stored under before a rename. No model
        /// type here has been renamed, so there are none.
        /// </summary>
        public static bool TryGetFormerNames(string name, out string[] formerNames)
        {
            formerNames = null;
            return false;
        }
    }
}
