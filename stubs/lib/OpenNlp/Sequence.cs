// Stands in for the OpenNLP sequence type of the maximum-entropy chunker runtime (namespace
// IxvoNo.OpenNlp.Util): the outcomes chosen so far for a sentence's tokens, in token order.

namespace IxvoNo.OpenNlp.Util;

/// <summary>
/// A sequence of outcomes (one per token so far) that a chunker's search extends.
/// </summary>
public class Sequence
{
    /// <summary>The outcomes in token order.</summary>
    public List<string> Outcomes { get; } = [];
}
