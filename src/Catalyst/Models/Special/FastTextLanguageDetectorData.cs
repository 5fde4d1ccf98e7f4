using MessagePack;
using IxvoNo.Catalyst.Models.Registry;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// Has no fields, so it always serializes as an empty map.
    /// </summary>
    [Remote(Name = "fasttext.detect.language")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class FastTextLanguageDetectorData
    {
    }
}
