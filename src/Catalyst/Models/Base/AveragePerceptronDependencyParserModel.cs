using System.Collections.Concurrent;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// This class is a thin model around a dependency parser
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class AveragePerceptronDependencyParserModel : StorableObjectData<AveragePerceptronDependencyParserModel>
    {
        /// <summary>
        /// The child model is the first stage of the parsing process
        /// </summary>
        public PerceptronModel ChildModel { get; set; }

        /// <summary>
        /// The head model is the second stage of the parsing process
        /// </summary>
        public PerceptronModel HeadModel { get; set; }

        public DateTime TrainedTime { get; set; }

        /// <summary>
        /// The weights of the parser's move classifier, one array of move weights per feature hash
        /// </summary>
        public ConcurrentDictionary<int, float[]> Weights { get; set; }

        public Dictionary<int, string> Actions { get; set; }
        public Dictionary<string, int> Action2Index { get; set; }
        public Dictionary<int, int> Index2Move { get; set; }
        public Dictionary<int, string> Index2Label { get; set; }
    }
}
