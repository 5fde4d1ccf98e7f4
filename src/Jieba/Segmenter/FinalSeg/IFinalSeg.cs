using System.Collections.Generic;

namespace IxvoNo.Jieba.Segmenter.FinalSeg;

/// <summary>
/// Splits one sentence into a lazily enumerable sequence of string pieces.
/// </summary>
public interface IFinalSeg
{
    IEnumerable<string> Cut(string sentence);
}
