/*
 * Base for content serializers that leaves both Read and Write to subclasses.
 */
namespace IxvoNo.Lexicon;

public abstract class ContentOp<TKey, TContent>: IContentOp<TKey, TContent>
{
    public abstract TContent Read(BinaryReader reader, TKey key);

    public abstract void Write(BinaryWriter writer, TKey key, TContent content);
}
