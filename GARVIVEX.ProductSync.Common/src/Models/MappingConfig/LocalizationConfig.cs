/*
 * Localization settings: a source name and a string-to-string mapping.
 */
using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class LocalizationConfig
    {
        public string Source { get; set; }
        public Dictionary<string, string> Mapping { get; set; }
    }
}
