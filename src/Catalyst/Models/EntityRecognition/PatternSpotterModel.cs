using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.EntityRecognition
{
    /// <summary>
    /// This class is a thin wrapper around a pattern spotter model
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class PatternSpotterModel : SpotterModel
    {
        public List<MatchingPattern> Patterns { get; set; }
    }
}
