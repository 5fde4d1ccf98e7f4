namespace IxvoNo.DataManager;

/// <summary>
/// Phases reported during download, extraction, and installation operations.
/// </summary>
public enum DownloadPhase
{
    /// <summary>
    /// Values are implicit from Resolving = 0, so reordering changes any stored number.
    /// </summary>
    Resolving,
    Downloading,
    Extracting,
    Validating,
    Complete,
    Failed,
}

public record DownloadProgress(string PackageId, DownloadPhase Phase, long BytesDownloaded, long TotalBytes)
{
    /// <summary>
    /// Zero when the total is unknown, e.g. 50 of 200 bytes gives 25.
    /// </summary>
    public double Percentage => TotalBytes > 0 ? (double)BytesDownloaded / TotalBytes * 100 : 0;
}
