using System.Collections.Concurrent;
using MessagePack;
using IxvoNo.Catalyst.Interfaces;
using IxvoNo.Catalyst.Internal;
using IxvoNo.Catalyst.Mosaik.Core;
using IxvoNo.Catalyst.Utilities.VectorMath;

namespace IxvoNo.Catalyst.Models.Base
{
    /// <summary>
    /// This class is a thin model around a dependency parser
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class AveragePerceptronDependencyParserModel : StorableObjectData<AveragePerceptronDependencyParserModel>
    {
        /// <summary>
        /// The child model is the first stage of the parsing process
        /// </summary>
        public PerceptronModel ChildModel { get; set; }

        /// <summary>
        /// The head model is the second stage of the parsing process
        /// </summary>
        public PerceptronModel HeadModel { get; set; }
    }
}
