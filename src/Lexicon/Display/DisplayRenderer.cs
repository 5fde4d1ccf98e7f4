namespace IxvoNo.Lexicon.Display;

/// <summary>
/// Walks a display block tree and calls into abstract methods per block type.
/// New renderers (MAUI, test comparison, etc.) can subclass this.
/// </summary>
public abstract class DisplayRenderer<TOutput> : IDisplayRenderer<TOutput>
{
    public abstract TOutput RenderEntry(LexiconDisplayEntry entry);

    protected abstract TOutput RenderText(TextBlock block);
    protected abstract TOutput RenderSection(SectionBlock block);
    protected abstract TOutput RenderList(ListBlock block);
    protected abstract TOutput RenderGroup(GroupBlock block);
    protected abstract TOutput RenderTable(TableBlock block);
    protected abstract TOutput RenderRawHtml(RawHtmlBlock block);
    protected abstract TOutput RenderUnknownBlock(DisplayBlock block);

    /// <summary>
    /// A subtype not matched here goes to RenderUnknownBlock; the order matters only if a subclass
    /// of one block type is added.
    /// </summary>
    public TOutput RenderBlock(DisplayBlock block) => block switch
    {
        TextBlock text => RenderText(text),
        SectionBlock section => RenderSection(section),
        ListBlock list => RenderList(list),
        GroupBlock group => RenderGroup(group),
        TableBlock table => RenderTable(table),
        RawHtmlBlock raw => RenderRawHtml(raw),
        _ => RenderUnknownBlock(block),
    };
}
