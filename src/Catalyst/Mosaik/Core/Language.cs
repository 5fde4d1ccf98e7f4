/*
 * Language is the enum that serializers and converters turn into and out of text. Newtonsoft.Json
 * uses LanguageConverter, System.Text.Json uses LanguageConverter2, and TypeConverter lookups also
 * use LanguageConverter. Version holds a single integer constant used where a model version number
 * is expected.
 */
using System.ComponentModel;

using Newtonsoft.Json;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// English language name to be joined with other enum members.
    /// </summary>
    [JsonConverter(typeof(LanguageConverter))]
    [System.Text.Json.Serialization.JsonConverter(typeof(LanguageConverter2))]
    [TypeConverter(typeof(LanguageConverter))]
    public enum Language
    {
        /// <summary>
        /// Members take implicit integer values in declaration order, from Abkhazian = 0 up to Any
        /// last. Inserting or reordering a member shifts the number of every member after it.
        /// Underscores join alternate names into one identifier, as in Kikuyu_Gikuyu.
        /// </summary>
        Abkhazian, Afar, Afrikaans, Albanian, Amharic, Arabic, Aragonese, Armenian,
        Assamese, Avestan, Aymara, Azerbaijani, Bashkir, Basque, Belarusian,
        Bengali, Bihari, Bislama, Bosnian, Breton, Bulgarian, Burmese, Catalan,
        Chamorro, Chechen, Chinese, Church_Slavic_Slavonic_Old_Bulgarian,
        Chuvash, Cornish, Corsican, Croatian, Czech, Danish,
        Divehi_Dhivehi_Maldivian, Dutch, Dzongkha, English, Esperanto, Estonian,
        Faroese, Fijian, Finnish, French, Gaelic_Scottish_Gaelic, Galician, Georgian,
        German, Greek_Modern, Guarani, Gujarati, Haitian_Haitian_Creole, Hausa,
        Hebrew, Herero, Hindi, Hiri_Motu, Hungarian, Icelandic, Ido, Indonesian,
        Interlingua, Interlingue, Inuktitut, Inupiaq, Irish, Italian, Japanese,
        Javanese, Kalaallisut, Kannada, Kashmiri, Kazakh, Khmer, Kikuyu_Gikuyu,
        Kinyarwanda, Kirghiz, Komi, Korean, Kuanyama_Kwanyama, Kurdish, Lao,
        Latin, Latvian, Limburgan_Limburger_Limburgish, Lingala, Lithuanian,
        Luxembourgish_Letzeburgesch, Macedonian, Malagasy, Malay, Malayalam,
        Maltese, Manx, Maori, Marathi, Marshallese, Moldavian, Mongolian, Nauru,
        Navaho_Navajo, Ndebele_North, Ndebele_South, Ndonga, Nepali, Northern_Sami,
        Norwegian, Norwegian_Bokmal, Norwegian_Nynorsk, Nyanja_Chichewa_Chewa,
        Occitan_Provencal, Oriya, Oromo, Ossetian_Ossetic, Pali, Panjabi, Persian,
        Polish, Portuguese, Pushto, Quechua, Raeto_Romance, Romanian, Rundi,
        Russian, Samoan, Sango, Sanskrit, Sardinian, Serbian, Shona, Sichuan_Yi,
        Sindhi, Sinhala_Sinhalese, Slovak, Slovenian, Somali, Sotho_Southern, Spanish,
        Sundanese, Swahili, Swati, Swedish, Tagalog, Tahitian, Tajik, Tamil,
        Tatar, Telugu, Thai, Tibetan, Tigrinya, Tonga, Tsonga, Tswana, Turkish,
        Turkmen, Twi, Uighur, Ukrainian, Urdu, Uzbek, Vietnamese, Volapuk,
        Walloon, Welsh, Western_Frisian, Wolof, Xhosa, Yiddish, Yoruba,
        Zhuang_Chuang, Zulu, Unknown, Any
    }

    /// <summary>
    /// Only a constant container, never instantiated, for version arguments such as the int version
    /// of IStorage.GetPath.
    /// </summary>
    public static class Version
    {
        /// <summary>
        /// Holds -1, which can be passed where a concrete version number would otherwise go.
        /// </summary>
        public const int Latest = -1;
    }
}
