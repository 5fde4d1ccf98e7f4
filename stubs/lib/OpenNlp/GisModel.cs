// Stands in for the SharpEntropy maximum-entropy runtime (no registry serves it): the model reader opens
// a binary GIS model file through the file store and reads its outcome names; the model offers those
// outcomes. It does not evaluate the model's parameters (see MaximumEntropyChunker).
using IxvoNo.Internal.File;
using IxvoNo.SharpEntropy.IO;

namespace IxvoNo.SharpEntropy
{
    /// <summary>
    /// A maximum-entropy model trained by generalized iterative scaling: the outcomes it can give.
    /// </summary>
    public class GisModel
    {
        private readonly string[] _outcomes;

        public GisModel(BinaryGisModelReader reader)
        {
            _outcomes = reader.GetOutcomeLabels();
        }

        /// <summary>
        /// The index of <paramref name="outcome"/> among the model's outcomes; -1 when the model has no such
        /// outcome.
        /// </summary>
        internal int GetOutcomeIndex(string outcome) => Array.IndexOf(_outcomes, outcome);
    }
}

namespace IxvoNo.SharpEntropy.IO
{
    /// <summary>
    /// Reads the head of a binary GIS model: the model type "GIS" (a length-prefixed string), the
    /// correction constant (Int32), the correction parameter (Double), the outcome count (Int32) and the
    /// outcome names (length-prefixed UTF-8 strings). The predicates and parameters after them are not read.
    /// </summary>
    public class BinaryGisModelReader
    {
        private readonly string[] _outcomeLabels;

        public BinaryGisModelReader(IFileStore fileStore, string path)
        {
            using var reader = new BinaryReader(fileStore.OpenRead(path));
            var modelType = reader.ReadString();
            if (modelType != "GIS")
            {
                throw new InvalidDataException($"{path} holds a '{modelType}' model, not a GIS model");
            }
            reader.ReadInt32();
            reader.ReadDouble();
            _outcomeLabels = new string[reader.ReadInt32()];
            for (var i = 0; i < _outcomeLabels.Length; i++)
            {
                _outcomeLabels[i] = reader.ReadString();
            }
        }

        internal string[] GetOutcomeLabels() => _outcomeLabels;
    }
}
