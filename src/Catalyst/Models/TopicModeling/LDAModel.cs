using System;
using System.Collections.Generic;
using MessagePack;
using System.Collections.Concurrent;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.TopicModeling
{
    /// <summary>
    /// This class defines the model data required for performing topic modeling against target documents.
    /// Every property is stored under its own name, so renaming any of these settings makes older
    /// files load the default value for it.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class LDAModel : StorableObjectData<LDAModel>
    {
        /// <summary>
        /// Goes through the resolver's DateTime formatter, not a plain integer write.
        /// </summary>
        public DateTime TrainedTime { get; set; }
        public int VocabularyBuckets { get; set; }

        /// <summary>
        /// Training settings stored alongside the model, so reading it back restores the
        /// configuration used to train it.
        /// </summary>
        public int NumberOfTopics { get; set; }
        public float AlphaSum { get; set; }
        public float Beta { get; set; }
        public int SamplingStepCount { get; set; }
        public int MaximumNumberOfIterations { get; set; }
        public int LikelihoodInterval { get; set; }
        public int MaximumTokenCountPerDocument { get; set; }
        public int MinimumTokenCountPerDocument { get; set; }
        public int NumberOfSummaryTermsPerTopic { get; set; }
        public int NumberOfBurninIterations { get; set; }
        public long MemBlockSize { get; set; }
        public long AliasMemBlockSize { get; set; }

        /// <summary>
        /// Jagged array of pairs serialized through the resolver's array formatters.
        /// </summary>
        public KeyValuePair<int, int>[][] LDA_Data { get; set; }

        /// <summary>
        /// Vocabulary is keyed by int; StopWords is a separate set.
        /// </summary>
        public ConcurrentDictionary<int, string> Vocabulary { get; set; }
        public HashSet<uint> StopWords { get; set; }

        #region Member variables
        /// <summary>
        /// The high level topics for the model as defined by the model text
        /// </summary>
        public List<string> Topics { get; set; }

        /// <summary>
        /// The embeddings produced by training.  These retain the layout expected in LDA were
        /// each vector contains the total topic count of values representing the inference against each topic 
        /// </summary>
        public Vector<double>[] Embeddings { get; set; }

        /// <summary>
        /// The collection of words in the given model containing the word, the number of documents in which it appears and a jagged array containing the count of the word appearances by topic 
        /// </summary>
        public CaseInsensitiveTrie WordCounts { get; set; }
        #endregion
    }
}
