namespace IxvoNo.Lexicon;

/// <summary>
/// Example sentences by lemma; it tells what it holds as its Info does.
/// </summary>
public interface IExsLexicon : IExsLexiconInfo, IDisposable
{
    IExsLexiconInfo Info { get; }

    /// <summary>
    /// Never null; a lemma with no examples gives an empty list.
    /// </summary>
    IReadOnlyList<IExs> LookupExses(string lemma);

    IExs GetExs(int exsIid);

    IExs GetExs(string exsId);
}
