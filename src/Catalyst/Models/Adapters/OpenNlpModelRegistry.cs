namespace IxvoNo.Catalyst.Models.Adapters;

using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Common;

/// <summary>
/// Knows which languages have OpenNLP models: those whose installed language pack holds
/// <c>opennlp25_{lang}.zip</c>.
/// </summary>
public class OpenNlpModelRegistry
{
    public bool HasLanguage(Language language) => GetModelPath(language) != null;

    /// <summary>
    /// The path of the language's OpenNLP model archive, or null if it has none.
    /// </summary>
    public string? GetModelPath(Language language) =>
        IxvoNoLangPackManager.GetOpenNlp25Path(Languages.EnumToCode(language));
}
