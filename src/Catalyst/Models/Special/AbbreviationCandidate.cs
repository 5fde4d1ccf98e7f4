/*
 * Carries one abbreviation with its description and surrounding context strings, stored as a
 * MessagePack map keyed by property name.
 */
using System.Collections.Generic;
using MessagePack;

namespace IxvoNo.Catalyst.Models.Special
{
    [MessagePackObject(keyAsPropertyName: true)]
    public class AbbreviationCandidate
    {
        public string Abbreviation { get; set; }
        public string Description { get; set; }
        public IReadOnlyList<string> Context { get; set; }
    }
}
