using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// This class is the base PCA model used by the tagger and entity recognizer classes
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class AveragePerceptronModel : StorableObjectData<AveragePerceptronModel>
    {
        #region Member variable
        /// <summary>
        /// This property stores the weights for the currently trained model.  It is a list of vectors.  Each vector (which is a compact jagged double array)
        /// is really a sparse array.  That means the values are offset by the index saved in the Key property for the AveragePerceptron Vector.  This means
        /// each value is computed as val[key + i] where key is the first key of the vector, and i is the index into the vectors value itself (i.e. not to total class size)
        /// </summary>
        public Vector<double>[] Weights { get; set; }

        /// <summary>
        /// The are the currently available classes for this model
        /// </summary>
        public Dictionary<string, int> ClassMap { get; set; }

        /// <summary>
        /// The averaged weights for this model
        /// </summary>
        public Vector<double>[] AveragedWeights { get; set; }
        #endregion
    }
}
