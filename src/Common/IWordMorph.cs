using System;
using IxvoNo.WordNet;

namespace IxvoNo.Common
{
    /// <summary>
    /// 进行单词形态学相关预处理。
    /// </summary>
    public interface IWordMorph : IDisposable
    {
        /// <summary>
        /// 尝试查找指定类型的单词的原形。
        /// </summary>
        string FindLemma(string word, PartOfSpeech pos);

        /// <summary>
        /// 尝试查找指定类型的单词的原形，使用指定的函数判断单词是否已定义。
        /// </summary>
        string FindLemma(string word, PartOfSpeech pos, Func<string, PartOfSpeech, bool> isDefinedFunc);

        /// <summary>
        /// 裁剪单词，使用指定的函数判断单词是否已定义。
        /// </summary>
        string Trim(string word, Func<string, bool> onTrimmed);
    }
}
