using System.Linq;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Models.Embeddings.FastText
{
    /// <summary>
    /// This class is a thin wrapper around the assemble of data required to build a valid vectorizer model for FastText
    /// </summary>
    public class VectorizerTrainingData : StorableObjectData<VectorizerTrainingData>
    {
       /// <summary>
       /// The file path to the location of the training data set in the FastText managed format for training modlels
       /// </summary>
        public string FastTextTrainingDataFilePath { get; set; }

       /// <summary>
       /// The type of training mechanism to use which defines the outcome of the model.  This can be CBow or SkipGram.
       /// </summary>
        public TrainingType TrainingType { get; set; }

       /// <summary>
       /// The size of the vector expected to be produced from the model
       /// </summary>
        public int VectorSize { get; set; } = 300;

       /// <summary>
       /// The learning rate to use for the training (dependingupon the epoch training used) This is commonly a very small number like 0.0005
       /// </summary>
       public double LearningRate { get; set; }

       /// <summary>
       /// The training lines, each with the indexes of its entries and its labels
       /// </summary>
       public List<Line> Lines { get; set; }
    }
}
