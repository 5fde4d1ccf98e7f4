using System;

namespace IxvoNo.Catalyst.Models.TopicModeling
{
    /// <summary>
    ///     Represents errors that occur when there are no documents in the corpus
    ///     passed into an LdaModel. Thrown when <see cref="LdaModel.Train" /> is
    ///     called with no documents in the corpus or with only documents
    ///     with no usable tokens (tokens not specified as lexicon terms).
    /// </summary>
    public sealed class EmptyCorpusException : Exception
    {
        /// <summary>
        /// There is no constructor taking a message or inner exception, so every instance carries
        /// this same text.
        /// </summary>
        private const string _message = "Empty corpus, nothing to train LDA model";

        /// <summary>
        ///     Initializes a new instance of
        ///     <see cref="EmptyCorpusException" />
        /// </summary>
        public EmptyCorpusException() : base(_message)
        {
        }
    }
}
