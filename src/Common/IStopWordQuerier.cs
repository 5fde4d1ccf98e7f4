namespace IxvoNo.Common
{
    /// <summary>
    /// 停用词检查
    /// </summary>
    public interface IStopWordQuerier
    {
        /// <summary>
        /// 判断指定单词是否为停用词。
        /// </summary>
        bool IsStopWord(string word);
    }
}
