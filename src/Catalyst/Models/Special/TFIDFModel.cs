using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// This model contains the data required by TFIDF inference sessions.
    /// Property names, including the underscore in Word_DF, are the stored keys.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class TFIDFModel : StorableObjectData<TFIDFModel>
    {
        /// <summary>
        /// An int, so values read back must fit in 32 bits.
        /// </summary>
        public int DocumentCount { get; set; }
        public Dictionary<int, int> Word_DF { get; set; }

        #region Member variables
        /// <summary>
        /// The embeddings from the trained TFIDF model. The index of the document to the vector is in the document frequency map
        /// </summary>
        public Vector<double>[] Embeddings { get; set; }
        /// <summary>
        /// The collection of words in the given model containing the word, the number of documents in which it appears and a jagged array containing the count of the word appearances by document 
        /// </summary>
        public CaseInsensitiveTrie WordCounts { get; set; }
        #endregion
    }
}
