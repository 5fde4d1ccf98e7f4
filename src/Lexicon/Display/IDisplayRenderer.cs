namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Renders display entries and blocks into an output such as an HTML string.
/// </summary>
public interface IDisplayRenderer<TOutput>
{
    TOutput RenderEntry(LexiconDisplayEntry entry);

    TOutput RenderBlock(DisplayBlock block);
}
