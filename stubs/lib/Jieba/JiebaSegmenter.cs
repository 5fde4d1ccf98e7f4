// Stands in for the jieba segmenter the code names in IxvoNo.Jieba.Segmenter: a thin wrapper that hands
// on to the jieba.NET package (JiebaNet.Segmenter), with its dictionary files taken from the data
// package's jieba folder (IxvoNoDataPath.JiebaDir).
using IxvoNo.Common;

namespace IxvoNo.Jieba.Segmenter
{
    /// <summary>
    /// Cuts Chinese text into words. jieba.NET loads its dictionary once per process, from the folder
    /// set when the first segmenter is made.
    /// </summary>
    public class JiebaSegmenter
    {
        private readonly JiebaNet.Segmenter.JiebaSegmenter _segmenter;

        public JiebaSegmenter()
        {
            JiebaNet.Segmenter.ConfigManager.ConfigFileBaseDir = IxvoNoDataPath.JiebaDir;
            _segmenter = new JiebaNet.Segmenter.JiebaSegmenter();
        }

        /// <summary>
        /// The words of <paramref name="text"/> in order, by the dictionary's most likely cut, with the hidden
        /// Markov model joining characters the dictionary lacks.
        /// </summary>
        public IEnumerable<string> Cut(string text) => _segmenter.Cut(text);
    }
}
