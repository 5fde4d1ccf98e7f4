namespace IxvoNo.Lexicon.Overview;

/// <summary>
/// Every field except SearchString stays null when its source is missing, fails, or has no data for
/// the word.
/// </summary>
public class OverviewLexiconEntry
{
    /// <summary>
    /// The original search string used to look up this entry.
    /// </summary>
    public string SearchString { get; set; } = "";

    /// <summary>
    /// The display title of the headword this entry refers to, when the entry is a variant.
    /// Null when the entry IS the headword, not a variant.
    /// </summary>
    public string? RefHw { get; set; }

    /// <summary>
    /// The base headword and its dictionary data.
    /// </summary>
    public LiteLemmaEntity? LiteLemmaEntity { get; set; }

    /// <summary>
    /// "Related to" — deserialized from Relatives.Def JSON.
    /// </summary>
    public Relatives? Relatives { get; set; }

    /// <summary>
    /// "Inflection forms" — deserialized from Inflections.Def JSON (List of Inflection).
    /// </summary>
    public IReadOnlyList<Inflection>? Inflections { get; set; }

    /// <summary>
    /// Common English definitions — deserialized from EngCmn.Def.
    /// </summary>
    public IReadOnlyList<PosMultipleDef>? EngCmnDefs { get; set; }

    /// <summary>
    /// English definitions — deserialized from EngEng.Def.
    /// </summary>
    public IReadOnlyList<PosMultipleDef>? EngEngDefs { get; set; }

    /// <summary>
    /// Authoritative definition — deserialized from EngCmnAuth.Def.
    /// </summary>
    public AuthDef? EngCmnAuthDef { get; set; }

    /// <summary>
    /// Usage examples — List of IExs.
    /// </summary>
    public IReadOnlyList<IExs>? WebExses { get; set; }

    /// <summary>
    /// CeDict definition (en↔zh) as HTML.
    /// </summary>
    public string? CeDef { get; set; }

    /// <summary>
    /// The best title to display for this entry. Prefers LiteLemma's DisplayTitle
    /// over the search string.
    /// </summary>
    public string TitleLemma => LiteLemmaEntity?.DisplayTitle ?? SearchString;

    /// <summary>
    /// True when no source has any data for this lemma.
    /// </summary>
    public bool IsEmpty => LiteLemmaEntity == null && Relatives == null
        && (Inflections == null || Inflections.Count == 0)
        && (EngCmnDefs == null || EngCmnDefs.Count == 0)
        && (EngEngDefs == null || EngEngDefs.Count == 0)
        && EngCmnAuthDef == null
        && (WebExses == null || WebExses.Count == 0)
        && string.IsNullOrEmpty(CeDef);
}
