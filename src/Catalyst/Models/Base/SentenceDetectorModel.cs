using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// This class is a model wrapper for the data stored by the sentence detector
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class SentenceDetectorModel : StorableObjectData<SentenceDetectorModel>
    {
        /// <summary>
        /// The sentence delimiter characters stored by the model
        /// </summary>
        public Dictionary<char[], int> EndOfSentenceCharacters { get; set; }

        public DateTime TrainedTime { get; set; }

        /// <summary>
        /// The weights of the sentence boundary classifier, one array per feature hash
        /// </summary>
        public Dictionary<int, float[]> Weights { get; set; }
    }
}
