/*
 * Holds the fixed catalogue of downloadable data packages and answers lookups into it.
 * BuildPackages assembles the list once, during type initialization: 42 hand-written entries come
 * first, then one language pack per row of LangPackLanguages, 57 in all, giving 99 entries.
 * GetById scans that list by id, ignoring case. GetRequiredPackages turns a feature key into at
 * most one package by going through FeaturePackageMap and then GetById. No member of the class
 * changes the list after it is built.
 */
namespace IxvoNo.DataManager;

public static class DataPackageRegistry
{
    /// <summary>Language pack language codes with their full names and estimated sizes.</summary>
    private static readonly (string LangCode, string Name, long Size)[] LangPackLanguages =
    [
        ("af", "Afrikaans", 5_000_000), ("ar", "Arabic", 15_000_000), ("bg", "Bulgarian", 10_000_000),
        ("ca", "Catalan", 8_000_000), ("cs", "Czech", 8_000_000), ("da", "Danish", 10_000_000),
        ("de", "German", 15_000_000), ("el", "Greek", 12_000_000), ("en", "English", 25_000_000),
        ("es", "Spanish", 15_000_000), ("et", "Estonian", 8_000_000), ("eu", "Basque", 8_000_000),
        ("fa", "Persian", 10_000_000), ("fi", "Finnish", 12_000_000), ("fr", "French", 15_000_000),
        ("ga", "Irish", 6_000_000), ("gl", "Galician", 6_000_000), ("he", "Hebrew", 10_000_000),
        ("hi", "Hindi", 8_000_000), ("hr", "Croatian", 10_000_000), ("hu", "Hungarian", 10_000_000),
        ("hy", "Armenian", 8_000_000), ("id", "Indonesian", 10_000_000), ("is", "Icelandic", 8_000_000),
        ("it", "Italian", 15_000_000), ("ja", "Japanese", 30_000_000), ("ka", "Georgian", 6_000_000),
        ("kk", "Kazakh", 5_000_000), ("ko", "Korean", 12_000_000), ("la", "Latin", 8_000_000),
        ("lt", "Lithuanian", 8_000_000), ("lv", "Latvian", 8_000_000), ("mk", "Macedonian", 5_000_000),
        ("mn", "Mongolian", 5_000_000), ("ms", "Malay", 8_000_000), ("nb", "Norwegian Bokmål", 10_000_000),
        ("ne", "Nepali", 5_000_000), ("nl", "Dutch", 12_000_000), ("nn", "Norwegian Nynorsk", 8_000_000),
        ("no", "Norwegian", 10_000_000), ("pl", "Polish", 12_000_000), ("pt", "Portuguese", 12_000_000),
        ("ro", "Romanian", 10_000_000), ("ru", "Russian", 15_000_000), ("sk", "Slovak", 10_000_000),
        ("sl", "Slovenian", 8_000_000), ("sq", "Albanian", 6_000_000), ("sr", "Serbian", 8_000_000),
        ("sv", "Swedish", 10_000_000), ("sw", "Swahili", 5_000_000), ("ta", "Tamil", 5_000_000),
        ("te", "Telugu", 5_000_000), ("th", "Thai", 8_000_000), ("tr", "Turkish", 10_000_000),
        ("uk", "Ukrainian", 10_000_000), ("vi", "Vietnamese", 10_000_000), ("zh", "Chinese", 35_000_000),
    ];

    /// <summary>
    /// Static initializers run in textual order, so LangPackLanguages is already filled when
    /// BuildPackages runs here. Moving this field above that array would make the loop read a null
    /// array and fail type initialization. DataPackageManager.GetAvailablePackages returns this
    /// same list instance.
    /// </summary>
    public static readonly IReadOnlyList<DataPackageInfo> Packages = BuildPackages();

    /// <summary>
    /// The method is private and its only caller is the Packages initializer, so the list is built
    /// once.
    /// </summary>
    private static List<DataPackageInfo> BuildPackages()
    {
        // Packages keeps this insertion order, so listings show the hand-written packages before
        // the language packs.
        var packages = new List<DataPackageInfo>();
        // Every entry passes its arguments in the same order as the language-pack loop below: id,
        // display name, description, estimated size, tags and language codes. This entry is the
        // target of two feature keys, pos-tagging and sentence-detection.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.OpenNlp25",
            "OpenNLP 2.5 UD Models",
            "Sentence detection, tokenization, and POS tagging for 36 languages using Universal Dependencies models.",
            50_000_000,
            ["pos", "sentence", "tokenizer"],
            ["en", "zh", "ja", "ko", "ar", "fr", "de", "es", "pt", "ru", "it", "nl"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.WordNet",
            "WordNet 3.0",
            "English WordNet 3.0 dictionary with synonyms, definitions, and usage examples.",
            30_000_000,
            ["dictionary", "wordnet", "synonyms"],
            ["en"]));
        // WordNet, Webster and CcDict.EnEn each list only en, yet they have separate ids, feature
        // keys and marker files, so installing one says nothing about the others.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Webster",
            "Webster 1913 Dictionary",
            "Webster's Unabridged Dictionary (1913) — English definitions, etymologies, and usage examples.",
            45_000_000,
            ["dictionary", "webster"],
            ["en"]));
        // In these dictionary entries the code order follows the direction in the display name:
        // CeDict, Chinese-English, lists zh then en, while CcDict.EnZh lists en then zh.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CeDict",
            "CC-CEDICT Chinese-English",
            "CC-CEDICT community-maintained Chinese-English dictionary with pinyin and definitions.",
            11_000_000,
            ["dictionary", "cedict"],
            ["zh", "en"]));
        // The five CcDict entries share the tags dictionary and cc-dict and differ only by
        // direction. Each has its own feature key of the form dictionary-cc-dict-xx-yy, so EnJa is
        // found through dictionary-cc-dict-en-ja.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CcDict.EnEn",
            "Concise English Dictionary",
            "Concise English monolingual dictionary.",
            39_000_000,
            ["dictionary", "cc-dict"],
            ["en"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CcDict.EnJa",
            "Concise English-Japanese Dictionary",
            "Concise English-Japanese bilingual dictionary.",
            7_000_000,
            ["dictionary", "cc-dict"],
            ["en", "ja"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CcDict.EnZh",
            "Concise English-Chinese Dictionary",
            "Concise English-Chinese bilingual dictionary.",
            68_000_000,
            ["dictionary", "cc-dict"],
            ["en", "zh"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CcDict.ZhEn",
            "Concise Chinese-English Dictionary",
            "Concise Chinese-English bilingual dictionary.",
            42_000_000,
            ["dictionary", "cc-dict"],
            ["zh", "en"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.CcDict.ZhZh",
            "Concise Chinese Dictionary",
            "Concise Chinese monolingual dictionary.",
            45_000_000,
            ["dictionary", "cc-dict"],
            ["zh"]));
        // Lexicons has no key in FeaturePackageMap, so GetRequiredPackages never returns it; it is
        // reached only through Packages or GetById.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Lexicons",
            "DradaLia Lexicon Databases",
            "Internal lexicon databases — English-Chinese definitions, inflections, word relations, and mnemonics.",
            50_000_000,
            ["dictionary", "lexicon"],
            ["en", "zh"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Jieba",
            "Chinese Segmentation Data",
            "Jieba word segmentation dictionaries, IDF data, and stopwords for Chinese text processing.",
            15_000_000,
            ["chinese", "segmentation", "jieba"],
            ["zh"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.NMeCab",
            "Japanese MeCab Dictionary",
            "IPAdic dictionary for Japanese morphological analysis via MeCab.",
            14_000_000,
            ["japanese", "morphology", "mecab"],
            ["ja"]));
        // The two OpenNLP entries are reached by different keys: language-detection maps here, to
        // IxvoNo.Data.OpenNlp, whereas pos-tagging and sentence-detection map to
        // IxvoNo.Data.OpenNlp25.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.OpenNlp",
            "OpenNLP 1.x + Language Detection",
            "Legacy OpenNLP models and NTextCat language detection profiles.",
            20_000_000,
            ["language-detection", "opennlp"],
            ["en", "zh", "ja", "ko", "fr", "de", "es"]));
        // At 1_500_000_000 this is the largest estimate in the registry, thirty times the
        // 50_000_000 of OpenNlp25. Like Lexicons, it has no feature key.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Onnx",
            "ONNX Transformer Models",
            "Neural transformer models (BERT, RoBERTa) for high-accuracy POS tagging across 30+ languages.",
            1_500_000_000,
            ["onnx", "transformer", "pos"],
            ["ja", "zh", "ko", "ar", "en", "fr", "de", "es"]));
        // The OMW block starts here. Each id ends in a three-letter suffix, and its feature key is
        // dictionary-omw- followed by that suffix in lower case, so Omw.Eng is found through
        // dictionary-omw-eng.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Eng",
            "OMW English",
            "Open Multilingual Wordnet — English (Princeton WordNet).",
            6_000_000,
            ["omw", "dictionary"],
            ["en"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Cmn",
            "OMW Chinese",
            "Open Multilingual Wordnet — Chinese (Simplified + Traditional).",
            3_000_000,
            ["omw", "dictionary"],
            ["zh"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Fra",
            "OMW French",
            "Open Multilingual Wordnet — French.",
            2_000_000,
            ["omw", "dictionary"],
            ["fr"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Jpn",
            "OMW Japanese",
            "Open Multilingual Wordnet — Japanese.",
            4_000_000,
            ["omw", "dictionary"],
            ["ja"]));
        // After the four leading entries Eng, Cmn, Fra and Jpn, the OMW entries run alphabetically
        // by suffix from Als to Tha, with Cldr and Wikt last.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Als",
            "OMW Albanian",
            "Open Multilingual Wordnet — Albanian.",
            1_000_000,
            ["omw", "dictionary"],
            ["sq"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Arb",
            "OMW Arabic",
            "Open Multilingual Wordnet — Arabic.",
            2_000_000,
            ["omw", "dictionary"],
            ["ar"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Bul",
            "OMW Bulgarian",
            "Open Multilingual Wordnet — Bulgarian.",
            2_000_000,
            ["omw", "dictionary"],
            ["bg"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Dan",
            "OMW Danish",
            "Open Multilingual Wordnet — Danish.",
            2_000_000,
            ["omw", "dictionary"],
            ["da"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Ell",
            "OMW Greek",
            "Open Multilingual Wordnet — Greek.",
            2_000_000,
            ["omw", "dictionary"],
            ["el"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Fas",
            "OMW Persian",
            "Open Multilingual Wordnet — Persian.",
            1_000_000,
            ["omw", "dictionary"],
            ["fa"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Fin",
            "OMW Finnish",
            "Open Multilingual Wordnet — Finnish.",
            2_000_000,
            ["omw", "dictionary"],
            ["fi"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Heb",
            "OMW Hebrew",
            "Open Multilingual Wordnet — Hebrew.",
            1_000_000,
            ["omw", "dictionary"],
            ["he"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Hrv",
            "OMW Croatian",
            "Open Multilingual Wordnet — Croatian.",
            1_000_000,
            ["omw", "dictionary"],
            ["hr"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Isl",
            "OMW Icelandic",
            "Open Multilingual Wordnet — Icelandic.",
            1_000_000,
            ["omw", "dictionary"],
            ["is"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Ita",
            "OMW Italian",
            "Open Multilingual Wordnet — Italian.",
            3_000_000,
            ["omw", "dictionary"],
            ["it"]));
        // One package can cover several codes. Msa lists ms and id, while IxvoNo.LangPack.ms and
        // IxvoNo.LangPack.id remain separate language-pack entries.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Msa",
            "OMW Malay/Indonesian",
            "Open Multilingual Wordnet — Malay and Indonesian.",
            2_000_000,
            ["omw", "dictionary"],
            ["ms", "id"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Nld",
            "OMW Dutch",
            "Open Multilingual Wordnet — Dutch.",
            2_000_000,
            ["omw", "dictionary"],
            ["nl"]));
        // Nor lists no, nb and nn, the same three Norwegian codes that each get their own language
        // pack below.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Nor",
            "OMW Norwegian",
            "Open Multilingual Wordnet — Norwegian (Bokmål + Nynorsk).",
            2_000_000,
            ["omw", "dictionary"],
            ["no", "nb", "nn"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Pol",
            "OMW Polish",
            "Open Multilingual Wordnet — Polish.",
            2_000_000,
            ["omw", "dictionary"],
            ["pl"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Por",
            "OMW Portuguese",
            "Open Multilingual Wordnet — Portuguese.",
            2_000_000,
            ["omw", "dictionary"],
            ["pt"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Ron",
            "OMW Romanian",
            "Open Multilingual Wordnet — Romanian.",
            1_000_000,
            ["omw", "dictionary"],
            ["ro"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Slk",
            "OMW Slovak/Lithuanian",
            "Open Multilingual Wordnet — Slovak and Lithuanian.",
            2_000_000,
            ["omw", "dictionary"],
            ["sk", "lt"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Slv",
            "OMW Slovenian",
            "Open Multilingual Wordnet — Slovenian.",
            1_000_000,
            ["omw", "dictionary"],
            ["sl"]));
        // With es, ca, eu and gl, Spa carries the most codes of any OMW entry.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Spa",
            "OMW Spanish",
            "Open Multilingual Wordnet — Spanish, Catalan, Basque, Galician.",
            3_000_000,
            ["omw", "dictionary"],
            ["es", "ca", "eu", "gl"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Swe",
            "OMW Swedish",
            "Open Multilingual Wordnet — Swedish.",
            1_000_000,
            ["omw", "dictionary"],
            ["sv"]));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Tha",
            "OMW Thai",
            "Open Multilingual Wordnet — Thai.",
            2_000_000,
            ["omw", "dictionary"],
            ["th"]));
        // Cldr and the Wikt entry after it are the only entries with an empty language-code list,
        // so a search over language codes would find neither. They are reached by id or through
        // the keys dictionary-omw-cldr and dictionary-omw-wikt.
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Cldr",
            "OMW CLDR Locale Names",
            "Open Multilingual Wordnet — CLDR locale names for 122 languages.",
            5_000_000,
            ["omw", "dictionary", "cldr"],
            []));
        packages.Add(new DataPackageInfo(
            "IxvoNo.Data.Omw.Wikt",
            "OMW Wiktionary",
            "Open Multilingual Wordnet — Wiktionary data for 1070 languages.",
            25_000_000,
            ["omw", "dictionary", "wiktionary"],
            []));

        // Language pack bundles — one per language that has any data
        foreach (var (langCode, langName, estimatedSize) in LangPackLanguages)
        {
            // The id is derived from the language code, so "de" gives "IxvoNo.LangPack.de" and "nb"
            // gives "IxvoNo.LangPack.nb". The size comes from the estimate in LangPackLanguages and
            // the only tag is "langpack". Each pack lists exactly one language code, its own. None
            // of these ids appears in FeaturePackageMap, so they are found only through Packages
            // or GetById.
            packages.Add(new DataPackageInfo(
                $"IxvoNo.LangPack.{langCode}",
                $"LangPack: {langName}",
                $"Language pack for {langName} — includes Hunspell, UD models, OpenNLP, OMW, and CC dictionaries as available.",
                estimatedSize,
                ["langpack"],
                [langCode]));
        }

        // Every id in the returned list is distinct, so GetById's first-match rule never has to
        // choose between two entries.
        return packages;
    }

    /// <summary>
    /// Matches ignoring case, so "ixvono.data.wordnet" finds the WordNet entry; returns null for an
    /// unknown or null-free but unmatched id.
    /// </summary>
    public static DataPackageInfo? GetById(string packageId)
        => Packages.FirstOrDefault(p => p.PackageId.Equals(packageId, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Maps library feature keys to the data package(s) they require.
    /// </summary>
    public static IReadOnlyList<DataPackageInfo> GetRequiredPackages(string featureKey)
    {
        // The dictionary uses the default ordinal, case-sensitive comparer, so pos-tagging matches
        // but POS-Tagging does not and yields an empty list. A null key makes TryGetValue throw
        // ArgumentNullException.
        if (FeaturePackageMap.TryGetValue(featureKey, out var packageId))
        {
            // The map stores only ids, so each hit is resolved through GetById. For example,
            // dictionary-omw-fra yields a one-element list holding IxvoNo.Data.Omw.Fra. A mapped
            // id with no registry entry gives an empty list instead of an exception.
            var pkg = GetById(packageId);
            return pkg is not null ? [pkg] : [];
        }
        // An unknown feature key also gives an empty list, so callers cannot tell an unmapped key
        // from a mapped id that has no entry.
        return [];
    }

    /// <summary>
    /// The map has 41 keys pointing at 40 packages, because OpenNlp25 is the target of two keys.
    /// Each key names exactly one id, which is why GetRequiredPackages returns at most one package.
    /// The field is declared after Packages and so is initialized later, which means BuildPackages
    /// must not read it; only GetRequiredPackages uses it, at call time.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, string> FeaturePackageMap = new Dictionary<string, string>
    {
        ["pos-tagging"] = "IxvoNo.Data.OpenNlp25",
        ["sentence-detection"] = "IxvoNo.Data.OpenNlp25",
        ["dictionary-wordnet"] = "IxvoNo.Data.WordNet",
        ["dictionary-webster"] = "IxvoNo.Data.Webster",
        ["dictionary-cedict"] = "IxvoNo.Data.CeDict",
        ["dictionary-cc-dict-en-en"] = "IxvoNo.Data.CcDict.EnEn",
        ["dictionary-cc-dict-en-ja"] = "IxvoNo.Data.CcDict.EnJa",
        ["dictionary-cc-dict-en-zh"] = "IxvoNo.Data.CcDict.EnZh",
        ["dictionary-cc-dict-zh-en"] = "IxvoNo.Data.CcDict.ZhEn",
        ["dictionary-cc-dict-zh-zh"] = "IxvoNo.Data.CcDict.ZhZh",
        ["language-detection"] = "IxvoNo.Data.OpenNlp",
        ["chinese-segmentation"] = "IxvoNo.Data.Jieba",
        ["japanese-morphology"] = "IxvoNo.Data.NMeCab",
        ["dictionary-omw-eng"] = "IxvoNo.Data.Omw.Eng",
        ["dictionary-omw-cmn"] = "IxvoNo.Data.Omw.Cmn",
        ["dictionary-omw-fra"] = "IxvoNo.Data.Omw.Fra",
        ["dictionary-omw-jpn"] = "IxvoNo.Data.Omw.Jpn",
        ["dictionary-omw-als"] = "IxvoNo.Data.Omw.Als",
        ["dictionary-omw-arb"] = "IxvoNo.Data.Omw.Arb",
        ["dictionary-omw-bul"] = "IxvoNo.Data.Omw.Bul",
        ["dictionary-omw-dan"] = "IxvoNo.Data.Omw.Dan",
        ["dictionary-omw-ell"] = "IxvoNo.Data.Omw.Ell",
        ["dictionary-omw-fas"] = "IxvoNo.Data.Omw.Fas",
        ["dictionary-omw-fin"] = "IxvoNo.Data.Omw.Fin",
        ["dictionary-omw-heb"] = "IxvoNo.Data.Omw.Heb",
        ["dictionary-omw-hrv"] = "IxvoNo.Data.Omw.Hrv",
        ["dictionary-omw-isl"] = "IxvoNo.Data.Omw.Isl",
        ["dictionary-omw-ita"] = "IxvoNo.Data.Omw.Ita",
        ["dictionary-omw-msa"] = "IxvoNo.Data.Omw.Msa",
        ["dictionary-omw-nld"] = "IxvoNo.Data.Omw.Nld",
        ["dictionary-omw-nor"] = "IxvoNo.Data.Omw.Nor",
        ["dictionary-omw-pol"] = "IxvoNo.Data.Omw.Pol",
        ["dictionary-omw-por"] = "IxvoNo.Data.Omw.Por",
        ["dictionary-omw-ron"] = "IxvoNo.Data.Omw.Ron",
        ["dictionary-omw-slk"] = "IxvoNo.Data.Omw.Slk",
        ["dictionary-omw-slv"] = "IxvoNo.Data.Omw.Slv",
        ["dictionary-omw-spa"] = "IxvoNo.Data.Omw.Spa",
        ["dictionary-omw-swe"] = "IxvoNo.Data.Omw.Swe",
        ["dictionary-omw-tha"] = "IxvoNo.Data.Omw.Tha",
        ["dictionary-omw-cldr"] = "IxvoNo.Data.Omw.Cldr",
        ["dictionary-omw-wikt"] = "IxvoNo.Data.Omw.Wikt",
    };
}
