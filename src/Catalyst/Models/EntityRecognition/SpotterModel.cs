/*
 * Stores a spotter's lookup hash sets, capture tag, tokenizer exceptions and two matching flags as
 * a MessagePack map keyed by property name.
 */
using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Base;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Models.EntityRecognition
{
    [MessagePackObject(keyAsPropertyName: true)]
    public class SpotterModel : StorableObjectData<SpotterModel>
    {
        /// <summary>
        /// On load, any property whose key is absent from the stored map stays null or false.
        /// </summary>
        public HashSet<ulong> Hashes { get; set; }
        public List<HashSet<ulong>> MultiGramHashes { get; set; }
        public string CaptureTag { get; set; }
        public Dictionary<int, TokenizationException> TokenizerExceptions { get; set; }
        public bool IgnoreOnlyNumeric { get; set; }
        public bool IgnoreCase { get; set; }
    }
}
