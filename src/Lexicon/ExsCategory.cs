using IxvoNo.Lexicon;

namespace IxvoNo.Lexicon {
    /// <summary>
    /// Unspecified is listed first, so it is the value 0 and the default.
    /// </summary>
    public enum ExsCategory
    {
        /// <summary>
        /// 只有txt文件
        /// </summary>
        Unspecified,
        Auth,
        Web,
        User
    }
}
