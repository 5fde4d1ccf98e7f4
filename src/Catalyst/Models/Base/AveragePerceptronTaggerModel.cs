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
        /// This property stores the weights for the currently trained model.  It is a list of vectors.  Each vector (which is a compact jagged double array)
        /// is really a sparse array.  That means the values are offset by the index saved in the Key property for the AveragedPerceptronVector.  This means
        /// each value is computed as val[key + i] where key is the first key of the vector, and i is the index into the vectors value itself (i.e. not to total class size)
        /// </summary>
        public Vector<double>[] Weights { get; set; }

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
