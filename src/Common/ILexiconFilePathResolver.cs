using System.Collections.Generic;

namespace IxvoNo.Common
{
    /// <summary>
    /// 提供 OMW 词库数据文件的路径。
    /// </summary>
    public interface ILexiconFilePathResolver
    {
        /// <summary>
        /// Returns a list of paths, so the data may be spread over several files.
        /// </summary>
        IReadOnlyList<string> GetOmwFilePaths();
    }
}
