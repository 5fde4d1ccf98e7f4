#nullable enable
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using IxvoNo.Internal;

namespace IxvoNo.Internal.File;

/// <summary>
/// Cross-platform file store supporting "ur-style" URLs.
///
/// Any relative path should start with "appdata://" or "default://",
/// which refer to the App Data directory.
/// </summary>
public interface IFileStore {
	/// <summary>
	/// Full path to the App Data directory.
	/// </summary>
	string AppDataRoot {get;}

	/// <summary>
	/// Whether or not assets opened from the store are seekable.
	/// </summary>
	bool AssetsFileSupportSeek { get; }

	/// <summary>
	/// Returns the absolute URI for a relative one.
	/// Relative URIs to store files start with either "appdata://" or "default://".
	/// </summary>
	/// <param name="uri"></param>
	string GetAbsoluteUri(string uri);

	/// <summary>
	/// Returns the native path corresponding to the URI.
	/// </summary>
	string NativePath(string uri);
	/// <summary>
	/// Try form of NativePath for URIs that may have no native path; read nativePath only after a
	/// true result.
	/// </summary>
	bool TryGetNativePath(string uri, out string nativePath);

	/// <summary>
	/// Creates a new IUr for the given URI.
	/// </summary>
	IUr OpenUr(string uri);

	/// <summary>
	/// Creates a new object for opening a stream for reading.
	/// </summary>
	/// <param name="uri"></param>
	IUrReader CreateUrReader(string uri);

	/// <summary>
	/// Creates a new object for opening a stream for writing.
	/// </summary>
	/// <param name="uri"></param>
	IUrWriter CreateUrWriter(string uri);

	/// <summary>
	/// Opens a stream for reading.
	/// </summary>
	/// <param name="uri"></param>
	Stream OpenRead(string uri);

	/// <summary>
	/// Opens a stream for writing.
	/// </summary>
	/// <param name="uri"></param>
	Stream OpenWrite(string uri);

	/// <summary>
	/// Determines if the URI exists.
	/// </summary>
	/// <param name="uri"></param>
	bool Exists(string uri);

	/// <summary>
	/// Determines if the URI refers to an existing file.
	/// </summary>
	bool FileExists([NotNullWhen(true)] string uri);

	/// <summary>
	/// Determines if the uri refers to an existing folder.
	/// </summary>
	bool FolderExists(string uri);

	/// <summary>
	/// Creates folder success or stay the same if already exists.
	/// </summary>
	void EnsureFolderExists(string uri);

	/// <summary>
	/// Deletes the specified file.
	/// </summary>
	void DeleteFile(string uri);

	/// <summary>
	/// Deletes the specified folder.
	/// </summary>
	void DeleteFolder(string uri);

	/// <summary>
	/// Copies a file.
	/// </summary>
	bool TryCopy(string fromUri, string toUri, bool overwrite);

	/// <summary>
	/// Moves a file.
	/// </summary>
	bool TryMove(string fromUri, string toUri, bool deleteExistingTo);

	/// <summary>
	/// Lists all files in the directory.
	/// </summary>
	IEnumerable<string> GetFiles(string uri);

	/// <summary>
	/// Lists all folders in the directory.
	/// </summary>
	IEnumerable<string> GetFolders(string uri);

	/// <summary>
	/// Tries to read text from the given uri.
	/// </summary>
	bool TryReadText(string uri, [NotNullWhen(true)] out string? text);

	/// <summary>
	/// Tries to read text from the given uri.
	/// </summary>
	Task<TryResult<string?>> TryReadTextAsync(string uri, CancellationToken ct = default);

	/// <summary>
	/// Tries to read binary from the given uri.
	/// </summary>
	bool TryReadBinary(string uri, out byte[]? bytes);

	/// <summary>
	/// Tries to read binary from the given uri.
	/// </summary>
	Task<TryResult<byte[]?>> TryReadBinaryAsync(string uri, CancellationToken ct = default);

	/// <summary>
	/// Writes a string to a file URI.
	/// </summary>
	void WriteText(string uri, string text);

	/// <summary>
	/// Writes a string to a file URI.
	/// </summary>
	Task WriteTextAsync(string uri, string text, CancellationToken ct = default);

	/// <summary>
	/// Write binary to a file uri.
	/// </summary>
	void WriteBinary(string uri, IEnumerable<byte> content);

	/// <summary>
	/// Write binary to a file uri.
	/// </summary>
	Task WriteBinaryAsync(string uri, IEnumerable<byte> content, CancellationToken ct = default);
}


/// <summary>
/// Smart file/folder interface.
/// </summary>
public interface IUr {

	string AbsoluteUri {get;}

	/// <summary>
	/// Same contract as IFileStore.TryGetNativePath, applied to this URI only.
	/// </summary>
	bool TryGetNativePath(out string nativePath);

	/// <summary>
	/// Exists is true for files and folders alike; IsFile and IsFolder tell them apart.
	/// </summary>
	bool Exists();

	/// <summary>
	/// One Delete serves both kinds; check IsFile or IsFolder first when the kind matters.
	/// </summary>
	void Delete();

	bool IsFolder();

	bool IsFile();

	/// <summary>
	/// Returned as strings, matching IFileStore.GetFolders and GetFiles for this URI.
	/// </summary>
	IEnumerable<string> GetFolders();

	IEnumerable<string> GetFiles();
}

/// <summary>
/// Read from a file URI.
/// </summary>
public interface IUrReader {

	/// <summary>
	/// The abolute uri of this URL.
	/// </summary>
	string AbsoluteUri { get; }

	/// <summary>
	/// Opens a stream for reading.
	/// </summary>
	Stream OpenRead();
}

/// <summary>
/// Write-side counterpart of IUrReader, obtained from IFileStore.CreateUrWriter for a URI.
/// </summary>
public interface IUrWriter {

	/// <summary>
	/// The abolute uri of this URL.
	/// </summary>
	string AbsoluteUri { get; }

	/// <summary>
	/// Opens a stream for writing.
	/// </summary>
	Stream OpenWrite();

}
