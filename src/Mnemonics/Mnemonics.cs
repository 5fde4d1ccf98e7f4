/*
 * Holds the three mnemonic texts that are serialized under the JSON names sound, structure and
 * story.
 */
using System.Text.Json.Serialization;

namespace IxvoNo.Mnemonics
{
    public class Mnemonics
    {
        [JsonPropertyName("sound")]
        public string Sound { get; set; }
        
        [JsonPropertyName("structure")]
        public string Structure { get; set; }
        
        [JsonPropertyName("story")]
        public string MentalStory { get; set; }

        /// <summary>
        /// Copies the three string references, and because strings are immutable the copy is
        /// independent of the original.
        /// </summary>
        public Mnemonics Clone()
        {
            return new Mnemonics {Sound = Sound, Structure = Structure, MentalStory = MentalStory};
        }
    }
}
