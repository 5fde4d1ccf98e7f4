/*
 * Maps URI strings to storage handles by scheme and runs file operations through them. Each public
 * operation first normalizes its input with GetAbsoluteUri. OpenUr, CreateUrReader or
 * CreateUrWriter then picks a handle, reader or writer type by the URI's scheme. The read, write,
 * copy, move and delete methods work on the streams or native paths those return. Whenever one of
 * the three factories sees a tmp-asset URI, it calls TryMakeTmpAssetFromAppAsset, which seeds the
 * tmp copy from the app-asset URI with the same path if the tmp copy is missing. Roots come from
 * FileStoreOptions when given and otherwise from the application base directory.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Internal.File;

public class FileStore : IFileStore
{
    /// <summary>
    /// Stays null when no options are passed; every use goes through null-conditional access, so
    /// the defaults below then apply.
    /// </summary>
    readonly FileStoreOptions? _options;
    readonly ILogger _logger;
    /// <summary>
    /// Chunk size, in chars or bytes, for the cancellable read, write and copy paths below.
    /// </summary>
    const int BufferSize = 1024;
    /// <summary>
    /// Handed to every tmp-asset handle, reader and writer this class builds.
    /// </summary>
    readonly string _assetVersion;

    public static string AppAssetFolderName => "Assets";

    public static string TmpAssetFolderName => "Assets_tmp";

    /// <summary>
    /// AppDataRoot is rebuilt from the folder form of the given path: GetDirectoryName drops
    /// whatever follows the last separator, and one separator is appended again. The trailing
    /// separator matters when GetAbsoluteUri makes file URIs relative to this root, because Uri
    /// treats a base without a trailing slash as a file.
    /// </summary>
    public FileStore(ILogger<FileStore> logger, FileStoreOptions? options = null)
    {
        _logger = logger;
        _options = options;
        // Seek support defaults to true when options leave it unset.
        AssetsFileSupportSeek = options?.AssetsFileSupportSeek ?? true;
        _assetVersion = options?.AssetVersion ?? "0.0.0";

        var appDataRoot = options?.AppDataRoot ?? AppContext.BaseDirectory;
        AppDataRoot = Path.GetDirectoryName(appDataRoot.EnsurePathIsFolder())
                      + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// An options value takes precedence; otherwise assets sit in an Assets folder under the
    /// application base directory.
    /// </summary>
    protected virtual string AppAssetsRoot =>
        _options?.AppAssetsRoot
        ?? Path.Combine(AppContext.BaseDirectory, AppAssetFolderName);

    /// <summary>
    /// Tmp-asset copies are kept in an Assets_tmp folder under AppDataRoot, so they follow any
    /// AppDataRoot given in options.
    /// </summary>
    protected virtual string TmpAssetsRoot =>
        Path.Combine(AppDataRoot, TmpAssetFolderName);

    public string AppDataRoot { get; }

    public bool AssetsFileSupportSeek { get; protected set; }

    public string GetAbsoluteUri(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        if (!uri.IsAbsoluteUri())
            return new UriBuilder().AppDataUri(uri).AbsoluteUri();
        if (!uri.IsFileUri())
            return uri;
        var appData = new UriBuilder().FileUri(AppDataRoot).Uri;
        var file = new UriBuilder().FileUri(uri).Uri;
        var relativeUri = appData.MakeRelativeUri(file);
        // A relative result that climbs with ../ means the file is outside AppDataRoot, so its
        // path cannot be used under the app-data form.
        if (relativeUri.ToString().StartsWith("../"))
            return file.AbsoluteUri;
        return new UriBuilder().AppDataUri(
            relativeUri.ToString()).AbsoluteUri();
    }

    /// <summary>
    /// Empty input maps to AppDataRoot itself. If the handle has no native path and the URI is an
    /// app asset, the tmp-asset URI with the same path is used instead; opening it through OpenUr
    /// first copies the asset into the tmp folder, so the returned path can point at a real file.
    /// Any other case throws NotSupportedException.
    /// </summary>
    public virtual string NativePath(string uri)
    {
        if (string.IsNullOrEmpty(uri))
            return AppDataRoot;
        var readUr = OpenUr(uri);
        if (readUr.TryGetNativePath(out var n)) return Check.AssertNotNull(n);
        if (readUr.AbsoluteUri.IsAppAssetUri())
        {
            var tmpAssetUri = UriBuilderExtensions.Scheme(
                UriExt.BuilderFrom(readUr.AbsoluteUri),
                UriExt.UriSchemeTmpAsset).AbsoluteUri();
            OpenUr(tmpAssetUri).TryGetNativePath(out n);
            return Check.AssertNotNull(n);
        }
        throw new NotSupportedException(
            $"There's no native path of '{readUr.AbsoluteUri}'");
    }

    /// <summary>
    /// Resolves like NativePath but reports failure through the return value instead of throwing.
    /// Even when the handle itself returns true, success also requires a non-null path.
    /// </summary>
    public virtual bool TryGetNativePath(string uri, out string? nativePath)
    {
        if (string.IsNullOrEmpty(uri))
        {
            nativePath = AppDataRoot;
            return true;
        }
        var readUr = OpenUr(uri);
        if (readUr.TryGetNativePath(out nativePath))
            return nativePath != null;
        if (readUr.AbsoluteUri.IsAppAssetUri())
        {
            var tmpAssetUri = UriBuilderExtensions.Scheme(
                UriExt.BuilderFrom(readUr.AbsoluteUri),
                UriExt.UriSchemeTmpAsset).AbsoluteUri();
            OpenUr(tmpAssetUri).TryGetNativePath(out nativePath);
            return nativePath != null;
        }
        nativePath = null;
        return false;
    }

    /// <summary>
    /// Dispatches on the scheme of the absolute URI. For app-asset URIs the OpenAppAssetUr hook
    /// from options wins, and it receives the caller's original string, not the absolute one.
    /// Unknown schemes throw NotSupportedException.
    /// </summary>
    public virtual IUr OpenUr(string uri)
    {
        var absoluteUri = GetAbsoluteUri(uri);
        var absoluteUrlScheme = new Uri(absoluteUri).Scheme;
        if (absoluteUrlScheme == UriExt.UriSchemeAppAsset)
        {
            if (_options?.OpenAppAssetUr != null)
                return _options.OpenAppAssetUr(uri);
        }
        if (absoluteUrlScheme == Uri.UriSchemeFile)
            return new LocalFileUr(absoluteUri);
        if (absoluteUrlScheme == UriExt.UriSchemeAppData)
            return new AppDataUr(absoluteUri, AppDataRoot);
        if (absoluteUrlScheme == UriExt.UriSchemeAppAsset)
            return new AppAssetUr(absoluteUri, AppAssetsRoot);
        if (absoluteUrlScheme == UriExt.UriSchemeTmpAsset)
        {
            var tmpAssetUr = new TmpAssetUr(absoluteUri, TmpAssetsRoot,
                _assetVersion);
            // Seeding runs on every open of a tmp-asset URI, before the caller sees the handle, so
            // Exists and reads already reflect the copied app asset.
            TryMakeTmpAssetFromAppAsset(tmpAssetUr);
            return tmpAssetUr;
        }
        if (absoluteUrlScheme == UriExt.UriSchemeAppRes)
        {
            return new AppResUr(absoluteUri);
        }
        throw new NotSupportedException(
            $"Scheme '{absoluteUrlScheme}' not supported.");
    }

    /// <summary>
    /// Mirrors OpenUr scheme for scheme but returns readers, and the reader hook in options
    /// likewise wins for app-asset URIs. The tmp-asset branch seeds through a throwaway TmpAssetUr
    /// and then builds the reader with the same root and version.
    /// </summary>
    public virtual IUrReader CreateUrReader(string uri)
    {
        var absoluteUri = GetAbsoluteUri(uri);
        var absoluteUrlScheme = new Uri(absoluteUri).Scheme;
        if (absoluteUrlScheme == UriExt.UriSchemeAppAsset)
        {
            if (_options?.CreateAppAssetUrReader != null)
                return _options.CreateAppAssetUrReader(uri);
        }
        if (absoluteUrlScheme == Uri.UriSchemeFile)
            return new LocalFileReader(absoluteUri);
        if (absoluteUrlScheme == UriExt.UriSchemeAppData)
            return new AppDataReader(absoluteUri, AppDataRoot);
        if (absoluteUrlScheme == UriExt.UriSchemeAppAsset)
            return new AppAssetReader(absoluteUri, AppAssetsRoot);
        if (absoluteUrlScheme == UriExt.UriSchemeTmpAsset)
        {
            var tmpAssetUr = new TmpAssetUr(absoluteUri, TmpAssetsRoot,
                _assetVersion);
            TryMakeTmpAssetFromAppAsset(tmpAssetUr);
            return new TmpAssetReader(absoluteUri, TmpAssetsRoot,
                _assetVersion);
        }
        if (absoluteUrlScheme == UriExt.UriSchemeAppRes)
        {
            return new AppResReader(absoluteUri);
        }
        throw new NotSupportedException(
            $"Scheme '{absoluteUrlScheme}' not supported.");
    }

    /// <summary>
    /// Only file, app-data and tmp-asset schemes get a writer; app-asset and app-res URIs end in
    /// NotSupportedException. A tmp-asset write first seeds the tmp copy from the app asset, so the
    /// asset file exists before it is written over.
    /// </summary>
    public IUrWriter CreateUrWriter(string uri)
    {
        var absoluteUri = GetAbsoluteUri(uri);
        var absoluteUrlScheme = new Uri(absoluteUri).Scheme;
        if (absoluteUrlScheme == Uri.UriSchemeFile)
            return new LocalFileWriter(absoluteUri);
        if (absoluteUrlScheme == UriExt.UriSchemeAppData)
            return new AppDataWriter(absoluteUri, AppDataRoot);
        if (absoluteUrlScheme == UriExt.UriSchemeTmpAsset)
        {
            var tmpAssetUr = new TmpAssetUr(absoluteUri, TmpAssetsRoot,
                _assetVersion);
            TryMakeTmpAssetFromAppAsset(tmpAssetUr);
            return new TmpAssetWriter(absoluteUri, TmpAssetsRoot,
                _assetVersion);
        }
        throw new NotSupportedException(
            $"Scheme '{absoluteUrlScheme}' not supported.");
    }

    /// <summary>
    /// Empty URIs are rejected before scheme dispatch; the caller owns the returned stream and must
    /// dispose it.
    /// </summary>
    public virtual Stream OpenRead(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        var reader = CreateUrReader(uri);
        return reader.OpenRead();
    }

    public virtual Stream OpenWrite(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        var writer = CreateUrWriter(uri);
        return writer.OpenWrite();
    }

    /// <summary>
    /// Empty input gives false rather than an error. Both checks must hold, so a folder at this URI
    /// reports false here.
    /// </summary>
    public virtual bool FileExists(string uri)
    {
        if (string.IsNullOrEmpty(uri))
            return false;
        var readUr = OpenUr(uri);
        return readUr.IsFile() && readUr.Exists();
    }

    /// <summary>
    /// The URI is put into folder form before opening so that the handle sees a folder; empty input
    /// gives false.
    /// </summary>
    public virtual bool FolderExists(string uri)
    {
        if (string.IsNullOrEmpty(uri))
            return false;
        var readUr = OpenUr(uri.EnsurePathIsFolder());
        return readUr.IsFolder() && readUr.Exists();
    }

    /// <summary>
    /// Does nothing when the handle has no native path, so folders under schemes without one are
    /// not created. Directory.CreateDirectory also creates any missing parents.
    /// </summary>
    public virtual void EnsureFolderExists(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        if (FolderExists(uri)) return;
        var ur = OpenUr(uri.EnsurePathIsFolder());
        ur.TryGetNativePath(out var nativePath);
        if (nativePath == null)
            return;
        Directory.CreateDirectory(nativePath);
    }

    /// <summary>
    /// Throws when the URI is not a file; a file that does not exist is a no-op.
    /// </summary>
    public virtual void DeleteFile(string uri)
    {
        var ur = OpenUr(uri);
        if (!ur.IsFile())
            throw new InvalidOperationException($"'{uri}' isn't a file.");
        if (ur.Exists())
            ur.Delete();
    }

    /// <summary>
    /// The URI is opened in folder form; it throws when that handle is not a folder, and a missing
    /// folder is a no-op.
    /// </summary>
    public virtual void DeleteFolder(string uri)
    {
        var ur = OpenUr(uri.EnsurePathIsFolder());
        if (!ur.IsFolder())
            throw new InvalidOperationException($"'{uri}' isn't a folder.");
        if (ur.Exists())
            ur.Delete();
    }

    /// <summary>
    /// Copies through streams, so any readable scheme can be the source and any writable one the
    /// target. Returns false without throwing when the source is not an existing file, when the
    /// target exists and overwrite is off, or on any exception, which is logged.
    /// </summary>
    public virtual bool TryCopy(string fromUri, string toUri, bool overwrite)
    {
        try
        {
            if (!FileExists(fromUri)) return false;
            var toUr = OpenUr(toUri);
            if (!overwrite && toUr.Exists()) return false;
            using var rs = OpenRead(fromUri);
            using var ws = OpenWrite(toUri);
            // Truncating first keeps a longer previous target from leaving its old trailing bytes
            // after the copy.
            ws.SetLength(0);
            rs.CopyTo(ws);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during copying '{FromUri}' to '{ToUri}'",
                fromUri, toUri);
            return false;
        }
    }

    /// <summary>
    /// Moves by native path with File.Move, so both URIs must resolve to one; otherwise the
    /// NotSupportedException below is caught, logged and turned into false. An existing target is
    /// deleted first only when deleteExistingTo is set. Empty arguments still throw, because those
    /// checks sit outside the try.
    /// </summary>
    public virtual bool TryMove(string fromUri, string toUri,
        bool deleteExistingTo)
    {
        Check.NotEmpty(fromUri, nameof(fromUri));
        Check.NotEmpty(toUri, nameof(toUri));
        try
        {
            if (!FileExists(fromUri)) return false;
            if (FileExists(toUri))
            {
                if (deleteExistingTo)
                    DeleteFile(toUri);
                else return false;
            }
            var fromUr = OpenUr(fromUri);
            var toUr = OpenUr(toUri);
            fromUr.TryGetNativePath(out var previousNativePath);
            if (previousNativePath == null)
                throw new NotSupportedException(
                    $"There's no native path of '{fromUri}'");
            toUr.TryGetNativePath(out var newNativePath);
            if (newNativePath == null)
                throw new NotSupportedException(
                    $"There's no native path of '{toUri}'");
            // The target's parent folder is created because File.Move does not create missing
            // directories.
            Directory.CreateDirectory(Path.GetDirectoryName(newNativePath)!);
            System.IO.File.Move(previousNativePath, newNativePath);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during moving '{FromUri}' to '{ToUri}'",
                fromUri, toUri);
            return false;
        }
    }

    /// <summary>
    /// Listing is left to the handle; the URI is not checked here for existence or folder form.
    /// </summary>
    public virtual IEnumerable<string> GetFiles(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        var ur = OpenUr(uri);
        return ur.GetFiles();
    }

    public virtual IEnumerable<string> GetFolders(string uri)
    {
        Check.NotEmpty(uri, nameof(uri));
        var ur = OpenUr(uri);
        return ur.GetFolders();
    }

    /// <summary>
    /// Gives false with null text for a missing file or any read failure. StreamReader detects the
    /// encoding from a byte order mark and otherwise uses UTF-8.
    /// </summary>
    public bool TryReadText(string uri, [NotNullWhen(true)] out string? text)
    {
        Check.NotEmpty(uri, nameof(uri));
        if (!FileExists(uri))
        {
            text = null;
            return false;
        }
        try
        {
            using var stream = OpenRead(uri);
            using var sr = new StreamReader(stream);
            text = sr.ReadToEnd();
            return true;
        }
        catch
        {
            text = null;
        }
        return false;
    }

    /// <summary>
    /// Without a token the whole stream is read in one call. With a token, text is read in
    /// BufferSize chunks and cancellation is checked between chunks, returning failure instead of
    /// throwing. Any exception also yields failure, and an empty URI fails through FileExists.
    /// </summary>
    public async Task<TryResult<string>> TryReadTextAsync(string uri,
        CancellationToken ct)
    {
        if (!FileExists(uri))
        {
            return TryResult.Create<string>(false, null);
        }

        try
        {
            using var stream = OpenRead(uri);
            using var sr = new StreamReader(stream);
            if (ct == default)
            {
                var s = await sr.ReadToEndAsync()
                    .ConfigureAwait(false);
                return TryResult.Create(true, s);
            }
            var buffer = new char[BufferSize];
            var sb = new StringBuilder();
            while (sr.Peek() > 0)
            {
                if (ct.IsCancellationRequested)
                    return TryResult.Create<string>(false, null);
                var count = await sr.ReadAsync(buffer, 0, BufferSize);
                sb.Append(buffer, 0, count);
            }
            return TryResult.Create(true, sb.ToString());
        }
        catch
        {
            return TryResult.Create<string>(false, null);
        }
    }

    /// <summary>
    /// Buffers the entire file in memory; a missing file or any read error gives false with null
    /// bytes.
    /// </summary>
    public bool TryReadBinary(string uri, out byte[]? bytes)
    {
        if (!FileExists(uri))
        {
            bytes = null;
            return false;
        }
        try
        {
            using var stream = OpenRead(uri);
            using var ms = new MemoryStream();
            stream.CopyTo(ms);
            bytes = ms.ToArray();
            return true;
        }
        catch
        {
            bytes = null;
            return false;
        }
    }

    /// <summary>
    /// A token cancelled during CopyToAsync raises OperationCanceledException, which the catch
    /// turns into failure; a cancellation seen after the copy fails the same way.
    /// </summary>
    public async Task<TryResult<byte[]>> TryReadBinaryAsync(
        string uri, CancellationToken ct)
    {
        if (!FileExists(uri))
        {
            return TryResult.Create<byte[]>(false, null);
        }

        try
        {
            using var stream = OpenRead(uri);
            using var ms = new MemoryStream();
            await stream.CopyToAsync(ms, BufferSize, ct)
                .ConfigureAwait(false);
            if (ct.IsCancellationRequested) return TryResult.Create<byte[]>(false, null);
            var bytes = ms.ToArray();
            return TryResult.Create(true, bytes);
        }
        catch
        {
            return TryResult.Create<byte[]>(false, null);
        }
    }

    /// <summary>
    /// Truncates first, so a null text leaves an empty file rather than the old contents.
    /// StreamWriter writes UTF-8 without a byte order mark by default.
    /// </summary>
    public void WriteText(string uri, string? text)
    {
        using var stream = OpenWrite(uri);
        stream.SetLength(0);
        if (text == null)
            return;
        using var sw = new StreamWriter(stream);
        sw.Write(text);
        sw.Flush();
    }

    /// <summary>
    /// Setting the length to the new byte count before writing drops any longer old tail; null
    /// content empties the file.
    /// </summary>
    public void WriteBinary(string uri, IEnumerable<byte>? content)
    {
        using var stream = OpenWrite(uri);
        if (content == null)
        {
            stream.SetLength(0);
            return;
        }
        using var bw = new BinaryWriter(stream);
        var bytes = content.ToArray();
        stream.SetLength(bytes.Length);
        bw.Write(bytes);
        bw.Flush();
    }

    /// <summary>
    /// With a token, text goes out in BufferSize chunks, and cancellation stops between chunks
    /// without throwing, leaving the chunks already written. Example: 2500 chars are written as
    /// 1024, 1024 and 452.
    /// </summary>
    public async Task WriteTextAsync(string uri, string? text,
        CancellationToken ct)
    {
        using var stream = OpenWrite(uri);
        stream.SetLength(0);
        if (text == null)
            return;
        using var sw = new StreamWriter(stream);
        if (ct == default)
        {
            await sw.WriteAsync(text).ConfigureAwait(false);
            return;
        }
        var charArr = text.ToCharArray();
        for (var i = 0; i < charArr.Length; i += BufferSize)
        {
            if (ct.IsCancellationRequested) return;
            var count = Math.Min(BufferSize, charArr.Length - i);
            await sw.WriteAsync(charArr, i, count).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Null content throws, while empty content leaves an empty file.
    /// </summary>
    public async Task WriteBinaryAsync(string uri, IEnumerable<byte> content,
        CancellationToken ct)
    {
        Check.NotNull(content, nameof(content));
        using var stream = OpenWrite(uri);
        var bytes = content.ToArray();
        // The stream is truncated first so no old tail remains after the new bytes.
        stream.SetLength(0);
        if (bytes.Length == 0)
        {
            return;
        }
        using var ms = new MemoryStream(bytes);
        await ms.CopyToAsync(stream, BufferSize, ct).ConfigureAwait(false);
    }

    /// <summary>
    /// An empty URI gives false, because both checks reject it.
    /// </summary>
    public bool Exists(string uri)
    {
        return FileExists(uri) || FolderExists(uri);
    }

    /// <summary>
    /// Copies the app asset at the same path into the tmp-asset location, and only when the tmp
    /// copy is missing and the app asset exists. For a folder, it creates the folders and copies
    /// the files that the app-asset handle lists, each mapped by AppAssetUriToTmpAssetUri. Opening
    /// each child's tmp URI through OpenUr re-enters this method for that child. Exceptions in that
    /// loop reach the caller of OpenUr. The final stream copy of the asset itself only logs its
    /// exceptions.
    /// </summary>
    private void TryMakeTmpAssetFromAppAsset(TmpAssetUr tmpAssetUr)
    {
        var appAssetUri = UriBuilderExtensions.Scheme(
            new UriBuilder(tmpAssetUr.AbsoluteUri),
            UriExt.UriSchemeAppAsset).AbsoluteUri();
        var appAssetUr = OpenUr(appAssetUri);
        if (!tmpAssetUr.Exists() && appAssetUr.Exists())
        {
            // The parent of the tmp path is created first, because File.OpenWrite does not create
            // directories.
            tmpAssetUr.TryGetNativePath(out var tmpNativePath);
            var dir = Path.GetDirectoryName(tmpNativePath);
            if (dir != null)
                Directory.CreateDirectory(dir);
            if (tmpAssetUr.IsFolder())
            {
                foreach (var folder in appAssetUr.GetFolders())
                {
                    var appTmpAssetUri = AppAssetUriToTmpAssetUri(folder);
                    var appTmpAssetUr = OpenUr(appTmpAssetUri);
                    if (appTmpAssetUr.TryGetNativePath(out var nativePath))
                    {
                        Directory.CreateDirectory(nativePath!);
                    }
                }
                foreach (var file in appAssetUr.GetFiles())
                {
                    var appTmpAssetUri = AppAssetUriToTmpAssetUri(file);
                    var appTmpAssetUr = OpenUr(appTmpAssetUri);
                    if (appTmpAssetUr.TryGetNativePath(out var nativePath))
                    {
                        using var rs = OpenRead(file);
                        using var ws = System.IO.File.OpenWrite(
                            Check.AssertNotNull(nativePath));
                        rs.CopyTo(ws);
                    }
                }
            }
            try
            {
                using var rs = OpenRead(appAssetUri);
                using var ws = System.IO.File.OpenWrite(
                    Check.AssertNotNull(tmpNativePath));
                rs.CopyTo(ws);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error copying app asset to tmp asset");
            }
        }
    }

    /// <summary>
    /// Switches the scheme to tmp-asset and strips a leading /Assets, seven characters, from the
    /// path. Example: /Assets/img/a.png becomes /img/a.png under the tmp-asset scheme, and a path
    /// without that prefix is kept as is.
    /// </summary>
    private static string AppAssetUriToTmpAssetUri(string appAssetUri)
    {
        var builder = UriBuilderExtensions.Scheme(new UriBuilder(appAssetUri),
            UriExt.UriSchemeTmpAsset);
        var path = builder.Path.StartsWith("/Assets")
            ? builder.Path.Remove(0, 7)
            : builder.Path;
        builder = UriBuilderExtensions.Path(builder, path);
        return builder.AbsoluteUri();
    }
}
