/*
 * Word look-up profiles; ReadingAssist is the default zero value.
 */
namespace IxvoNo.Article;

public enum WordLookupProfile
{
    ReadingAssist = 0,
    DictionaryPopup
}
