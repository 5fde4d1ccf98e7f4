using System.Collections.Concurrent;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// This class is a thin model around the results produced by the AveragedPerceptron tagger algorithm.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class AveragePerceptronTaggerModel : StorableObjectData<AveragePerceptronTaggerModel>
    {
        #region Member variables
        /// <summary>
        /// This property stores the weights for the currently trained model: one array of class weights per feature hash.
        /// </summary>
        public Dictionary<int, float[]> Weights { get; set; }

        /// <summary>
        /// Tokens that always take one tag, mapped to that tag's index
        /// </summary>
        public Dictionary<int, int> TokenToSingleTag { get; set; }

        /// <summary>
        /// The are the currently available classes for this model
        /// </summary>
        public ConcurrentDictionary<string, int> ClassMap { get; set; }

        /// <summary>
        /// The averaged weights for this model
        /// </summary>
        public Vector<double>[] AveragedWeights { get; set; }
        #endregion
    }
}
