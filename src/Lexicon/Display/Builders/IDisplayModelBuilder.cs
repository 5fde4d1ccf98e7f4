namespace IxvoNo.Lexicon.Display.Builders;

/// <summary>
/// Builds a display entry from an entity a lexicon returned.
/// </summary>
public interface IDisplayModelBuilder<in T>
{
    LexiconDisplayEntry Build(string headWord, T entity, string sourceId, string sourceName);
}

/// <summary>
/// Looks a search string up in a lexicon and builds its display entry; null when nothing is found.
/// </summary>
public interface IDisplayModelBuilder
{
    LexiconDisplayEntry? Build(string searchString, ILiteralLexicon lexicon);
}
