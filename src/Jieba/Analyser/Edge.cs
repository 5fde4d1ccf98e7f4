namespace IxvoNo.Jieba.Analyser
{
    /// <summary>
    /// A weighted edge of <see cref="UndirectWeightedGraph"/>, from one word to another.
    /// </summary>
    public class Edge
    {
        public string Start { get; set; }
        public string End { get; set; }
        public double Weight { get; set; }
    }
}
