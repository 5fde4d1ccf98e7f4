namespace IxvoNo.Lexicon;

/// <summary>
/// The store of example sentences (table Exses).
/// </summary>
public interface IExsDs : IDisposable
{
}
