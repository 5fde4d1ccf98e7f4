/*
 * Returns an EnglishMorph without dictionaries when the language resolves to English, and null for
 * an empty code or any other language.
 */
#nullable enable


using IxvoNo.Internal.Locale;

namespace IxvoNo.Common;

public class WordMorphFactory : IWordMorphFactory
{
    public IWordMorph? Create(string lang)
    {
        if (string.IsNullOrEmpty(lang)) return null;
        var alpha2Code = DorvafenLocale.GetAlpha2Code(lang);
        if (DorvafenLocale.IsSameLanguage(alpha2Code, "en"))
            return new EnglishMorph(null, null);

        return null;
    }
}
