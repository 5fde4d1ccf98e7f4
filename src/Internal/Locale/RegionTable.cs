/*
 * Maps two-letter region codes to a default language code and to display names of the region in
 * several languages, all held in one static dictionary. GetEntry normalises the caller's code and
 * looks it up. GetDefaultLang and GetRegionName both go through GetEntry, so they treat blank,
 * padded or differently cased input the same way. GetRegionName passes the entry's name map to
 * LangTable.FindLangName to choose a name for the requested language. When no entry or no name is
 * found, it returns the caller's own string. The table is built once and only read afterwards, so
 * callers need not initialise anything or call in any order.
 */
namespace IxvoNo.Internal.Locale;

/// <summary>
/// ISO 3166-1 alpha-2 区域码与语言码的映射表。
/// </summary>
internal static class RegionTable
{
    /// <summary>
    /// Built once when the class is first used, then only read by GetEntry. The OrdinalIgnoreCase
    /// comparer makes key matching ignore letter case, so "cn", "Cn" and "CN" all reach the same
    /// entry. Entries are added through the indexer form ["XX"] = ..., which assigns rather than
    /// adds. A repeated key would therefore replace the earlier entry without any error at
    /// start-up, so a new region needs a key not already present. Lookup goes by the key alone and
    /// never reads Code. Keep the two equal, because callers that receive an entry see Code, not
    /// the key it was found under. Each LangNames map holds "en", "zh" and "zh-Hant" names, and
    /// many add a name under the region's own language code, such as "de" for AT or "nl", "fr" and
    /// "de" for BE. GetRegionName hands that map to LangTable.FindLangName, so a region without a
    /// native-language key only offers its English and Chinese names there.
    /// </summary>
    private static readonly Dictionary<string, RegionTableEntry> Entries =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["AF"] = new()
            {
                Code = "AF",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Afghanistan", ["zh"] = "阿富汗", ["zh-Hant"] = "阿富汗"},
            },
            ["AX"] = new()
            {
                Code = "AX",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Åland Islands", ["zh"] = "奥兰群岛", ["zh-Hant"] = "奧蘭群島"},
            },
            ["AL"] = new()
            {
                Code = "AL",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Albania", ["zh"] = "阿尔巴尼亚", ["zh-Hant"] = "阿爾巴尼亞"},
            },
            ["DZ"] = new()
            {
                Code = "DZ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Algeria", ["zh"] = "阿尔及利亚", ["zh-Hant"] = "阿爾及利亞"},
            },
            ["AS"] = new()
            {
                Code = "AS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "American Samoa", ["zh"] = "美属萨摩亚", ["zh-Hant"] = "美屬薩摩亞"},
            },
            ["AD"] = new()
            {
                Code = "AD",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Andorra", ["zh"] = "安道尔", ["zh-Hant"] = "安道爾"},
            },
            ["AO"] = new()
            {
                Code = "AO",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Angola", ["zh"] = "安哥拉", ["zh-Hant"] = "安哥拉"},
            },
            ["AI"] = new()
            {
                Code = "AI",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Anguilla", ["zh"] = "安圭拉", ["zh-Hant"] = "安圭拉"},
            },
            ["AQ"] = new()
            {
                Code = "AQ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Antarctica", ["zh"] = "南极洲", ["zh-Hant"] = "南極洲"},
            },
            ["AG"] = new()
            {
                Code = "AG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Antigua and Barbuda", ["zh"] = "安提瓜和巴布达", ["zh-Hant"] = "安提瓜和巴布達"},
            },
            ["AR"] = new()
            {
                Code = "AR",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Argentina", ["zh"] = "阿根廷", ["zh-Hant"] = "阿根廷", ["es"] = "Argentina"},
            },
            ["AM"] = new()
            {
                Code = "AM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Armenia", ["zh"] = "亚美尼亚", ["zh-Hant"] = "亞美尼亞"},
            },
            ["AW"] = new()
            {
                Code = "AW",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Aruba", ["zh"] = "阿鲁巴", ["zh-Hant"] = "阿魯巴"},
            },
            ["AU"] = new()
            {
                Code = "AU",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Australia", ["zh"] = "澳大利亚", ["zh-Hant"] = "澳大利亞"},
            },
            ["AT"] = new()
            {
                Code = "AT",
                DefaultLang = "de",
                LangNames = new() { ["en"] = "Austria", ["zh"] = "奥地利", ["zh-Hant"] = "奧地利", ["de"] = "Österreich"},
            },
            ["AZ"] = new()
            {
                Code = "AZ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Azerbaijan", ["zh"] = "阿塞拜疆", ["zh-Hant"] = "阿塞拜疆"},
            },
            ["BS"] = new()
            {
                Code = "BS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Bahamas", ["zh"] = "巴哈马", ["zh-Hant"] = "巴哈馬"},
            },
            ["BH"] = new()
            {
                Code = "BH",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Bahrain", ["zh"] = "巴林", ["zh-Hant"] = "巴林"},
            },
            ["BD"] = new()
            {
                Code = "BD",
                DefaultLang = "bn",
                LangNames = new() { ["en"] = "Bangladesh", ["zh"] = "孟加拉国", ["zh-Hant"] = "孟加拉", ["bn"] = "বাংলাদেশ", },
            },
            ["BB"] = new()
            {
                Code = "BB",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Barbados", ["zh"] = "巴巴多斯", ["zh-Hant"] = "巴巴多斯"},
            },
            ["BY"] = new()
            {
                Code = "BY",
                DefaultLang = "ru",
                LangNames = new() { ["en"] = "Belarus", ["zh"] = "白俄罗斯", ["zh-Hant"] = "白俄羅斯", ["ru"] = "Беларусь"},
            },
            ["BE"] = new()
            {
                Code = "BE",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Belgium", ["zh"] = "比利时", ["zh-Hant"] = "比利時", ["nl"] = "België", ["fr"] = "Belgique", ["de"] = "Belgien"},
            },
            ["BZ"] = new()
            {
                Code = "BZ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Belize", ["zh"] = "伯利兹", ["zh-Hant"] = "伯利茲"},
            },
            ["BJ"] = new()
            {
                Code = "BJ",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Benin", ["zh"] = "贝宁", ["zh-Hant"] = "貝寧", ["fr"] = "Bénin"},
            },
            ["BM"] = new()
            {
                Code = "BM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Bermuda", ["zh"] = "百慕大", ["zh-Hant"] = "百慕大"},
            },
            ["BT"] = new()
            {
                Code = "BT",
                DefaultLang = "dz",
                LangNames = new() { ["en"] = "Bhutan", ["zh"] = "不丹", ["zh-Hant"] = "不丹", ["dz"] = "འབྲུག", },
            },
            ["BO"] = new()
            {
                Code = "BO",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Bolivia", ["zh"] = "玻利维亚", ["zh-Hant"] = "玻利維亞", ["es"] = "Bolivia"},
            },
            ["BQ"] = new()
            {
                Code = "BQ",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Bonaire, Sint Eustatius and Saba", ["zh"] = "博内尔、圣尤斯特歇斯和萨巴", ["zh-Hant"] = "博內爾、聖尤斯特歇斯和薩巴", ["nl"] = "Bonaire, Sint Eustatius en Saba"},
            },
            ["BA"] = new()
            {
                Code = "BA",
                DefaultLang = "bs",
                LangNames = new() { ["en"] = "Bosnia and Herzegovina", ["zh"] = "波斯尼亚和黑塞哥维那", ["zh-Hant"] = "波士尼亞和赫塞哥維納", ["bs"] = "Bosna i Hercegovina"},
            },
            ["BW"] = new()
            {
                Code = "BW",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Botswana", ["zh"] = "博茨瓦纳", ["zh-Hant"] = "波札那"},
            },
            ["BV"] = new()
            {
                Code = "BV",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Bouvet Island", ["zh"] = "布维岛", ["zh-Hant"] = "布維島"},
            },
            ["BR"] = new()
            {
                Code = "BR",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Brazil", ["zh"] = "巴西", ["zh-Hant"] = "巴西", ["pt"] = "Brasil"},
            },
            ["IO"] = new()
            {
                Code = "IO",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "British Indian Ocean Territory", ["zh"] = "英属印度洋领地", ["zh-Hant"] = "英屬印度洋領地"},
            },
            ["BN"] = new()
            {
                Code = "BN",
                DefaultLang = "ms",
                LangNames = new() { ["en"] = "Brunei Darussalam", ["zh"] = "文莱", ["zh-Hant"] = "文萊", ["ms"] = "Brunei"},
            },
            ["BG"] = new()
            {
                Code = "BG",
                DefaultLang = "bg",
                LangNames = new() { ["en"] = "Bulgaria", ["zh"] = "保加利亚", ["zh-Hant"] = "保加利亞", ["bg"] = "България"},
            },
            ["BF"] = new()
            {
                Code = "BF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Burkina Faso", ["zh"] = "布基纳法索", ["zh-Hant"] = "布基納法索", ["fr"] = "Burkina Faso"},
            },
            ["BI"] = new()
            {
                Code = "BI",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Burundi", ["zh"] = "布隆迪", ["zh-Hant"] = "布隆迪", ["fr"] = "Burundi"},
            },
            ["CV"] = new()
            {
                Code = "CV",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Cabo Verde", ["zh"] = "佛得角", ["zh-Hant"] = "佛得角", ["pt"] = "Cabo Verde"},
            },
            ["KH"] = new()
            {
                Code = "KH",
                DefaultLang = "km",
                LangNames = new() { ["en"] = "Cambodia", ["zh"] = "柬埔寨", ["zh-Hant"] = "柬埔寨", ["km"] = "កម្ពុជា", },
            },
            ["CM"] = new()
            {
                Code = "CM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Cameroon", ["zh"] = "喀麦隆", ["zh-Hant"] = "喀麥隆"},
            },
            ["CA"] = new()
            {
                Code = "CA",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Canada", ["zh"] = "加拿大", ["zh-Hant"] = "加拿大", ["fr"] = "Canada"},
            },
            ["KY"] = new()
            {
                Code = "KY",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Cayman Islands", ["zh"] = "开曼群岛", ["zh-Hant"] = "開曼群島"},
            },
            ["CF"] = new()
            {
                Code = "CF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Central African Republic", ["zh"] = "中非共和国", ["zh-Hant"] = "中非共和國", ["fr"] = "République centrafricaine"},
            },
            ["TD"] = new()
            {
                Code = "TD",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Chad", ["zh"] = "乍得", ["zh-Hant"] = "乍得", ["fr"] = "Tchad"},
            },
            ["CL"] = new()
            {
                Code = "CL",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Chile", ["zh"] = "智利", ["zh-Hant"] = "智利", ["es"] = "Chile"},
            },
            ["CN"] = new()
            {
                Code = "CN",
                DefaultLang = "zh",
                LangNames = new() { ["en"] = "China", ["zh"] = "中国", ["zh-Hant"] = "中國"},
            },
            ["CX"] = new()
            {
                Code = "CX",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Christmas Island", ["zh"] = "圣诞岛", ["zh-Hant"] = "聖誕島"},
            },
            ["CC"] = new()
            {
                Code = "CC",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Cocos (Keeling) Islands", ["zh"] = "科科斯群岛", ["zh-Hant"] = "科科斯群島"},
            },
            ["CO"] = new()
            {
                Code = "CO",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Colombia", ["zh"] = "哥伦比亚", ["zh-Hant"] = "哥倫比亞", ["es"] = "Colombia"},
            },
            ["KM"] = new()
            {
                Code = "KM",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Comoros", ["zh"] = "科摩罗", ["zh-Hant"] = "科摩羅", ["fr"] = "Comores"},
            },
            ["CD"] = new()
            {
                Code = "CD",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Democratic Republic of the Congo", ["zh"] = "刚果民主共和国", ["zh-Hant"] = "剛果民主共和國", ["fr"] = "République démocratique du Congo"},
            },
            ["CG"] = new()
            {
                Code = "CG",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Republic of the Congo", ["zh"] = "刚果共和国", ["zh-Hant"] = "剛果共和國", ["fr"] = "Congo"},
            },
            ["CK"] = new()
            {
                Code = "CK",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Cook Islands", ["zh"] = "库克群岛", ["zh-Hant"] = "庫克群島"},
            },
            ["CR"] = new()
            {
                Code = "CR",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Costa Rica", ["zh"] = "哥斯达黎加", ["zh-Hant"] = "哥斯達黎加", ["es"] = "Costa Rica"},
            },
            ["CI"] = new()
            {
                Code = "CI",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Côte d'Ivoire", ["zh"] = "科特迪瓦", ["zh-Hant"] = "象牙海岸", ["fr"] = "Côte d'Ivoire"},
            },
            ["HR"] = new()
            {
                Code = "HR",
                DefaultLang = "hr",
                LangNames = new() { ["en"] = "Croatia", ["zh"] = "克罗地亚", ["zh-Hant"] = "克羅地亞", ["hr"] = "Hrvatska"},
            },
            ["CU"] = new()
            {
                Code = "CU",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Cuba", ["zh"] = "古巴", ["zh-Hant"] = "古巴", ["es"] = "Cuba"},
            },
            ["CW"] = new()
            {
                Code = "CW",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Curaçao", ["zh"] = "库拉索", ["zh-Hant"] = "庫拉索", ["nl"] = "Curaçao"},
            },
            ["CY"] = new()
            {
                Code = "CY",
                DefaultLang = "el",
                LangNames = new() { ["en"] = "Cyprus", ["zh"] = "塞浦路斯", ["zh-Hant"] = "塞普勒斯", ["el"] = "Κύπρος"},
            },
            ["CZ"] = new()
            {
                Code = "CZ",
                DefaultLang = "cs",
                LangNames = new() { ["en"] = "Czechia", ["zh"] = "捷克", ["zh-Hant"] = "捷克", ["cs"] = "Česko"},
            },
            ["DK"] = new()
            {
                Code = "DK",
                DefaultLang = "da",
                LangNames = new() { ["en"] = "Denmark", ["zh"] = "丹麦", ["zh-Hant"] = "丹麥", ["da"] = "Danmark"},
            },
            ["DJ"] = new()
            {
                Code = "DJ",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Djibouti", ["zh"] = "吉布提", ["zh-Hant"] = "吉布提", ["fr"] = "Djibouti"},
            },
            ["DM"] = new()
            {
                Code = "DM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Dominica", ["zh"] = "多米尼加", ["zh-Hant"] = "多米尼加"},
            },
            ["DO"] = new()
            {
                Code = "DO",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Dominican Republic", ["zh"] = "多米尼加共和国", ["zh-Hant"] = "多明尼加共和國", ["es"] = "República Dominicana"},
            },
            ["EC"] = new()
            {
                Code = "EC",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Ecuador", ["zh"] = "厄瓜多尔", ["zh-Hant"] = "厄瓜多爾", ["es"] = "Ecuador"},
            },
            ["EG"] = new()
            {
                Code = "EG",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Egypt", ["zh"] = "埃及", ["zh-Hant"] = "埃及", ["ar"] = "مصر"},
            },
            ["SV"] = new()
            {
                Code = "SV",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "El Salvador", ["zh"] = "萨尔瓦多", ["zh-Hant"] = "薩爾瓦多", ["es"] = "El Salvador"},
            },
            ["GQ"] = new()
            {
                Code = "GQ",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Equatorial Guinea", ["zh"] = "赤道几内亚", ["zh-Hant"] = "赤道幾內亞", ["es"] = "Guinea Ecuatorial"},
            },
            ["ER"] = new()
            {
                Code = "ER",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Eritrea", ["zh"] = "厄立特里亚", ["zh-Hant"] = "厄立特里亞"},
            },
            ["EE"] = new()
            {
                Code = "EE",
                DefaultLang = "et",
                LangNames = new() { ["en"] = "Estonia", ["zh"] = "爱沙尼亚", ["zh-Hant"] = "愛沙尼亞", ["et"] = "Eesti"},
            },
            ["SZ"] = new()
            {
                Code = "SZ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Eswatini", ["zh"] = "斯威士兰", ["zh-Hant"] = "史瓦濟蘭"},
            },
            ["ET"] = new()
            {
                Code = "ET",
                DefaultLang = "am",
                LangNames = new() { ["en"] = "Ethiopia", ["zh"] = "埃塞俄比亚", ["zh-Hant"] = "埃塞俄比亞", ["am"] = "ኢትዮጵያ", },
            },
            ["FK"] = new()
            {
                Code = "FK",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Falkland Islands", ["zh"] = "福克兰群岛", ["zh-Hant"] = "福克蘭群島"},
            },
            ["FO"] = new()
            {
                Code = "FO",
                DefaultLang = "fo",
                LangNames = new() { ["en"] = "Faroe Islands", ["zh"] = "法罗群岛", ["zh-Hant"] = "法羅群島", ["fo"] = "Føroyar"},
            },
            ["FJ"] = new()
            {
                Code = "FJ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Fiji", ["zh"] = "斐济", ["zh-Hant"] = "斐濟"},
            },
            ["FI"] = new()
            {
                Code = "FI",
                DefaultLang = "fi",
                LangNames = new() { ["en"] = "Finland", ["zh"] = "芬兰", ["zh-Hant"] = "芬蘭", ["fi"] = "Suomi"},
            },
            ["FR"] = new()
            {
                Code = "FR",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "France", ["zh"] = "法国", ["zh-Hant"] = "法國", ["fr"] = "France"},
            },
            ["GF"] = new()
            {
                Code = "GF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "French Guiana", ["zh"] = "法属圭亚那", ["zh-Hant"] = "法屬圭亞那", ["fr"] = "Guyane"},
            },
            ["PF"] = new()
            {
                Code = "PF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "French Polynesia", ["zh"] = "法属波利尼西亚", ["zh-Hant"] = "法屬玻里尼西亞", ["fr"] = "Polynésie française"},
            },
            ["TF"] = new()
            {
                Code = "TF",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "French Southern Territories", ["zh"] = "法属南部领地", ["zh-Hant"] = "法屬南部領土"},
            },
            ["GA"] = new()
            {
                Code = "GA",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Gabon", ["zh"] = "加蓬", ["zh-Hant"] = "加蓬", ["fr"] = "Gabon"},
            },
            ["GM"] = new()
            {
                Code = "GM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Gambia", ["zh"] = "冈比亚", ["zh-Hant"] = "岡比亞"},
            },
            ["GE"] = new()
            {
                Code = "GE",
                DefaultLang = "ka",
                LangNames = new() { ["en"] = "Georgia", ["zh"] = "格鲁吉亚", ["zh-Hant"] = "喬治亞", ["ka"] = "საქართველო", },
            },
            ["DE"] = new()
            {
                Code = "DE",
                DefaultLang = "de",
                LangNames = new() { ["en"] = "Germany", ["zh"] = "德国", ["zh-Hant"] = "德国", ["de"] = "Deutschland"},
            },
            ["GH"] = new()
            {
                Code = "GH",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Ghana", ["zh"] = "加纳", ["zh-Hant"] = "加納"},
            },
            ["GI"] = new()
            {
                Code = "GI",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Gibraltar", ["zh"] = "直布罗陀", ["zh-Hant"] = "直布羅陀"},
            },
            ["GR"] = new()
            {
                Code = "GR",
                DefaultLang = "el",
                LangNames = new() { ["en"] = "Greece", ["zh"] = "希腊", ["zh-Hant"] = "希臘", ["el"] = "Ελλάδα"},
            },
            ["GL"] = new()
            {
                Code = "GL",
                DefaultLang = "kl",
                LangNames = new() { ["en"] = "Greenland", ["zh"] = "格陵兰", ["zh-Hant"] = "格陵蘭", ["kl"] = "Kalaallit Nunaat"},
            },
            ["GD"] = new()
            {
                Code = "GD",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Grenada", ["zh"] = "格林纳达", ["zh-Hant"] = "格林納達"},
            },
            ["GP"] = new()
            {
                Code = "GP",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Guadeloupe", ["zh"] = "瓜德罗普", ["zh-Hant"] = "瓜德羅普", ["fr"] = "Guadeloupe"},
            },
            ["GU"] = new()
            {
                Code = "GU",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Guam", ["zh"] = "关岛", ["zh-Hant"] = "關島"},
            },
            ["GT"] = new()
            {
                Code = "GT",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Guatemala", ["zh"] = "危地马拉", ["zh-Hant"] = "危地馬拉", ["es"] = "Guatemala"},
            },
            ["GG"] = new()
            {
                Code = "GG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Guernsey", ["zh"] = "根西岛", ["zh-Hant"] = "根西島"},
            },
            ["GN"] = new()
            {
                Code = "GN",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Guinea", ["zh"] = "几内亚", ["zh-Hant"] = "幾內亞", ["fr"] = "Guinée"},
            },
            ["GW"] = new()
            {
                Code = "GW",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Guinea-Bissau", ["zh"] = "几内亚比绍", ["zh-Hant"] = "幾內亞比紹", ["pt"] = "Guiné-Bissau"},
            },
            ["GY"] = new()
            {
                Code = "GY",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Guyana", ["zh"] = "圭亚那", ["zh-Hant"] = "圭亞那"},
            },
            ["HT"] = new()
            {
                Code = "HT",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Haiti", ["zh"] = "海地", ["zh-Hant"] = "海地", ["fr"] = "Haïti"},
            },
            ["HM"] = new()
            {
                Code = "HM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Heard Island and McDonald Islands", ["zh"] = "赫德岛和麦克唐纳群岛", ["zh-Hant"] = "赫德島和麥克唐納群島"},
            },
            ["VA"] = new()
            {
                Code = "VA",
                DefaultLang = "it",
                LangNames = new() { ["en"] = "Vatican City", ["zh"] = "梵蒂冈", ["zh-Hant"] = "梵蒂岡", ["it"] = "Città del Vaticano"},
            },
            ["HN"] = new()
            {
                Code = "HN",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Honduras", ["zh"] = "洪都拉斯", ["zh-Hant"] = "洪都拉斯", ["es"] = "Honduras"},
            },
            ["HK"] = new()
            {
                Code = "HK",
                DefaultLang = "zh",
                LangNames = new() { ["en"] = "Hong Kong", ["zh"] = "香港", ["zh-Hant"] = "香港"},
            },
            ["HU"] = new()
            {
                Code = "HU",
                DefaultLang = "hu",
                LangNames = new() { ["en"] = "Hungary", ["zh"] = "匈牙利", ["zh-Hant"] = "匈牙利", ["hu"] = "Magyarország"},
            },
            ["IS"] = new()
            {
                Code = "IS",
                DefaultLang = "is",
                LangNames = new() { ["en"] = "Iceland", ["zh"] = "冰岛", ["zh-Hant"] = "冰島", ["is"] = "Ísland"},
            },
            ["IN"] = new()
            {
                Code = "IN",
                DefaultLang = "hi",
                LangNames = new() { ["en"] = "India", ["zh"] = "印度", ["zh-Hant"] = "印度", ["hi"] = "भारत"},
            },
            ["ID"] = new()
            {
                Code = "ID",
                DefaultLang = "id",
                LangNames = new() { ["en"] = "Indonesia", ["zh"] = "印度尼西亚", ["zh-Hant"] = "印度尼西亞", ["id"] = "Indonesia"},
            },
            ["IR"] = new()
            {
                Code = "IR",
                DefaultLang = "fa",
                LangNames = new() { ["en"] = "Iran", ["zh"] = "伊朗", ["zh-Hant"] = "伊朗", ["fa"] = "ایران", },
            },
            ["IQ"] = new()
            {
                Code = "IQ",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Iraq", ["zh"] = "伊拉克", ["zh-Hant"] = "伊拉克", ["ar"] = "العراق", },
            },
            ["IE"] = new()
            {
                Code = "IE",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Ireland", ["zh"] = "爱尔兰", ["zh-Hant"] = "愛爾蘭"},
            },
            ["IM"] = new()
            {
                Code = "IM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Isle of Man", ["zh"] = "马恩岛", ["zh-Hant"] = "馬恩島"},
            },
            ["IL"] = new()
            {
                Code = "IL",
                DefaultLang = "he",
                LangNames = new() { ["en"] = "Israel", ["zh"] = "以色列", ["zh-Hant"] = "以色列", ["he"] = "ישראל", },
            },
            ["IT"] = new()
            {
                Code = "IT",
                DefaultLang = "it",
                LangNames = new() { ["en"] = "Italy", ["zh"] = "意大利", ["zh-Hant"] = "義大利", ["it"] = "Italia"},
            },
            ["JM"] = new()
            {
                Code = "JM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Jamaica", ["zh"] = "牙买加", ["zh-Hant"] = "牙買加"},
            },
            ["JP"] = new()
            {
                Code = "JP",
                DefaultLang = "ja",
                LangNames = new() { ["en"] = "Japan", ["zh"] = "日本", ["zh-Hant"] = "日本", ["ja"] = "日本"},
            },
            ["JE"] = new()
            {
                Code = "JE",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Jersey", ["zh"] = "泽西岛", ["zh-Hant"] = "澤西島"},
            },
            ["JO"] = new()
            {
                Code = "JO",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Jordan", ["zh"] = "约旦", ["zh-Hant"] = "約旦", ["ar"] = "الأردن", },
            },
            ["KZ"] = new()
            {
                Code = "KZ",
                DefaultLang = "kk",
                LangNames = new() { ["en"] = "Kazakhstan", ["zh"] = "哈萨克斯坦", ["zh-Hant"] = "哈薩克斯坦", ["kk"] = "Қазақстан", },
            },
            ["KE"] = new()
            {
                Code = "KE",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Kenya", ["zh"] = "肯尼亚", ["zh-Hant"] = "肯亞"},
            },
            ["KI"] = new()
            {
                Code = "KI",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Kiribati", ["zh"] = "基里巴斯", ["zh-Hant"] = "基里巴斯"},
            },
            ["KP"] = new()
            {
                Code = "KP",
                DefaultLang = "ko",
                LangNames = new() { ["en"] = "North Korea", ["zh"] = "朝鲜", ["zh-Hant"] = "朝鮮", ["ko"] = "조선민주주의인민공화국", },
            },
            ["KR"] = new()
            {
                Code = "KR",
                DefaultLang = "ko",
                LangNames = new() { ["en"] = "South Korea", ["zh"] = "韩国", ["zh-Hant"] = "韓國", ["ko"] = "대한민국", },
            },
            ["KW"] = new()
            {
                Code = "KW",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Kuwait", ["zh"] = "科威特", ["zh-Hant"] = "科威特", ["ar"] = "الكويت", },
            },
            ["KG"] = new()
            {
                Code = "KG",
                DefaultLang = "ky",
                LangNames = new() { ["en"] = "Kyrgyzstan", ["zh"] = "吉尔吉斯斯坦", ["zh-Hant"] = "吉爾吉斯斯坦", ["ky"] = "Кыргызстан", },
            },
            ["LA"] = new()
            {
                Code = "LA",
                DefaultLang = "lo",
                LangNames = new() { ["en"] = "Laos", ["zh"] = "老挝", ["zh-Hant"] = "寮國", ["lo"] = "ສ.ປ.ປລາວ", },
            },
            ["LV"] = new()
            {
                Code = "LV",
                DefaultLang = "lv",
                LangNames = new() { ["en"] = "Latvia", ["zh"] = "拉脱维亚", ["zh-Hant"] = "拉脫維亞", ["lv"] = "Latvija"},
            },
            ["LB"] = new()
            {
                Code = "LB",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Lebanon", ["zh"] = "黎巴嫩", ["zh-Hant"] = "黎巴嫩", ["ar"] = "لبنان", },
            },
            ["LS"] = new()
            {
                Code = "LS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Lesotho", ["zh"] = "莱索托", ["zh-Hant"] = "賴索托"},
            },
            ["LR"] = new()
            {
                Code = "LR",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Liberia", ["zh"] = "利比里亚", ["zh-Hant"] = "利比里亞"},
            },
            ["LY"] = new()
            {
                Code = "LY",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Libya", ["zh"] = "利比亚", ["zh-Hant"] = "利比亞", ["ar"] = "ليبيا", },
            },
            ["LI"] = new()
            {
                Code = "LI",
                DefaultLang = "de",
                LangNames = new() { ["en"] = "Liechtenstein", ["zh"] = "列支敦士登", ["zh-Hant"] = "列支敦士登", ["de"] = "Liechtenstein"},
            },
            ["LT"] = new()
            {
                Code = "LT",
                DefaultLang = "lt",
                LangNames = new() { ["en"] = "Lithuania", ["zh"] = "立陶宛", ["zh-Hant"] = "立陶宛", ["lt"] = "Lietuva"},
            },
            ["LU"] = new()
            {
                Code = "LU",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Luxembourg", ["zh"] = "卢森堡", ["zh-Hant"] = "盧森堡", ["fr"] = "Luxembourg"},
            },
            ["MO"] = new()
            {
                Code = "MO",
                DefaultLang = "zh",
                LangNames = new() { ["en"] = "Macau", ["zh"] = "澳门", ["zh-Hant"] = "澳門"},
            },
            ["MG"] = new()
            {
                Code = "MG",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Madagascar", ["zh"] = "马达加斯加", ["zh-Hant"] = "馬達加斯加", ["fr"] = "Madagascar"},
            },
            ["MW"] = new()
            {
                Code = "MW",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Malawi", ["zh"] = "马拉维", ["zh-Hant"] = "馬拉維"},
            },
            ["MY"] = new()
            {
                Code = "MY",
                DefaultLang = "ms",
                LangNames = new() { ["en"] = "Malaysia", ["zh"] = "马来西亚", ["zh-Hant"] = "馬來西亞", ["ms"] = "Malaysia"},
            },
            ["MV"] = new()
            {
                Code = "MV",
                DefaultLang = "dv",
                LangNames = new() { ["en"] = "Maldives", ["zh"] = "马尔代夫", ["zh-Hant"] = "馬爾代夫", ["dv"] = "ދިވެހިބަސް", },
            },
            ["ML"] = new()
            {
                Code = "ML",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Mali", ["zh"] = "马里", ["zh-Hant"] = "馬里", ["fr"] = "Mali"},
            },
            ["MT"] = new()
            {
                Code = "MT",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Malta", ["zh"] = "马耳他", ["zh-Hant"] = "馬爾他", ["mt"] = "Malta"},
            },
            ["MH"] = new()
            {
                Code = "MH",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Marshall Islands", ["zh"] = "马绍尔群岛", ["zh-Hant"] = "馬紹爾群島"},
            },
            ["MQ"] = new()
            {
                Code = "MQ",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Martinique", ["zh"] = "马提尼克", ["zh-Hant"] = "馬提尼克", ["fr"] = "Martinique"},
            },
            ["MR"] = new()
            {
                Code = "MR",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Mauritania", ["zh"] = "毛里塔尼亚", ["zh-Hant"] = "毛里塔尼亞", ["ar"] = "موريتانيا", },
            },
            ["MU"] = new()
            {
                Code = "MU",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Mauritius", ["zh"] = "毛里求斯", ["zh-Hant"] = "毛里求斯"},
            },
            ["YT"] = new()
            {
                Code = "YT",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Mayotte", ["zh"] = "马约特", ["zh-Hant"] = "馬約特", ["fr"] = "Mayotte"},
            },
            ["MX"] = new()
            {
                Code = "MX",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Mexico", ["zh"] = "墨西哥", ["zh-Hant"] = "墨西哥", ["es"] = "México"},
            },
            ["FM"] = new()
            {
                Code = "FM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Micronesia (Federated States of)", ["zh"] = "密克罗尼西亚联邦", ["zh-Hant"] = "密克羅尼西亞聯邦"},
            },
            ["MD"] = new()
            {
                Code = "MD",
                DefaultLang = "ro",
                LangNames = new() { ["en"] = "Moldova", ["zh"] = "摩尔多瓦", ["zh-Hant"] = "摩爾多瓦", ["ro"] = "Moldova"},
            },
            ["MC"] = new()
            {
                Code = "MC",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Monaco", ["zh"] = "摩纳哥", ["zh-Hant"] = "摩納哥", ["fr"] = "Monaco"},
            },
            ["MN"] = new()
            {
                Code = "MN",
                DefaultLang = "mn",
                LangNames = new() { ["en"] = "Mongolia", ["zh"] = "蒙古", ["zh-Hant"] = "蒙古", ["mn"] = "Монгол"},
            },
            ["ME"] = new()
            {
                Code = "ME",
                DefaultLang = "sr",
                LangNames = new() { ["en"] = "Montenegro", ["zh"] = "黑山", ["zh-Hant"] = "黑山", ["sr"] = "Црна Гора"},
            },
            ["MS"] = new()
            {
                Code = "MS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Montserrat", ["zh"] = "蒙特塞拉特", ["zh-Hant"] = "蒙特塞拉特"},
            },
            ["MA"] = new()
            {
                Code = "MA",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Morocco", ["zh"] = "摩洛哥", ["zh-Hant"] = "摩洛哥", ["ar"] = "المغرب", },
            },
            ["MZ"] = new()
            {
                Code = "MZ",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Mozambique", ["zh"] = "莫桑比克", ["zh-Hant"] = "莫桑比克", ["pt"] = "Moçambique"},
            },
            ["MM"] = new()
            {
                Code = "MM",
                DefaultLang = "my",
                LangNames = new() { ["en"] = "Myanmar", ["zh"] = "缅甸", ["zh-Hant"] = "緬甸", ["my"] = "မြန်မာ", },
            },
            ["NA"] = new()
            {
                Code = "NA",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Namibia", ["zh"] = "纳米比亚", ["zh-Hant"] = "納米比亞"},
            },
            ["NR"] = new()
            {
                Code = "NR",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Nauru", ["zh"] = "瑙鲁", ["zh-Hant"] = "瑙魯"},
            },
            ["NP"] = new()
            {
                Code = "NP",
                DefaultLang = "ne",
                LangNames = new() { ["en"] = "Nepal", ["zh"] = "尼泊尔", ["zh-Hant"] = "尼泊爾", ["ne"] = "नेपाल", },
            },
            ["NL"] = new()
            {
                Code = "NL",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Netherlands", ["zh"] = "荷兰", ["zh-Hant"] = "荷蘭", ["nl"] = "Nederland"},
            },
            ["NC"] = new()
            {
                Code = "NC",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "New Caledonia", ["zh"] = "新喀里多尼亚", ["zh-Hant"] = "新喀里多尼亞", ["fr"] = "Nouvelle-Calédonie"},
            },
            ["NZ"] = new()
            {
                Code = "NZ",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "New Zealand", ["zh"] = "新西兰", ["zh-Hant"] = "紐西蘭"},
            },
            ["NI"] = new()
            {
                Code = "NI",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Nicaragua", ["zh"] = "尼加拉瓜", ["zh-Hant"] = "尼加拉瓜", ["es"] = "Nicaragua"},
            },
            ["NE"] = new()
            {
                Code = "NE",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Niger", ["zh"] = "尼日尔", ["zh-Hant"] = "尼日爾", ["fr"] = "Niger"},
            },
            ["NG"] = new()
            {
                Code = "NG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Nigeria", ["zh"] = "尼日利亚", ["zh-Hant"] = "尼日利亞"},
            },
            ["NU"] = new()
            {
                Code = "NU",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Niue", ["zh"] = "纽埃", ["zh-Hant"] = "紐埃"},
            },
            ["NF"] = new()
            {
                Code = "NF",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Norfolk Island", ["zh"] = "诺福克岛", ["zh-Hant"] = "諾福克島"},
            },
            ["MK"] = new()
            {
                Code = "MK",
                DefaultLang = "mk",
                LangNames = new() { ["en"] = "North Macedonia", ["zh"] = "北马其顿", ["zh-Hant"] = "北馬其頓", ["mk"] = "Северна Македонија"},
            },
            ["MP"] = new()
            {
                Code = "MP",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Northern Mariana Islands", ["zh"] = "北马里亚纳群岛", ["zh-Hant"] = "北馬里亞納群島"},
            },
            ["NO"] = new()
            {
                Code = "NO",
                DefaultLang = "no",
                LangNames = new() { ["en"] = "Norway", ["zh"] = "挪威", ["zh-Hant"] = "挪威", ["no"] = "Norge"},
            },
            ["OM"] = new()
            {
                Code = "OM",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Oman", ["zh"] = "阿曼", ["zh-Hant"] = "阿曼", ["ar"] = "عُمان", },
            },
            ["PK"] = new()
            {
                Code = "PK",
                DefaultLang = "ur",
                LangNames = new() { ["en"] = "Pakistan", ["zh"] = "巴基斯坦", ["zh-Hant"] = "巴基斯坦", ["ur"] = "پاکستان", },
            },
            ["PW"] = new()
            {
                Code = "PW",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Palau", ["zh"] = "帕劳", ["zh-Hant"] = "帕勞"},
            },
            ["PS"] = new()
            {
                Code = "PS",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Palestine", ["zh"] = "巴勒斯坦", ["zh-Hant"] = "巴勒斯坦", ["ar"] = "فلسطين", },
            },
            ["PA"] = new()
            {
                Code = "PA",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Panama", ["zh"] = "巴拿马", ["zh-Hant"] = "巴拿馬", ["es"] = "Panamá"},
            },
            ["PG"] = new()
            {
                Code = "PG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Papua New Guinea", ["zh"] = "巴布亚新几内亚", ["zh-Hant"] = "巴布亞新幾內亞"},
            },
            ["PY"] = new()
            {
                Code = "PY",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Paraguay", ["zh"] = "巴拉圭", ["zh-Hant"] = "巴拉圭", ["es"] = "Paraguay"},
            },
            ["PE"] = new()
            {
                Code = "PE",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Peru", ["zh"] = "秘鲁", ["zh-Hant"] = "秘魯", ["es"] = "Perú"},
            },
            ["PH"] = new()
            {
                Code = "PH",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Philippines", ["zh"] = "菲律宾", ["zh-Hant"] = "菲律賓"},
            },
            ["PN"] = new()
            {
                Code = "PN",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Pitcairn", ["zh"] = "皮特凯恩", ["zh-Hant"] = "皮特凱恩"},
            },
            ["PL"] = new()
            {
                Code = "PL",
                DefaultLang = "pl",
                LangNames = new() { ["en"] = "Poland", ["zh"] = "波兰", ["zh-Hant"] = "波蘭", ["pl"] = "Polska"},
            },
            ["PT"] = new()
            {
                Code = "PT",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Portugal", ["zh"] = "葡萄牙", ["zh-Hant"] = "葡萄牙", ["pt"] = "Portugal"},
            },
            ["PR"] = new()
            {
                Code = "PR",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Puerto Rico", ["zh"] = "波多黎各", ["zh-Hant"] = "波多黎各"},
            },
            ["QA"] = new()
            {
                Code = "QA",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Qatar", ["zh"] = "卡塔尔", ["zh-Hant"] = "卡塔爾", ["ar"] = "قطر", },
            },
            ["RE"] = new()
            {
                Code = "RE",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Réunion", ["zh"] = "留尼汪", ["zh-Hant"] = "留尼汪", ["fr"] = "La Réunion"},
            },
            ["RO"] = new()
            {
                Code = "RO",
                DefaultLang = "ro",
                LangNames = new() { ["en"] = "Romania", ["zh"] = "罗马尼亚", ["zh-Hant"] = "羅馬尼亞", ["ro"] = "România"},
            },
            ["RU"] = new()
            {
                Code = "RU",
                DefaultLang = "ru",
                LangNames = new() { ["en"] = "Russia", ["zh"] = "俄罗斯", ["zh-Hant"] = "俄羅斯", ["ru"] = "Россия"},
            },
            ["RW"] = new()
            {
                Code = "RW",
                DefaultLang = "rw",
                LangNames = new() { ["en"] = "Rwanda", ["zh"] = "卢旺达", ["zh-Hant"] = "盧旺達", ["rw"] = "Rwanda"},
            },
            ["BL"] = new()
            {
                Code = "BL",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Saint Barthélemy", ["zh"] = "圣巴泰勒米", ["zh-Hant"] = "聖巴泰勒米", ["fr"] = "Saint-Barthélemy"},
            },
            ["SH"] = new()
            {
                Code = "SH",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Saint Helena, Ascension and Tristan da Cunha", ["zh"] = "圣赫勒拿、阿森松和特里斯坦-达库尼亚", ["zh-Hant"] = "聖赫勒拿、阿森松和特里斯坦-達庫尼亞"},
            },
            ["KN"] = new()
            {
                Code = "KN",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Saint Kitts and Nevis", ["zh"] = "圣基茨和尼维斯", ["zh-Hant"] = "聖基茨和尼維斯"},
            },
            ["LC"] = new()
            {
                Code = "LC",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Saint Lucia", ["zh"] = "圣卢西亚", ["zh-Hant"] = "聖盧西亞"},
            },
            ["MF"] = new()
            {
                Code = "MF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Saint Martin", ["zh"] = "圣马丁", ["zh-Hant"] = "聖馬丁", ["fr"] = "Saint-Martin"},
            },
            ["PM"] = new()
            {
                Code = "PM",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Saint Pierre and Miquelon", ["zh"] = "圣皮埃尔和密克隆", ["zh-Hant"] = "聖皮埃爾和密克隆", ["fr"] = "Saint-Pierre-et-Miquelon"},
            },
            ["VC"] = new()
            {
                Code = "VC",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Saint Vincent and the Grenadines", ["zh"] = "圣文森特和格林纳丁斯", ["zh-Hant"] = "聖文森特和格林納丁斯"},
            },
            ["WS"] = new()
            {
                Code = "WS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Samoa", ["zh"] = "萨摩亚", ["zh-Hant"] = "薩摩亞"},
            },
            ["SM"] = new()
            {
                Code = "SM",
                DefaultLang = "it",
                LangNames = new() { ["en"] = "San Marino", ["zh"] = "圣马力诺", ["zh-Hant"] = "聖馬力諾", ["it"] = "San Marino"},
            },
            ["ST"] = new()
            {
                Code = "ST",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Sao Tome and Principe", ["zh"] = "圣多美和普林西比", ["zh-Hant"] = "聖多美和普林西比", ["pt"] = "São Tomé e Príncipe"},
            },
            ["SA"] = new()
            {
                Code = "SA",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Saudi Arabia", ["zh"] = "沙特阿拉伯", ["zh-Hant"] = "沙特阿拉伯", ["ar"] = "المملكة العربية السعودية", },
            },
            ["SN"] = new()
            {
                Code = "SN",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Senegal", ["zh"] = "塞内加尔", ["zh-Hant"] = "塞內加爾", ["fr"] = "Sénégal"},
            },
            ["RS"] = new()
            {
                Code = "RS",
                DefaultLang = "sr",
                LangNames = new() { ["en"] = "Serbia", ["zh"] = "塞尔维亚", ["zh-Hant"] = "塞爾維亞", ["sr"] = "Србија"},
            },
            ["SC"] = new()
            {
                Code = "SC",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Seychelles", ["zh"] = "塞舌尔", ["zh-Hant"] = "塞舌爾"},
            },
            ["SL"] = new()
            {
                Code = "SL",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Sierra Leone", ["zh"] = "塞拉利昂", ["zh-Hant"] = "塞拉利昂"},
            },
            ["SG"] = new()
            {
                Code = "SG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Singapore", ["zh"] = "新加坡", ["zh-Hant"] = "新加坡"},
            },
            ["SX"] = new()
            {
                Code = "SX",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Sint Maarten", ["zh"] = "荷属圣马丁", ["zh-Hant"] = "荷屬聖馬丁", ["nl"] = "Sint Maarten"},
            },
            ["SK"] = new()
            {
                Code = "SK",
                DefaultLang = "sk",
                LangNames = new() { ["en"] = "Slovakia", ["zh"] = "斯洛伐克", ["zh-Hant"] = "斯洛伐克", ["sk"] = "Slovensko"},
            },
            ["SI"] = new()
            {
                Code = "SI",
                DefaultLang = "sl",
                LangNames = new() { ["en"] = "Slovenia", ["zh"] = "斯洛文尼亚", ["zh-Hant"] = "斯洛文尼亞", ["sl"] = "Slovenija"},
            },
            ["SB"] = new()
            {
                Code = "SB",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Solomon Islands", ["zh"] = "所罗门群岛", ["zh-Hant"] = "所羅門群島"},
            },
            ["SO"] = new()
            {
                Code = "SO",
                DefaultLang = "so",
                LangNames = new() { ["en"] = "Somalia", ["zh"] = "索马里", ["zh-Hant"] = "索馬里", ["so"] = "Soomaaliya"},
            },
            ["ZA"] = new()
            {
                Code = "ZA",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "South Africa", ["zh"] = "南非", ["zh-Hant"] = "南非"},
            },
            ["GS"] = new()
            {
                Code = "GS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "South Georgia and the South Sandwich Islands", ["zh"] = "南乔治亚和南桑威奇群岛", ["zh-Hant"] = "南喬治亞和南桑威奇群島"},
            },
            ["SS"] = new()
            {
                Code = "SS",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "South Sudan", ["zh"] = "南苏丹", ["zh-Hant"] = "南蘇丹"},
            },
            ["ES"] = new()
            {
                Code = "ES",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Spain", ["zh"] = "西班牙", ["zh-Hant"] = "西班牙", ["es"] = "España"},
            },
            ["LK"] = new()
            {
                Code = "LK",
                DefaultLang = "si",
                LangNames = new() { ["en"] = "Sri Lanka", ["zh"] = "斯里兰卡", ["zh-Hant"] = "斯里蘭卡", ["si"] = "ශ්\u200Dරී ලංකා", },
            },
            ["SD"] = new()
            {
                Code = "SD",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Sudan", ["zh"] = "苏丹", ["zh-Hant"] = "蘇丹", ["ar"] = "السودان", },
            },
            ["SR"] = new()
            {
                Code = "SR",
                DefaultLang = "nl",
                LangNames = new() { ["en"] = "Suriname", ["zh"] = "苏里南", ["zh-Hant"] = "蘇里南", ["nl"] = "Suriname"},
            },
            ["SJ"] = new()
            {
                Code = "SJ",
                DefaultLang = "no",
                LangNames = new() { ["en"] = "Svalbard and Jan Mayen", ["zh"] = "斯瓦尔巴和扬马延", ["zh-Hant"] = "斯瓦爾巴和揚馬延", ["no"] = "Svalbard og Jan Mayen"},
            },
            ["SE"] = new()
            {
                Code = "SE",
                DefaultLang = "sv",
                LangNames = new() { ["en"] = "Sweden", ["zh"] = "瑞典", ["zh-Hant"] = "瑞典", ["sv"] = "Sverige"},
            },
            ["CH"] = new()
            {
                Code = "CH",
                DefaultLang = "de",
                LangNames = new() { ["en"] = "Switzerland", ["zh"] = "瑞士", ["zh-Hant"] = "瑞士", ["de"] = "Schweiz", ["fr"] = "Suisse", ["it"] = "Svizzera"},
            },
            ["SY"] = new()
            {
                Code = "SY",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Syria", ["zh"] = "叙利亚", ["zh-Hant"] = "敘利亞", ["ar"] = "سوريا", },
            },
            ["TW"] = new()
            {
                Code = "TW",
                DefaultLang = "zh",
                LangNames = new() { ["en"] = "Taiwan", ["zh"] = "台湾", ["zh-Hant"] = "台灣"},
            },
            ["TJ"] = new()
            {
                Code = "TJ",
                DefaultLang = "tg",
                LangNames = new() { ["en"] = "Tajikistan", ["zh"] = "塔吉克斯坦", ["zh-Hant"] = "塔吉克斯坦", ["tg"] = "Тоҷикистон", },
            },
            ["TZ"] = new()
            {
                Code = "TZ",
                DefaultLang = "sw",
                LangNames = new() { ["en"] = "Tanzania", ["zh"] = "坦桑尼亚", ["zh-Hant"] = "坦桑尼亞", ["sw"] = "Tanzania"},
            },
            ["TH"] = new()
            {
                Code = "TH",
                DefaultLang = "th",
                LangNames = new() { ["en"] = "Thailand", ["zh"] = "泰国", ["zh-Hant"] = "泰國", ["th"] = "ประเทศไทย", },
            },
            ["TL"] = new()
            {
                Code = "TL",
                DefaultLang = "pt",
                LangNames = new() { ["en"] = "Timor-Leste", ["zh"] = "东帝汶", ["zh-Hant"] = "東帝汶", ["pt"] = "Timor-Leste"},
            },
            ["TG"] = new()
            {
                Code = "TG",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Togo", ["zh"] = "多哥", ["zh-Hant"] = "多哥", ["fr"] = "Togo"},
            },
            ["TK"] = new()
            {
                Code = "TK",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Tokelau", ["zh"] = "托克劳", ["zh-Hant"] = "托克勞"},
            },
            ["TO"] = new()
            {
                Code = "TO",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Tonga", ["zh"] = "汤加", ["zh-Hant"] = "湯加"},
            },
            ["TT"] = new()
            {
                Code = "TT",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Trinidad and Tobago", ["zh"] = "特立尼达和多巴哥", ["zh-Hant"] = "特立尼達和多巴哥"},
            },
            ["TN"] = new()
            {
                Code = "TN",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Tunisia", ["zh"] = "突尼斯", ["zh-Hant"] = "突尼斯", ["ar"] = "تونس", },
            },
            ["TR"] = new()
            {
                Code = "TR",
                DefaultLang = "tr",
                LangNames = new() { ["en"] = "Turkey", ["zh"] = "土耳其", ["zh-Hant"] = "土耳其", ["tr"] = "Türkiye"},
            },
            ["TM"] = new()
            {
                Code = "TM",
                DefaultLang = "tk",
                LangNames = new() { ["en"] = "Turkmenistan", ["zh"] = "土库曼斯坦", ["zh-Hant"] = "土庫曼斯坦", ["tk"] = "Türkmenistan"},
            },
            ["TC"] = new()
            {
                Code = "TC",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Turks and Caicos Islands", ["zh"] = "特克斯和凯科斯群岛", ["zh-Hant"] = "特克斯和凱科斯群島"},
            },
            ["TV"] = new()
            {
                Code = "TV",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Tuvalu", ["zh"] = "图瓦卢", ["zh-Hant"] = "圖瓦盧"},
            },
            ["UG"] = new()
            {
                Code = "UG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Uganda", ["zh"] = "乌干达", ["zh-Hant"] = "烏干達"},
            },
            ["UA"] = new()
            {
                Code = "UA",
                DefaultLang = "uk",
                LangNames = new() { ["en"] = "Ukraine", ["zh"] = "乌克兰", ["zh-Hant"] = "烏克蘭", ["uk"] = "Україна"},
            },
            ["AE"] = new()
            {
                Code = "AE",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "United Arab Emirates", ["zh"] = "阿联酋", ["zh-Hant"] = "阿聯酋", ["ar"] = "الإمارات العربية المتحدة", },
            },
            ["GB"] = new()
            {
                Code = "GB",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "UK", ["zh"] = "英国", ["zh-Hant"] = "英國"},
            },
            ["US"] = new()
            {
                Code = "US",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "US", ["zh"] = "美国", ["zh-Hant"] = "美國"},
            },
            ["UM"] = new()
            {
                Code = "UM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "United States Minor Outlying Islands", ["zh"] = "美国本土外小岛屿", ["zh-Hant"] = "美國本土外小島嶼"},
            },
            ["UY"] = new()
            {
                Code = "UY",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Uruguay", ["zh"] = "乌拉圭", ["zh-Hant"] = "烏拉圭", ["es"] = "Uruguay"},
            },
            ["UZ"] = new()
            {
                Code = "UZ",
                DefaultLang = "uz",
                LangNames = new() { ["en"] = "Uzbekistan", ["zh"] = "乌兹别克斯坦", ["zh-Hant"] = "烏茲別克斯坦", ["uz"] = "O‘zbekiston"},
            },
            ["VU"] = new()
            {
                Code = "VU",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Vanuatu", ["zh"] = "瓦努阿图", ["zh-Hant"] = "瓦努阿圖"},
            },
            ["VE"] = new()
            {
                Code = "VE",
                DefaultLang = "es",
                LangNames = new() { ["en"] = "Venezuela", ["zh"] = "委内瑞拉", ["zh-Hant"] = "委內瑞拉", ["es"] = "Venezuela"},
            },
            ["VN"] = new()
            {
                Code = "VN",
                DefaultLang = "vi",
                LangNames = new() { ["en"] = "Vietnam", ["zh"] = "越南", ["zh-Hant"] = "越南", ["vi"] = "Việt Nam"},
            },
            ["VG"] = new()
            {
                Code = "VG",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Virgin Islands (British)", ["zh"] = "英属维尔京群岛", ["zh-Hant"] = "英屬維爾京群島"},
            },
            ["VI"] = new()
            {
                Code = "VI",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Virgin Islands (U.S.)", ["zh"] = "美属维尔京群岛", ["zh-Hant"] = "美屬維爾京群島"},
            },
            ["WF"] = new()
            {
                Code = "WF",
                DefaultLang = "fr",
                LangNames = new() { ["en"] = "Wallis and Futuna", ["zh"] = "瓦利斯和富图纳", ["zh-Hant"] = "瓦利斯和富圖納", ["fr"] = "Wallis-et-Futuna"},
            },
            ["EH"] = new()
            {
                Code = "EH",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Western Sahara", ["zh"] = "西撒哈拉", ["zh-Hant"] = "西撒哈拉", ["ar"] = "الصحراء الغربية", },
            },
            ["YE"] = new()
            {
                Code = "YE",
                DefaultLang = "ar",
                LangNames = new() { ["en"] = "Yemen", ["zh"] = "也门", ["zh-Hant"] = "葉門", ["ar"] = "اليمن", },
            },
            ["ZM"] = new()
            {
                Code = "ZM",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Zambia", ["zh"] = "赞比亚", ["zh-Hant"] = "贊比亞"},
            },
            ["ZW"] = new()
            {
                Code = "ZW",
                DefaultLang = "en",
                LangNames = new() { ["en"] = "Zimbabwe", ["zh"] = "津巴布韦", ["zh-Hant"] = "辛巴威"},
            },
        };

    /// <summary>获取指定区域码的条目</summary>
    internal static RegionTableEntry? GetEntry(string? countryCode)
    {
        // Null, empty and whitespace-only codes are rejected before any string work, so the Trim
        // and ToUpperInvariant calls below never run on null. An input such as "   " is treated
        // exactly like a missing code instead of being looked up as a key made of spaces.
        if (string.IsNullOrWhiteSpace(countryCode))
        {
            // Returning null instead of throwing lets GetDefaultLang and GetRegionName pass it
            // straight through with ?. or an is-not-null check. Callers therefore see a blank code
            // the same way as an unknown one, and they cannot tell the two apart from the result.
            return null;
        }

        // Trim removes surrounding whitespace, which the dictionary comparer would not ignore. For
        // example, " at " becomes "AT", while without Trim it would miss the "AT" key and return
        // null. Upper-casing with the invariant culture gives the same result on every thread
        // culture. The reassigned parameter is local to this method, so callers keep their
        // original string. GetRegionName relies on that when it falls back to returning its input
        // unchanged.
        countryCode = countryCode.Trim().ToUpperInvariant();
        // GetValueOrDefault returns null for a code with no entry, such as "ZZ" or a three-letter
        // code like "DEU", instead of throwing KeyNotFoundException. The returned entry is the
        // shared instance stored in the table, not a copy, so every caller sees the same Code,
        // DefaultLang and LangNames objects.
        return Entries.GetValueOrDefault(countryCode);
    }

    /// <summary>获取指定区域的默认语言码</summary>
    internal static string? GetDefaultLang(string? countryCode)
    {
        // Gives back only the DefaultLang string of the matched entry, or null when GetEntry finds
        // nothing because the code was blank or unknown. Traced through the table, "at" is trimmed
        // and upper-cased to "AT" and yields "de", "br" yields "pt", and "ZZ" yields null. The
        // value is whatever the table lists, so regions with several listed names, such as CH,
        // still report one code, "de".
        return GetEntry(countryCode)?.DefaultLang;
    }

    /// <summary>获取区域本地化名称，未找到返回原始区域码</summary>
    internal static string GetRegionName(string region, string? inLang)
    {
        // GetEntry does the null, blank, trimming and case handling, even though region is
        // declared non-nullable. A null passed anyway from code with nullable warnings off just
        // leads to the fallback below rather than an exception.
        var entry = GetEntry(region);
        // An unknown or blank region skips the name search entirely and falls through to returning
        // the input. For example, GetRegionName("XK", "en") returns "XK" because the table has no
        // XK key.
        if (entry is not null)
        {
            // The language choice is left to LangTable.FindLangName, which receives the caller's
            // inLang (possibly null) and this entry's name map. What it does for a null, unlisted
            // or partly matching language tag is decided there, not here. This method only reacts
            // to whether it returns a string or null.
            var name = LangTable.FindLangName(inLang, entry.LangNames);
            // A null name means FindLangName chose nothing from this entry's map, so the method
            // falls back to the raw region instead of returning null. That keeps the return type
            // non-nullable.
            if (name is not null)
            {
                // Returns the localised name exactly as stored in the table. For example, with a
                // match on "zh" for region "DE" it returns 德国, and with a match on "en" for "GB"
                // it returns "UK", since that is the stored English name.
                return name;
            }
        }
        // The fallback is the caller's original string, not the normalised key. For " de " with no
        // name chosen, the result is " de " with its spaces and lower case, not "DE". Callers that
        // display this value should expect unnormalised input to come back as-is whenever no entry
        // or no name is found.
        return region;
    }
}
