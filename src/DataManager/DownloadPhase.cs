using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO.Compression;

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
    Complete
}
