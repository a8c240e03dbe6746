/*
 * Request body naming entities and saved selections, plus the kind of change to make, which is Add
 * by default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SelectSavedSelectionResource : Resource
    {
        /// <summary>
        /// The collections start empty and, having private setters, are filled in place by callers.
        /// </summary>
        public SelectSavedSelectionResource()
        {
            EntityIds = new List<long>();
            SavedSelectionIds = new List<long>();
            Type = SavedSelectionModifyType.Add;
        }

        [JsonProperty("savedSelectionIds")]
        public ICollection<long> SavedSelectionIds { get; private set; }

        [JsonProperty("entityIds")]
        public ICollection<long> EntityIds { get; private set; }

        /// <summary>
        /// Ignore drops Type from the JSON when it equals default(SavedSelectionModifyType), not
        /// when it equals the constructor's Add.
        /// </summary>
        [JsonProperty("type", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public SavedSelectionModifyType Type { get; set;  }
        
    }
}
