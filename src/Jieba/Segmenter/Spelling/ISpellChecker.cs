using System.Collections.Generic;

namespace IxvoNo.Jieba.Segmenter.Spelling;

/// <summary>
/// Returns candidate corrections for one word as an enumerable sequence.
/// </summary>
public interface ISpellChecker
{
    IEnumerable<string> Suggests(string word);
}
