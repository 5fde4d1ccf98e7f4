// Stands in for the Catalyst NLP library's part-of-speech enum (no registry serves the library): the
// universal tags, stored by their numbers.
namespace IxvoNo.Catalyst.Base
{
    /// <summary>
    /// Universal part-of-speech tags.
    /// </summary>
    public enum PartOfSpeech
    {
        NONE, ADJ, ADP, ADV, AUX, CCONJ, DET, INTJ, NOUN, NUM, PART, PRON, PROPN, PUNCT, SCONJ, SYM, VERB, X
    }
}
