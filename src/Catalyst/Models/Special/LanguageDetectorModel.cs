using System.Collections.Generic;
using MessagePack;
using IxvoNo.Catalyst.Mosaik.Core;

namespace IxvoNo.Catalyst.Models.Special
{
    /// <summary>
    /// Stored keyed by property name; the inner dictionaries' keys are Language values.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public class LanguageDetectorModel
    {
        public Dictionary<int, Dictionary<Language, double>> WordLanguageProbabilities { get; set; }
        public List<Language> Languages { get; set; }
    }
}
