namespace IxvoNo.Omw
{
    /// <summary>
    /// Several OMW lexicons opened together, translating words through the synsets they share.
    /// </summary>
    public interface IOmwLexiconGroup
    {
    }
}
