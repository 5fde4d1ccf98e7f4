// Stands in for the Catalyst NLP library's part-of-speech tags (namespace IxvoNo.Catalyst.Base):
// the Universal Dependencies tag set, NONE first. Written from the callers.

namespace IxvoNo.Catalyst.Base;

/// <summary>
/// Universal part-of-speech tags; NONE marks a token with no tag.
/// </summary>
public enum PartOfSpeech
{
    NONE,
    ADJ,
    ADP,
    ADV,
    AUX,
    CCONJ,
    DET,
    INTJ,
    NOUN,
    NUM,
    PART,
    PRON,
    PROPN,
    PUNCT,
    SCONJ,
    SYM,
    VERB,
    X
}
