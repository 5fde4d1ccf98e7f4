using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Embeddings
{
    /// <summary>
    /// This class commits the FastText models vocabulary and embeddings to a model - all other data is not considered useful post training and is not included in
    /// this model
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class FastTextData : StorableObjectData<FastTextData>, IVectorModel
    {
        #region Member variables
        /// <summary>
        /// The embeddings as a collection of vectors
        /// </summary>
        public Vector<double>[] Embeddings { get; set; }

        /// <summary>
        /// The dimensions for the retrieved embeddings
        /// </summary>
        public int Dimension { get; set; }

        /// <summary>
        /// The vocabulary for the embeddings
        /// </summary>
        public List<String> Vocabulary { get; set; }

        /// <summary>
        /// The labels for the classes
        /// </summary>
        public List<String> Labels { get; set; }

        /// <summary>
        /// The labels count for the model
        /// </summary>
        public int NLabels { get; set; }

        /// <summary>
        /// The count of words in the model
        /// </summary>
        public int NWords { get; set; }

        /// <summary>
        /// The length of the training dataset for the model
        /// </summary>
        public long TrainingDataSetSize { get; set; }
        #endregion
    }
}
