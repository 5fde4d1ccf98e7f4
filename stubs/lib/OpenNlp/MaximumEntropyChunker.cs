// Stands in for the OpenNLP maximum-entropy chunker (no registry serves its runtime): instead of
// searching the model's probabilities, it proposes each token's chunk outcome from its Penn Treebank
// part-of-speech tag, keeping the first proposal the model has and ValidOutcome allows, as the real
// search keeps only valid outcomes.
using IxvoNo.OpenNlp.Util;
using IxvoNo.SharpEntropy;

namespace IxvoNo.OpenNlp.Chunker
{
    /// <summary>
    /// Gives each token a chunk outcome: "B-" and a phrase type to begin a chunk, "I-" to continue one,
    /// "O" outside any chunk.
    /// </summary>
    public class MaximumEntropyChunker
    {
        /// <summary>
        /// Tags that always begin a noun phrase (determiners, pronouns, existential "there").
        /// </summary>
        private static readonly HashSet<string> PhraseStarts = ["DT", "PRP", "PRP$", "WDT", "WP", "WP$", "EX"];

        private readonly GisModel _model;

        public MaximumEntropyChunker(GisModel model)
        {
            _model = model;
        }

        /// <summary>
        /// The outcome of each token, in token order.
        /// </summary>
        public string[] Chunk(string[] tokens, string[] tags)
        {
            var sequence = new Sequence();
            for (var i = 0; i < tokens.Length; i++)
            {
                var type = PhraseType(tags[i]);
                string[] proposals = type == null ? ["O"]
                    : PhraseStarts.Contains(tags[i]) ? ["B-" + type, "O"]
                    : ["I-" + type, "B-" + type, "O"];
                sequence.Outcomes.Add(proposals.FirstOrDefault(o => _model.GetOutcomeIndex(o) >= 0 && ValidOutcome(o, sequence)) ?? "O");
            }
            return sequence.Outcomes.ToArray();
        }

        /// <summary>
        /// Whether <paramref name="outcome"/> may follow the outcomes of <paramref name="sequence"/>.
        /// </summary>
        protected internal virtual bool ValidOutcome(string outcome, Sequence sequence) => true;

        /// <summary>
        /// The phrase a tag belongs in: NP, VP, PP or ADVP; null for punctuation, conjunctions and the rest.
        /// </summary>
        private static string PhraseType(string tag) => tag switch
        {
            _ when tag.StartsWith("NN") || tag.StartsWith("JJ") || PhraseStarts.Contains(tag) || tag is "CD" or "PDT" or "POS" => "NP",
            _ when tag.StartsWith("VB") || tag is "MD" or "TO" or "RP" => "VP",
            "IN" => "PP",
            _ when tag.StartsWith("RB") || tag == "WRB" => "ADVP",
            _ => null,
        };
    }
}
