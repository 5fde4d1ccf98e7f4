using System.Collections.Generic;
using System.Linq;

namespace IxvoNo.Jieba.Analyser
{
    /// <summary>
    /// Represents an undirected weighted graph.
    /// </summary>
    public class UndirectWeightedGraph
    {
        /// <summary>
        /// The damper coefficient.
        /// </summary>
        private static readonly double d = 0.85;

        /// <summary>
        /// Initializes a new instance of the <see cref="UndirectWeightedGraph"/> class.
        /// </summary>
        public UndirectWeightedGraph()
        {
            Graph = new Dictionary<string, List<Edge>>();
        }

        /// <summary>
        /// Gets or sets the graph.
        /// </summary>
        /// <value>The graph.</value>
        public IDictionary<string, List<Edge>> Graph { get; set; }

        /// <summary>
        /// Adds the edge.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="weight">The weight.</param>
        public void AddEdge(string start, string end, double weight)
        {
            // Since this is an undirected graph, we will add an edge from start to end and
            // from end to start.
            if (!Graph.ContainsKey(start))
            {
                Graph[start] = new List<Edge>();
            }

            if (!Graph.ContainsKey(end))
            {
                Graph[end] = new List<Edge>();
            }

            // Add link
            Graph[start].Add(new Edge { Start = start, End = end, Weight = weight });
            Graph[end].Add(new Edge { Start = end, End = start, Weight = weight });
        }

        /// <summary>
        /// Computes the weighted page rank.
        /// </summary>
        /// <returns>The ranks.</returns>
        public IDictionary<string, double> Rank()
        {
            // Each node starts at 1/N, with N forced to at least 1 so an empty graph does not
            // divide by zero; an empty graph returns an empty dictionary.
            var ranks = new Dictionary<string, double>();
            var outSum = new Dictionary<string, double>();

            var count = Graph.Count > 0 ? Graph.Count : 1;
            var weight = 1.0 / count;

            foreach (var item in Graph)
            {
                ranks[item.Key] = weight;
                // The out-weight sum counts both directions of every undirected edge, because
                // AddEdge stores a copy of each edge in both adjacency lists.
                outSum[item.Key] = item.Value.Sum(e => e.Weight);
            }

            // Keys are visited in sorted order, so results are repeatable; ranks update in place,
            // so later keys in one pass already see the new values of earlier keys.
            var orderedKeys = Graph.Keys.OrderBy(k => k);
            // This is a fixed ten passes with no convergence test.
            for (var i = 0; i < 10; i++)
            {
                foreach (var key in orderedKeys)
                {
                    var tmpSum = 0.0;
                    var edges = Graph[key];
                    foreach (var edge in edges)
                    {
                        // Each neighbour gives its rank times the share of its own out-weight this
                        // edge carries. For example, a neighbour with rank 0.4, a total out-weight
                        // of 4 and an edge of weight 1 gives 0.1.
                        tmpSum += edge.Weight / outSum[edge.End] * ranks[edge.End];
                    }

                    // With d = 0.85, a node that has edges but whose neighbours give nothing still
                    // scores 0.15.
                    ranks[key] = (1 - d) + d * tmpSum;
                }
            }

            double min = double.MaxValue, max = double.MinValue;
            foreach (var currentValue in ranks.Values)
            {
                if (currentValue < min) { min = currentValue; }
                if (currentValue > max) { max = currentValue; }
            }

            foreach (var item in ranks.ToList())
            {
                // The smallest rank s and largest rank l map as (v - s/10) / (l - s/10). For
                // example, with s = 0.5 and l = 2.05, the top rank becomes 1.0 and the bottom one
                // becomes 0.45/2.0 = 0.225.
                ranks[item.Key] = (item.Value - min / 10.0) / (max - min / 10.0);
            }


            return ranks;
        }
    }
}
