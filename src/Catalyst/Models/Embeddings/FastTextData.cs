using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Base;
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
        public Dictionary<int, FastText.Entry> Labels { get; set; }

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

        /// <summary>
        /// The training settings the model was built with
        /// </summary>
        public int Dimensions { get; set; }
        public uint Buckets { get; set; }
        public int ContextWindow { get; set; }
        public int MinimumCount { get; set; }
        public int MinimumNgrams { get; set; }
        public int MaximumNgrams { get; set; }
        public int MaximumWordNgrams { get; set; }
        public int MinimumWordNgramsCounts { get; set; }
        public bool StoreTrainingData { get; set; }
        public double ReusePreviousCorpusFactor { get; set; }
        public bool CBowUseWordNgrams { get; set; }
        public int Epoch { get; set; }
        public float LearningRate { get; set; }
        public long LearningRateUpdateRate { get; set; }
        public int Threads { get; set; }
        public int NegativeSamplingCount { get; set; }
        public double SamplingThreshold { get; set; }
        public FastText.ModelType Type { get; set; }
        public FastText.LossType Loss { get; set; }
        public QuantizationType VectorQuantization { get; set; }
        public ThreadPriority ThreadPriority { get; set; }
        public bool IgnoreCase { get; set; }

        /// <summary>
        /// The vocabulary entries, labels and subwords, and the hash-to-index maps that find them
        /// </summary>
        public int EntryCount { get; set; }
        public int LabelCount { get; set; }
        public int SubwordCount { get; set; }
        public bool IsTrained { get; set; }
        public Dictionary<int, FastText.Entry> Entries { get; set; }
        public Dictionary<uint, int> EntryHashToIndex { get; set; }
        public Dictionary<uint, int> LabelHashToIndex { get; set; }
        public Dictionary<uint, int> SubwordHashToIndex { get; set; }
        public TrainingHistory TrainingHistory { get; set; }
        #endregion
    }
}
