using System.Collections.Concurrent;
using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.External;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.TopicModeling
{
    /// <summary>
    /// This class defines the model data required for performing topic modeling against target documents
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class LDAModel : StorableObjectData<LDAModel>
    {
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
