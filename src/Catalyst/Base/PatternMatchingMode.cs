using MessagePack;

namespace IxvoNo.Catalyst.Base
{
	/// <summary>
	/// This enum is used to define the pattern matching style for patterns
	/// </summary>
	public enum PatternMatchingMode
	{
		/// <summary>
		/// The default pattern matching mode that typically matches and doesn't return a value unless it completely completes a pattern
		/// </summary>
		Capture,

		/// <summary>
		/// Similar to capture, but attempts to compare pattern units as case insensitive
		/// </summary>
		CaptureIgnoresCase,

		/// <summary>
		/// Attempts to return all matching values for any pattern matched
		/// </summary>
		CaptureAll
	}
}
