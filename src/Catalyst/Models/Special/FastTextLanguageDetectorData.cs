using MessagePack;
using IxvoNo.Catalyst.Models.Registry;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// This class wraps the data required for the FastTextLanguage detection technique.  This technique uses FastText trainin in bag of words or skip gram mode
    /// to build models which are looked up for Inference of the language or sentence being tested.
    /// Has no fields, so it always serializes as an empty map.
    /// </summary>
    [Remote(Name = "fasttext.detect.language")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class FastTextLanguageDetectorData : StorableObjectData<FastTextLanguageDetectorData>
    {
    }
}
