namespace IxvoNo.Lexicon;

using Microsoft.Extensions.Logging;
using IxvoNo.Internal.File;

/// <summary>
/// Helper class for file lexicon, aims to write file safely.
/// </summary>
public class FileLexiconHelper
{
    private readonly ILogger _logger;

    /// <summary>
    /// The logger receives failures from CreateLexiconFile before they are rethrown.
    /// </summary>
    public FileLexiconHelper(IFileStore fileStore, ILogger logger)
    {
        this.FileStore = fileStore;
        this._logger = logger;
    }

    /// <summary>
    /// Gets file store.
    /// </summary>
    public IFileStore FileStore { get; }

    /// <summary>
    /// Open lexicon file with read mode.
    /// </summary>
    /// <param name="lexiconFilePath">File path of lexicon.</param>
    public Stream Open(string lexiconFilePath)
    {
        // A missing file is reported as FileNotFoundException carrying the path, before any open
        // is attempted.
        if (!this.FileStore.FileExists(lexiconFilePath))
        {
            throw new FileNotFoundException($"{lexiconFilePath} doesn't exists.");
        }

        var stream = this.FileStore.OpenRead(lexiconFilePath);

        if (stream is null)
        {
            throw new Exception($"Open {lexiconFilePath} failed.");
        }

        return stream;
    }

    /// <summary>
    /// Create lexicon file by <paramref name="writeLexiconStream"/>.
    /// </summary>
    public void CreateLexiconFile(string lexiconFilePath, Action<Stream> writeLexiconStream)
    {
        if (writeLexiconStream is null)
        {
            throw new ArgumentNullException(nameof(writeLexiconStream));
        }

        // The path must have a directory part, because it is both the folder to create and the
        // home of the temp file.
        string lexiconDir = Path.GetDirectoryName(lexiconFilePath)!;

        this.FileStore.EnsureFolderExists(lexiconDir);

        // Use a temp file to save progress.
        string tempLexiconFilePath = Path.Combine(lexiconDir, $"~lexicon-{Path.GetRandomFileName()}.{PathExt.GetFileExt(lexiconFilePath)}");

        // The writer fills a temp file beside the target, and the target is replaced only after
        // writing finishes, so a failing writer leaves an existing lexicon file as it was.
        try
        {
            // The stream is disposed before the move, so the file is closed when it is renamed.
            using (var stream = FileStore.OpenWrite(tempLexiconFilePath))
            {
                writeLexiconStream(stream);
            }

            if (!this.FileStore.TryMove(tempLexiconFilePath, lexiconFilePath, deleteExistingTo: true))
            {
                throw new Exception($"Move {tempLexiconFilePath} to {lexiconFilePath} failed.");
            }
        }
        catch (Exception ex)
        {
            // Logged here and rethrown unchanged, so callers still get the original exception.
            this._logger.LogError(ex, "CreateLexiconFile failed.");

            throw;
        }
        finally
        {
            // Runs on success and failure alike, removing a temp file left behind by a failed
            // write or move.
            if (this.FileStore.FileExists(tempLexiconFilePath))
            {
                this.FileStore.DeleteFile(tempLexiconFilePath);
            }
        }
    }
}
