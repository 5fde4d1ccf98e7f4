/*
 * Stores and loads objects in an IStorageTarget, keyed by language, the short type name of TData,
 * a version number and a tag. The actual reading and writing is done by ObjectStore. A negative
 * version requests automatic versioning: storing picks one past the latest stored version, and
 * loading picks the latest. Loading first tries the current type name. On FileNotFoundException it
 * falls back to any former names that ObjectStore reports for that type, so data saved under an
 * earlier class name can still be read.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Text.Json;
using IxvoNo.Catalyst.UID;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Allowing multi targeted machine learning models
    /// </summary>
    public class ObjectStorage
    {
        // -----~~~~~
        // Store data
        // -----~~~~~

        public static async Task<int> StoreAsync<TData>(IStorageTarget target, TData modelData,
                                    Language language, int version, string tag,
                                    bool compress)
        {
            // Negative version means auto-version: if the latest stored version is 3, the data is
            // written as version 4 and 4 is returned; targets that disallow this throw before
            // anything is written.
            if(version < 0)
            {
                if (target.AllowAutoVersioning == false)
                    throw new InvalidOperationException("Store " + target.Name + " disallow auto-versioning");
                version = ObjectStore.FindLatestVersion(target, language, typeof(TData).Name, tag);
                ++version;
            }

            // The key uses typeof(TData).Name, which is the short type name without its namespace.
            await ObjectStore.WriteAsync<TData>(target, modelData, language, typeof(TData).Name, version, tag, compress);

            return version;
        }

        /// <summary>
        /// Returns the loaded object together with the version actually read, which differs from
        /// the argument when a negative version was resolved to the latest one.
        /// </summary>
        public static async Task<(TData, int)> LoadAsync<TData>(IStorageTarget target, Language language, int version, string tag, bool compress)
        {
            (TData, int) result = default;

            try
            {
                (TData, int) pair = await LoadInternal<TData>(target, typeof(TData).Name, language, version, tag, compress);

                (var data, version) = pair;
                result = (data, version);
            }
            catch (FileNotFoundException e)
            {
                if (ObjectStore.TryGetFormerNames(typeof(TData).Name, out var existingNames))
                {
                    // Candidates are tried in the order given. Each attempt gets the originally
                    // requested version, because a failed call leaves it unchanged, and the first
                    // one that loads is returned.
                    foreach (var classNameCandidate in existingNames)
                    {
                        try
                        {
                            (var data, version) = await LoadInternal<TData>(target, classNameCandidate, language, version, tag, compress);
                            result = (data, version);
                            return result;
                        }
                        catch (FileNotFoundException)
                        {
                            //ignore
                        }
                    }
                    // Every former name failed as well, so a new FileNotFoundException is thrown
                    // without the original message or stack.
                    throw new FileNotFoundException();
                }
                else
                {
                    // With no former names known, the original exception is rethrown with its
                    // original stack trace kept.
                    ExceptionDispatchInfo.Capture(e).Throw();
                    throw;
                }
                
            }

            return result;
        }
        
        #pragma warning disable

        /// <summary>
        /// Resolves a negative version to the latest stored one without adding one. For example,
        /// with versions 1 to 3 stored and -1 requested, it loads version 3 and returns (data, 3).
        /// </summary>
        private static async Task<(TData, int)> LoadInternal<TData>(IStorageTarget target, string name, Language language, int version, string tag, bool compressStoredData)
        {
            if (version < 0)
            {
                if (target.AllowAutoVersioning == false)
                    throw new InvalidOperationException("Store " + target.Name + " disallow auto-versioning");

                version = ObjectStore.FindLatestVersion(target, language, name, tag);

            }

            var modelData = await ObjectStore.LoadAsync<TData>(target, language, name, version, tag, compressStoredData);
            return (modelData, version);
        }
    }
}
