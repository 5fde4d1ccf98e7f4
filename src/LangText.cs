/*
 * Holds text with an optional language tag, parsed from and rendered back to the "lang:text" form.
 * Create splits raw input at its first colon, trims it, and resolves the language through
 * DorvafenLocale, with an optional default. The implicit string conversion writes the prefix back
 * only when a language is set. Equality compares both parts, and the extension methods fill in
 * defaults for missing values.
 */
using IxvoNo.Internal.Extensions;
using IxvoNo.Internal.Locale;
using System;
using System.Text.Json.Serialization;

namespace IxvoNo
{
    public struct LangText : IEquatable<LangText>
    {
        /// <summary>
        /// As the default value, both Text and Lang are null, so IsEmpty is true.
        /// </summary>
        public static readonly LangText Empty;

        [JsonPropertyName("txt")]
        public string Text { get; }

        [JsonPropertyName("lang")]
        public string? Lang { get; }

        [JsonIgnore]
        public bool IsEmpty => Text.IsNullOrEmpty() && Lang.IsNullOrEmpty();

        [JsonConstructor]
        public LangText(string text, string? lang)
        {
            Text = text;
            Lang = lang;
        }

        public override bool Equals(object? obj)
        {
            if (obj is LangText other)
                return Equals(other);
            return false;
        }

        public static bool operator == (LangText first, LangText other)
        {
            return first.Equals(other);
        }

        public static bool operator != (LangText first, LangText other)
        {
            return !(first == other);
        }

        /// <summary>
        /// Creates a search term.
        /// </summary>
        public static LangText Create(string? searchString, string? defaultLang = null)
        {
            if (string.IsNullOrWhiteSpace(searchString))
                return Empty;

            searchString = searchString.Trim();
            string text;
            string? lang;

            // Only the first colon splits: "de:Haus" gives lang "de" and text "Haus", and any
            // later colon stays in the text.
            int index = searchString.IndexOf(':');
            if (index >= 0)
            {
                lang = searchString[..index];  // Up to the colon
                text = index < searchString.Length - 1 ? searchString[(index + 1)..] : string.Empty; // After the colon
            }
            else
            {
                text = searchString;
                lang = null;
            }

            // Input such as "de:" or "de:   " has no text and yields Empty, whatever its language.
            if (string.IsNullOrWhiteSpace(text))
                return Empty;

            // An empty prefix, as in ":Haus", gives an empty rather than null lang, so defaultLang
            // is not used for it.
            lang = DorvafenLocale.GetAlpha2Code(lang ?? defaultLang);

            return new LangText(text.Trim(), lang);
        }

        public static implicit operator string(LangText langText)
        {
            if (string.IsNullOrEmpty(langText.Text))
                return string.Empty;

            // Only expose language param if not null or empty
            if (string.IsNullOrEmpty(langText.Lang))
                return langText.Text;

            return $"{langText.Lang}:{langText.Text}";
        }

        public bool Equals(LangText other)
        {
            return Text == other.Text && Lang == other.Lang;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Text, Lang);
        }
    }

    public static class LangTextExtensions
    {
        /// <summary>
        /// Falls back to DorvafenLocale.DefaultLangPrimary when no language is set, as in Empty.
        /// </summary>
        public static string Lang(this LangText langText)
        {
            return langText.Lang ?? DorvafenLocale.DefaultLangPrimary;
        }

        public static string Text(this LangText langText)
        {
            return langText.Text ?? string.Empty;
        }
    }
}
