using System.Collections.Generic;
using MessagePack;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// Property names, including the underscore in Word_DF, are the stored keys.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class TFIDFModel
    {
        /// <summary>
        /// An int, so values read back must fit in 32 bits.
        /// </summary>
        public int DocumentCount { get; set; }
        public Dictionary<int, int> Word_DF { get; set; }
    }
}
