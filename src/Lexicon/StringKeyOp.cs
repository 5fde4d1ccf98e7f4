/*
 * String keys are stored length-prefixed, compared ordinally ignoring case, and lowered with the
 * invariant culture for their string form.
 */
namespace IxvoNo.Lexicon;

public class StringKeyOp : IKeyOp<string>
{
    public IComparer<string> Comparer { get; } = StringComparer.OrdinalIgnoreCase;

    public string GetStringKey(string key)
    {
        return key.ToLowerInvariant();
    }

    public string Read(BinaryReader reader)
    {
        return reader.ReadString();
    }

    public void Write(BinaryWriter writer, string key)
    {
        writer.Write(key);
    }
}
