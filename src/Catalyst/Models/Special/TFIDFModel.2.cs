using System.Collections.Concurrent;
using System.Linq;
using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.External;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Models.Base;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// This model contains the data required by TFIDF inference sessions
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class TFIDFModel : StorableObjectData<TFIDFModel>
    {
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
