namespace IxvoNo.Lexicon;

/// <summary>
/// Turns an entity's definition into HTML.
/// </summary>
public interface ILemmaEntityFormatter<in TEntity>
{
    string Format(TEntity entity);
}
