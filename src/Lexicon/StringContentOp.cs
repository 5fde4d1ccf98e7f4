/*
 * Stores content as a single length-prefixed string, ignoring the key.
 */
namespace IxvoNo.Lexicon;

public class StringContentOp: IContentOp<string, string>
{
    public string Read(BinaryReader reader, string key)
    {
        return reader.ReadString();
    }

    public void Write(BinaryWriter writer, string key, string content)
    {
        writer.Write(content);
    }
}
