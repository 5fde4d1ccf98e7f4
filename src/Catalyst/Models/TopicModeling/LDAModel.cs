using System;
using System.Collections.Generic;
using MessagePack;

namespace IxvoNo.Catalyst.Models.TopicModeling
{
    /// <summary>
    /// Every property is stored under its own name, so renaming any of these settings makes older
    /// files load the default value for it.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class LDAModel
    {
        /// <summary>
        /// Goes through the resolver's DateTimeOffset formatter, not a plain integer write.
        /// </summary>
        public DateTimeOffset TrainedTime { get; set; }
        public int VocabularyBuckets { get; set; }

        /// <summary>
        /// Training settings stored alongside the model, so reading it back restores the
        /// configuration used to train it.
        /// </summary>
        public int NumberOfTopics { get; set; }
        public double AlphaSum { get; set; }
        public double Beta { get; set; }
        public int SamplingStepCount { get; set; }
        public int MaximumNumberOfIterations { get; set; }
        public int LikelihoodInterval { get; set; }
        public int MaximumTokenCountPerDocument { get; set; }
        public int MinimumTokenCountPerDocument { get; set; }
        public int NumberOfSummaryTermsPerTopic { get; set; }
        public int NumberOfBurninIterations { get; set; }
        public int MemBlockSize { get; set; }
        public int AliasMemBlockSize { get; set; }

        /// <summary>
        /// Nested object serialized through its own formatter in the resolver.
        /// </summary>
        public LDA_Data LDA_Data { get; set; }

        /// <summary>
        /// Keyed by int. Vocabulary and StopWords are separate maps.
        /// </summary>
        public Dictionary<int, string> Vocabulary { get; set; }
        public Dictionary<int, bool> StopWords { get; set; }
    }
}
