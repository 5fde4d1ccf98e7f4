/*
 * Locale description: its name, language and country, two- and three-letter codes, and language
 * names in native, English and local forms, with neutral variants of each. GetLangName's neutral
 * argument defaults to false.
 */
#nullable enable

namespace IxvoNo.Internal.Locale;

public interface IDorvafenLocale {
    string Name {get;}
    string Language {get;}
    string Country {get;}
    string Alpha3Code {get;}
    string Alpha2Code {get;}
    string NativeLangName {get;}
    string EnglishLangName {get;}
    string LocalLangName {get;}
    string DisplayName {get;}
    string NeutralNativeName {get;}
    string NeutralEnglishLangName {get;}
    string NeutralLocalLangName {get;}
    bool IsEmpty { get; }
    string Lang { get; }
    string GetLangName(string inLang, bool neutral = false);
    string ToString();
}
