using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
    /// <summary>
    /// Condition Class
    /// </summary>
    public class Condition : ICondition
    {
        /// <summary>
        /// IList{long} EntityIds
        /// </summary>
        public IList<long> EntityIds { get; set; } = new List<long>();

        /// <summary>
        /// IList{long} DirectEntityIds
        /// </summary>
        public IList<long> DirectEntityIds { get; set; } = new List<long>();
    }
}
