using IxvoNo.Jieba.Segmenter.Spelling;
using IxvoNo.Jieba.Segmenter.Common;

namespace IxvoNo.Jieba.Segmenter;

/// <summary>
/// Tokenizer Mode
/// </summary>
public enum TokenizerMode
{
    /// <summary>
    /// Default mode
    /// </summary>
    Default,

    /// <summary>
    /// Search mode, for finer segmentation
    /// </summary>
    Search
}
