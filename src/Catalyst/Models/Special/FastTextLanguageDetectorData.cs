using MessagePack;
using IxvoNo.Catalyst.Models.Registry;
using System.Collections.Concurrent;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.External;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// Has no fields, so it always serializes as an empty map.
    /// </summary>
    [Remote(Name = "fasttext.detect.language")]
    [MessagePackObject(keyAsPropertyName: true)]
    public partial class FastTextLanguageDetectorData
    {
    }

    /// <summary>
    /// This class wraps the data required for the FastTextLanguage detection technique.  This technique uses FastText trainin in bag of words or skip gram mode
    /// to build models which are looked up for Inference of the language or sentence being tested
    /// </summary>
    public partial class FastTextLanguageDetectorData : StorableObjectData<FastTextLanguageDetectorData>
    {

    }
}
