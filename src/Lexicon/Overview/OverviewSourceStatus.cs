namespace IxvoNo.Lexicon.Overview;

/// <summary>
/// Tracks whether an optional lexicon source was successfully opened.
/// </summary>
public record OverviewSourceStatus(string SourceId, string PackageId, bool IsAvailable);
