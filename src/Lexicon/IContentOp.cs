using System.IO;

namespace IxvoNo.Lexicon
{
    /// <summary>
    /// Binary serializer for one content value, with the key passed to both Read and Write.
    /// </summary>
    public interface IContentOp<TKey, TContent>
    {
        TContent Read(BinaryReader reader, TKey key);
        void Write(BinaryWriter writer, TKey key, TContent content);
    }
}
