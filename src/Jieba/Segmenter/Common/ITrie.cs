/*
 * Word set with per-word frequencies. Insert takes a frequency that defaults to 1 and returns an
 * int.
 */
namespace IxvoNo.Jieba.Segmenter.Common
{
    public interface ITrie
    {
        int Count { get; }
        int TotalFrequency { get; }
        bool Contains(string word);
        int Frequency(string word);
        int Insert(string word, int freq = 1);
    }
}
