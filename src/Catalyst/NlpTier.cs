namespace IxvoNo.Catalyst;

/// <summary>
/// How much an NLP pipeline does, least first; <see cref="NlpPipelineFactory"/> steps down from one to
/// the next below it.
/// </summary>
public enum NlpTier
{
    /// <summary>Rule tokenizing only.</summary>
    UltraLight,
    /// <summary>The OpenNLP models of a language pack.</summary>
    Light,
    /// <summary>Trained Catalyst models.</summary>
    Medium,
    /// <summary>The pipeline of the caller's heavy provider.</summary>
    Heavy,
}
