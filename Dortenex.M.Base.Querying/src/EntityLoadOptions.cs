/*
 * Converts the older JSON-shaped load settings into an IQueryLoadConfiguration, one branch per
 * option. LoadEntities is copied as is, and properties, relations and cultures are each mapped
 * from a string list where null and empty count as the same case.
 */
namespace Dortenex.M.Base.Querying
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Framework.Essentials.LoadConfigurations;
    using Framework.Essentials.LoadOptions;
    using Newtonsoft.Json;

    [Obsolete("For backward compatibility only. New code should use LoadConfiguration instead.")]
    public class EntityLoadOptions
    {
        [JsonProperty("load_entities")]
        public bool LoadEntities { get; set; }

        /// <summary>
        /// Defaults to the wildcard, so a fresh instance or JSON without this key loads all
        /// properties, while an explicit JSON null or empty array maps to None.
        /// </summary>
        [JsonProperty("properties_to_load")]
        public IEnumerable<string> PropertiesToLoad { get; set; } = new[] { "*" };

        [JsonProperty("relations_to_load")]
        public IEnumerable<string> RelationsToLoad { get; set; }

        [JsonProperty("cultures_to_load")]
        public IEnumerable<string> CulturesToLoad { get; set; }

        /// <summary>
        /// Any, Contains and ToArray each walk a list again, so a lazy sequence is read several
        /// times.
        /// </summary>
        public IQueryLoadConfiguration ToQueryLoadConfiguration()
        {
            var loadConfig = new QueryLoadConfiguration {LoadEntities = LoadEntities};

            // convert property load option
            if (PropertiesToLoad == null || !PropertiesToLoad.Any())
            {
                loadConfig.PropertyLoadOption = PropertyLoadOption.None;
            }
            else if (PropertiesToLoad.Contains("*"))
            {
                // A "*" anywhere wins over named entries: ["name", "*"] still yields All.
                loadConfig.PropertyLoadOption = PropertyLoadOption.All;
            }
            else
            {
                loadConfig.PropertyLoadOption = new PropertyLoadOption(PropertiesToLoad.ToArray());
            }

            // convert relation load option
            if (RelationsToLoad == null || !RelationsToLoad.Any())
            {
                loadConfig.RelationLoadOption = RelationLoadOption.None;
            }
            else
            {
                // Relations have no wildcard check, so a "*" entry is passed on as an ordinary
                // name.
                loadConfig.RelationLoadOption = new RelationLoadOption(RelationsToLoad.ToArray());
            }

            // convert culture load option
            if (CulturesToLoad == null || !CulturesToLoad.Any())
            {
                // Unlike properties, an absent culture list maps to Default rather than None.
                loadConfig.CultureLoadOption = CultureLoadOption.Default;
            }
            else if (CulturesToLoad.Contains("*"))
            {
                loadConfig.CultureLoadOption = CultureLoadOption.All;
            }
            else
            {
                loadConfig.CultureLoadOption = new CultureLoadOption(CulturesToLoad.ToArray());
            }

            return loadConfig;
        }
    }
}
