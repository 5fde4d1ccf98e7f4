/*
 * Wraps a parsed LangTag as a locale and supplies static helpers that convert, normalize and guess
 * language codes. Instances come from CreateLocale or CreateDefaultRegionLocale, and a tag that
 * fails to parse falls back to en-US. Display names are looked up in LangTable and RegionTable
 * first, then in .NET CultureInfo when those have nothing. The guess methods scan text for Unicode
 * script ranges or marked Latin letters. GetDefaultLangTuple uses the static tables to expand a
 * bare or aliased tag into a primary and a secondary regional tag.
 */
using System.Globalization;
using System.Text.RegularExpressions;

using IxvoNo.Internal.Extensions;

namespace IxvoNo.Internal.Locale
{
	public class DorvafenLocale : IDorvafenLocale
	{
		private readonly LangTag _langTag;

		/// <summary>
		/// Maps script-based and legacy Chinese tags, looked up in lowercase, to region tags; for
		/// example zh-Hant becomes zh-HK before GetDefaultLangTuple splits it.
		/// </summary>
		private static readonly Dictionary<string, string> NormalizationLangTagTable = new()
		{
			{"zh-hans", "zh-CN"},
			{"zh-chs", "zh-CN"},
			{"zh-hant", "zh-HK"},
			{"zh-cht", "zh-HK"}
		};

		/// <summary>
		/// Regional tags for each two-letter code; index 0 is the default when no region is given,
		/// and the other entries supply the secondary tag.
		/// </summary>
		private static readonly Dictionary<string, IReadOnlyList<string>> DuoLangTable = new()
		{
			{ "en", ["en-US", "en-GB"]},
			{ "es", ["es-ES", "es-MX"]},
			{ "fr", ["fr-FR", "fr-CA"]},
			{ "de", ["de-DE", "de-CH"]},
			{ "pt", ["pt-PT", "pt-BR"]},
			{ "zh", ["zh-CN", "zh-HK", "zh-TW"]}
		};

		/// <summary>
		/// Turns the ISO 639-3 codes that GuessAlpha3Codes emits into the ISO 639-2 codes that
		/// neutral cultures report, so GetCultureInfo("cmn") searches for zho.
		/// </summary>
		private static readonly Dictionary<string, string> Iso639_3To2Table = new()
		{
			{"arb", "ara"},
			{"cmn", "zho"}
		};

		public static string DefaultLangPrimary => "en";
		public static string DefaultLang { get; } = $"{DefaultLangPrimary}-{DefaultRegion}";
		/// <summary>
		/// Static initializers run in textual order, so DefaultLangTag must stay above Default,
		/// whose constructor falls back to it when parsing fails.
		/// </summary>
		public static LangTag DefaultLangTag { get; } = new()
		{
			LangCode = DefaultLangPrimary,
			Region = DefaultRegion
		};

		/// <summary>
		/// Built from a blank LangTag, so Language is empty and IsEmpty is true.
		/// </summary>
		public static IDorvafenLocale Empty { get; } = new DorvafenLocale(new LangTag());
		public static IDorvafenLocale Default { get; } = CreateLocale(DefaultLang);

		public static string UndeterminedLang => "und";
		public static string DefaultRegion => "US";
		/// <summary>
		/// Builds a new locale on every read from the current culture's name.
		/// </summary>
		public static IDorvafenLocale CurrentLocale => CreateLocale(CultureInfo.CurrentCulture.Name);

		public static readonly string[] MajorLangCodes = [
			"en", // English
			"es", // Spanish
			"fr", // French
			"de", // German
			"zh", // Chinese
			"ja", // Japanese
			"ko", // Korean
			"it", // Italian
			"pt", // Portuguese
			"ru", // Russian
			"ar", // Arabic
			"hi", // Hindi
			"tr", // Turkish
			"nl", // Dutch
			"sv", // Swedish
			"pl", // Polish
			"th", // Thai
			"vi", // Vietnamese
			"ms", // Malay
			"id", // Indonesian
			"bn", // Bengali
			"ta", // Tamil
			"ur", // Urdu
			"la", // Latin
			"grc", // Ancient Greek
			"he", // Hebrew
			"sa", // Sanskrit
		];

		private DorvafenLocale(LangTag langTag)
		{
			_langTag = langTag.Normalize();
		}

		private DorvafenLocale(string lang)
		{
			// Any text that LangTag cannot parse yields en-US rather than an empty locale; only
			// Empty has a blank tag.
			_langTag = LangTag.TryParse(lang, out var tag) ? tag : DefaultLangTag;
		}

		public bool IsEmpty => string.IsNullOrEmpty(Language);
		public string Language => _langTag.LangCode;
		public string Country => _langTag.Region;
		public string Name => _langTag.ToString();
		public string Lang => Name;
		/// <summary>
		/// Both pass the full tag, which GetCultureInfo resolves as a specific culture when it has
		/// a region; an unknown tag gives null.
		/// </summary>
		public string Alpha3Code => GetAlpha3Code(Lang);
		public string Alpha2Code => GetAlpha2Code(Lang);

		/// <summary>
		/// LocalLangName, or EnglishLangName, or NativeLangName, or Lang
		/// </summary>
		public string DisplayName
		{
			get
			{
				var name = LocalLangName;
				if (!string.IsNullOrEmpty(name))
					return name;
				name = EnglishLangName;
				if (!string.IsNullOrEmpty(name))
					return name;
				name = NativeLangName;
				return !string.IsNullOrEmpty(name) ? name : Lang;
			}
		}

		/// <summary>
		/// Name of the language in the language itself
		/// eg, of "en-US": "English (United States)";
		/// of "es-ES": "español (España)"
		/// </summary>
		public string NativeLangName => GetLangName("native");

		/// <summary>
		/// Name of the language in English
		/// e.g. of "en-US": "English (United States)";
		/// of "es-ES": "Spanish (Spain)"
		/// </summary>
		public string EnglishLangName => GetLangName("en");

		/// <summary>
		/// Name of the language in CurrentCulture
		/// </summary>
		public string LocalLangName => GetLangName(CultureInfo.CurrentCulture.Name);

		/// <summary>
		/// Name of the language in the language itself
		/// eg, of "en": "English";
		/// of "es": "español"
		/// </summary>
		public string NeutralNativeName => GetLangName("native", true);

		/// <summary>
		/// Name of the language in English
		/// e.g. of "en": "English";
		/// of "es": "Spanish"
		/// </summary>
		public string NeutralEnglishLangName => GetLangName("en", true);

		/// <summary>
		/// Name of the language in CurrentCulture
		/// </summary>
		public string NeutralLocalLangName => GetLangName(CultureInfo.CurrentCulture.Name, true);

		/// <summary>
		/// Lookup order: the full tag's own LangTable entry (skipped when neutral), then the
		/// primary subtag's name in inLang, then CultureInfo, using EnglishName for "en",
		/// NativeName for "native" and DisplayName otherwise. A LangTable primary name gets the
		/// region name in parentheses unless neutral is set or the tag has no region, e.g. "Spanish
		/// (Spain)".
		/// </summary>
		public string GetLangName(string inLang, bool neutral = false)
		{
			if (!neutral)
			{
				var lt = LangTable.GetEntry(Lang);
				if (lt != null)
				{
					var langName = LangTable.FindLangName(inLang, lt.LangNames);
					if (!string.IsNullOrEmpty(langName))
						return langName;

				}
			}

			var primaryName = LangTable.GetPrimarySubtagName(_langTag.LangCode, inLang);
			if (string.IsNullOrEmpty(primaryName))
			{
				// Neutral names use only the language subtag, so es-ES resolves to the es culture
				// with no region.
				var li = GetCultureInfo(neutral ? Language : Lang);
				if (li is not null)
					return inLang.EqualsNoCase("en") ? li.EnglishName :
						inLang.EqualsNoCase("native") ? li.NativeName : li.DisplayName;
			}

			if (string.IsNullOrEmpty(_langTag.Region))
				return primaryName!;

			var cn = neutral ? null : RegionTable.GetRegionName(_langTag.Region, inLang);
			return string.IsNullOrEmpty(cn) ? primaryName! : $"{primaryName} ({cn})";
		}

		public override string ToString()
		{
			return Lang;
		}

		public static CultureInfo? GetCultureInfo(string lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return null;

			// Normalizes the input so " EN_us " becomes "en-us".
			lang = lang.Trim().ToLowerInvariant().Replace('_', '-');

			// A hyphen marks a full tag, which must exist as a culture; otherwise null is returned
			// instead of the exception propagating.
			if (lang.Contains('-'))
			{
				try
				{
					return CultureInfo.GetCultureInfo(lang);
				}
				catch (CultureNotFoundException)
				{
					return null;
				}
			}

			var langCode = lang;
			if (Iso639_3To2Table.TryGetValue(lang, out var value))
			{
				langCode = value;
			}

			// A bare code matches the first neutral culture whose three- or two-letter ISO name
			// equals it, so both "de" and "deu" find German.
			return CultureInfo.GetCultures(CultureTypes.NeutralCultures)
				.FirstOrDefault(t => t.ThreeLetterISOLanguageName.EqualsNoCase(langCode) ||
								t.TwoLetterISOLanguageName.EqualsNoCase(langCode));
		}

		public static string? GetAlpha3Code(string lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return "eng";

			// Blank input counts as English; an unknown code returns null.
			return GetCultureInfo(lang)?.ThreeLetterISOLanguageName;
		}

		public static string? GetAlpha2Code(string lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return DefaultLangPrimary;

			return GetCultureInfo(lang)?.TwoLetterISOLanguageName;
		}

		public static string GetRegionCode(string region)
		{
			if (string.IsNullOrWhiteSpace(region))
				return DefaultRegion;

			// Two-letter codes are only uppercased, not checked. Longer codes are compared with
			// the three-letter names of specific cultures' regions, so "usa" yields "US", and
			// anything unmatched is returned as given.
			if (region.Length == 2)
				return region.ToUpper();
			foreach (var specificCultureInfo in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
			{
				var regionInfo = new RegionInfo(specificCultureInfo.Name);
				if (regionInfo.ThreeLetterISORegionName.ToUpper() == region.ToUpper())
					return regionInfo.TwoLetterISORegionName;
			}
			return region;
		}

		public static IDorvafenLocale GuessLocale(string text, string defaultLang = "en")
		{
			if (string.IsNullOrEmpty(text))
				return CreateLocale(defaultLang);
			// Only tells Chinese from English; defaultLang applies solely to empty text.
			return text.Any(c => c.IsHan()) ?
				CreateLocale("zh") : CreateLocale("en");
		}

		public static string GuessAlpha2Code(string text, string? defaultLang = null)
		{
			if (string.IsNullOrWhiteSpace(text))
				return defaultLang;

			// Checks run in this fixed order and the first match wins, so text that mixes Cyrillic
			// and Greek returns ru.
			if (text.Any(c => c >= 0x0400 && c <= 0x04FF))
			{
				return "ru";
			}
			
			if (text.Any(c => c >= 0x0370 && c <= 0x03FF))
			{
				return "el";
			}
			
			if (text.Any(c => c >= 0x0590 && c <= 0x05FF))
			{
				return "he";
			}
			
			if (text.Any(c => c >= 0x0600 && c <= 0x06FF))
			{
				return "ar";
			}
			
			if (text.Any(c => c >= 0x0900 && c <= 0x097F))
			{
				return "hi";
			}
			
			if (text.Any(c => c >= 0x0980 && c <= 0x09FF))
			{
				return "bn";
			}
			
			if (text.Any(c => c >= 0x0A00 && c <= 0x0A7F))
			{
				return "pa";
			}
			
			if (text.Any(c => c >= 0x0A80 && c <= 0x0AFF))
			{
				return "gu";
			}
			
			if (text.Any(c => c >= 0x0B00 && c <= 0x0B7F))
			{
				return "or";
			}
			
			if (text.Any(c => c >= 0x0B80 && c <= 0x0BFF))
			{
				return "ta";
			}
			
			if (text.Any(c => c >= 0x0C00 && c <= 0x0C7F))
			{
				return "te";
			}
			
			if (text.Any(c => c >= 0x0C80 && c <= 0x0CFF))
			{
				return "kn";
			}
			
			if (text.Any(c => c >= 0x0D00 && c <= 0x0D7F))
			{
				return "ml";
			}
			
			if (text.Any(c => c >= 0x0D80 && c <= 0x0DFF))
			{
				return "si";
			}
			
			if (text.Any(c => c >= 0x0E00 && c <= 0x0E7F))
			{
				return "th";
			}
			
			if (text.Any(c => c >= 0x0E80 && c <= 0x0EFF))
			{
				return "lo";
			}
			
			if (text.Any(c => c >= 0x0F00 && c <= 0x0FFF))
			{
				return "bo";
			}
			
			if (text.Any(c => c >= 0x1000 && c <= 0x109F))
			{
				return "my";
			}
			
			if (text.Any(c => c >= 0x1780 && c <= 0x17FF))
			{
				return "km";
			}
			
			if (text.Any(c => c >= 0x10A0 && c <= 0x10FF))
			{
				return "ka";
			}
			
			if (text.Any(c => c >= 0x0530 && c <= 0x058F))
			{
				return "hy";
			}

			// Hiragana is tested before the CJK ideograph block, so text with kanji still returns
			// ja if it contains any hiragana.
			if (text.Any(c => c >= 0x3040 && c <= 0x309F))
			{
				return "ja";
			}
			
			if (text.Any(c => c >= 0x4E00 && c <= 0x9FFF))
			{
				return "zh";
			}
			
			if (text.Any(c => c >= 0xAC00 && c <= 0xD7AF))
			{
				return "ko";
			}
			
			// A marked letter that appears in several sets goes to the earliest check; é, for
			// instance, returns es, so later sets only catch letters missing from the earlier
			// ones.
			if (text.Any(c => "ñ¿¡áéíóú".Contains(c)))
			{
				return "es";
			}
			
			if (text.Any(c => "çéèêàâùîôœ".Contains(c)))
			{
				return "fr";
			}
			
			if (text.Any(c => "äöüß".Contains(c)))
			{
				return "de";
			}
			
			if (text.Any(c => "àèéìòù".Contains(c)))
			{
				return "it";
			}
			
			if (text.Any(c => "ãáâçõéíóú".Contains(c)))
			{
				return "pt";
			}
			
			if (text.Any(c => "āēīōūȳÆæŒœ".Contains(c)))
			{
				return "la";
			}
			
			if (text.Any(c => "ëïéè".Contains(c)))
			{
				return "nl";
			}
			
			if (text.Any(c => "åäöø".Contains(c)))
			{
				return "sv";
			}
			
			if (text.Any(c => "ăâđêôơưáàảãạấầẩẫậắằẳẵặéèẻẽẹếềểễệíìỉĩịóòỏõọốồổỗộớờởỡợúùủũụứừửữựỹýỳỷỵ".Contains(c)))
			{
				return "vi";
			}
			
			// Plain ASCII letters with no earlier match fall through to en.
			if (text.Any(c => c >= 0x0041 && c <= 0x007A))
			{
				return "en";
			}
			
			return defaultLang;
		}

		/// <summary>
		/// Guess possible languages codes from a string by searching for specific Unicode character blocks.
		/// </summary>
		/// <param name="searchString"></param>
		/// <returns></returns>
		public static string[] GuessAlpha3Codes(string searchString)
		{
			var langs = new HashSet<string>();

			if (string.IsNullOrWhiteSpace(searchString))
				return [.. langs];

			// Check for Latin letters (English); digits, spaces and punctuation add no code.
			if (Regex.IsMatch(searchString, @"[A-Za-z]"))
			{
				// Latin script alone cannot tell these apart, so all four candidates are added
				// together.
				langs.Add("eng"); // English
				langs.Add("fra"); // French
				langs.Add("deu"); // German
				langs.Add("spa"); // Spanish
			}

			// Check for Arabic characters
			if (Regex.IsMatch(searchString, @"\p{IsArabic}"))
			{
				// These are ISO 639-3 codes; arb and cmn map back through Iso639_3To2Table when
				// passed to GetCultureInfo.
				langs.Add("arb"); // Arabic
			}

			// Check for Hebrew characters
			if (Regex.IsMatch(searchString, @"\p{IsHebrew}"))
			{
				langs.Add("heb"); // Hebrew
			}

			// Check for Cyrillic characters
			if (Regex.IsMatch(searchString, @"\p{IsCyrillic}"))
			{
				langs.Add("rus"); // Russian
			}

			// Check for Japanese characters (Hiragana and Katakana)
			if (Regex.IsMatch(searchString, @"[\p{IsKatakana}\p{IsHiragana}\p{IsKanbun}]"))
			{
				langs.Add("jpn"); // Japanese
			}

			// Check for Korean characters (Hangul)
			if (Regex.IsMatch(searchString, @"[\p{IsHangulSyllables}\p{IsHangulCompatibilityJamo}\p{IsHangulJamo}]"))
			{
				langs.Add("kor"); // Korean
			}

			// Check for Chinese characters (Han)
			if (searchString.ToCharArray().Any(c => c.IsHan()))
			{
				langs.Add("cmn"); // Chinese
			}

			return [.. langs];
		}

		public static string GuessAlpha3Code(string searchString, string defaultLang = "eng")
		{
			var pcodes = GuessAlpha3Codes(searchString);
			// Returns the first candidate in the array, or defaultLang when no check matched,
			// including for blank input.
			return pcodes.FirstOrDefault() ?? defaultLang;
		}

		public static bool IsSameLanguage(string lang1, string lang2)
		{
			var locale1 = CreateLocale(lang1);
			var locale2 = CreateLocale(lang2);
			// Compares only the language subtags, so en-US and en-GB count as the same, and an
			// unparseable input becomes en-US and matches any English tag.
			return locale1.Language == locale2.Language;
		}

		public static string TryAddRegionCodeToLang(string? lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return DefaultLang;

			// Takes the primary tag, so "fr" becomes "fr-FR"; a tag that already has a region
			// comes back trimmed and hyphenated but otherwise unchanged.
			var (lang1, _) = GetDefaultLangTuple(lang);
			return string.IsNullOrEmpty(lang1) ? DefaultLang : lang1;
		}

		public static string? GetRegionFrom(string? lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return null;

			return !LangTag.TryParse(lang, out var tag) ? null : tag.Region;
		}

		public static string? GetPrimarySubtag(string? lang)
		{
			if (string.IsNullOrWhiteSpace(lang))
				return null;

			// A language code that is not two letters long is converted through GetAlpha2Code,
			// e.g. deu to de.
			var code = LangTag.TryParse(lang, out var tag) ? tag.LangCode : null;
			if (code?.Length != 2)
				code = GetAlpha2Code(code);
			return code;
		}

		/// <summary>
		/// try to get 2 default lang tags, should always be supported by tts API
		/// en => (en-US, en-GB), zh => (zh-CN, zh-HK)
		/// </summary>
		/// <param name="lang"></param>
		/// <returns></returns>
		public static (string, string?) GetDefaultLangTuple(string? lang)
		{
			// Blank input starts from en-US. Example: "zh_Hans" becomes zh-CN through the alias
			// table, keeps its region and pairs with zh-HK. "en" has no region, so it gives
			// (en-US, en-GB). "eng" resolves through its culture to en with the same result. ja-JP
			// has no DuoLangTable entry and returns (ja-JP, null).
			lang = string.IsNullOrWhiteSpace(lang) ? Default.Lang : lang.Trim().Replace('_', '-');

			if (NormalizationLangTagTable.ContainsKey(lang.ToLowerInvariant()))
				lang = NormalizationLangTagTable[lang.ToLowerInvariant()];

			var langCode = string.Empty;
			var region = string.Empty;

			// Only the first two subtags are read, and the second is taken as the region.
			var items = lang.Split(['-'], StringSplitOptions.RemoveEmptyEntries);
			if (items.Length != 0)
				langCode = items[0];
			if (items.Length > 1)
				region = items[1];
			
			var ci = GetCultureInfo(langCode);
			if (ci is not null)
				langCode = ci.TwoLetterISOLanguageName;

			DuoLangTable.TryGetValue(langCode, out var duoTags);
			if (duoTags == null)
				return (lang, null);

			// With a region, the input tag itself stays primary, so en-AU pairs with en-US, the
			// first table entry that differs from it.
			var primaryLangTag = lang; 
			if (string.IsNullOrEmpty(region))
				primaryLangTag = duoTags[0];

			// The comparison ignores case, so an input of EN-us still pairs with en-GB rather than
			// with itself.
			var secondaryLangTag = duoTags.FirstOrDefault(t => !t.EqualsNoCase(primaryLangTag));

			return (primaryLangTag, secondaryLangTag);
		}

		public static IDorvafenLocale CreateLocale(string? lang)
		{
			// Null and empty strings both yield the shared Default instance rather than a new one.
			if (string.IsNullOrEmpty(lang))
				return Default;
			return new DorvafenLocale(lang);
		}

		public static IDorvafenLocale CreateDefaultRegionLocale(string? lang)
		{
			if (string.IsNullOrEmpty(lang))
				return Default;

			if (!LangTag.TryParse(lang, out var langTag))
				return new DorvafenLocale(lang);

			// The region is replaced by LangTable's default region for the tag, or set to null
			// when no entry exists; the LangTag constructor then normalizes the tag.
			var entry = LangTable.GetEntry(lang);
			langTag.Region = entry?.DefaultRegion;
			return new DorvafenLocale(langTag);
		}

		public static ICollection<string> GetLangs(string lang)
		{
			var langList = LangTag.GetLangs(lang);
			// Adds variants under the other code length: a three-character input also collects the
			// two-letter form's variants, and a two-character input the three-letter form's.
			// Longer tags such as eng-US skip both branches.
			if (lang.Length == 3 && GetAlpha2Code(lang) is { Length: 2 } alpha2Lang &&
				LangTag.TryParse(lang, out var tag1))
			{
				tag1.LangCode = alpha2Lang;
				var lang2 = LangTag.GetLangs(tag1.GetLang());
				langList.AddRange(lang2);
			}

			if (lang.Length == 2 && GetAlpha3Code(lang) is { Length: 3 } alpha3Lang &&
			    LangTag.TryParse(lang, out var tag2))
			{
				tag2.LangCode = alpha3Lang;
				var lang3 = LangTag.GetLangs(tag2.GetLang());
				langList.AddRange(lang3);
			}

			return langList;
		}
	}
}
