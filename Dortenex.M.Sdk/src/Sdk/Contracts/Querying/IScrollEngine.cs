using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents a scroll engine that allows initiating and continuing scrolls.
    /// </summary>
    /// <typeparam name="T">The specific type of the scroll result.</typeparam>
    public interface IScrollEngine<T> where T : class, IScrollResult
    {
        /// <summary>
        /// Initiates a scroll over a query and returns the scroll result.
        /// Scroll queries do not support cursor loading and aggregations.
        /// As breaking changes are expected final APIs, scrolling queries should be used only for exporting purposes.
        /// </summary>
        /// <param name="query">The <see cref="Query"/>.</param>
        /// <param name="queryLoadConfiguration">The <see cref="IQueryLoadConfiguration"/>.</param>
        /// <returns>The <see cref="IScrollResult"/> of type <typeparamref name="T"/>.</returns>
        Task<T> StartScrollAsync(Query query, IQueryLoadConfiguration queryLoadConfiguration);

        /// <summary>
        /// Continues a scroll and returns the scroll result.
        /// </summary>
        /// <param name="scrollId">The scroll identifier.</param>
        /// <param name="scrollTime">The <see cref="TimeSpan"/>.</param>
        /// <param name="loadConfiguration">The <see cref="IQueryLoadConfiguration"/>.</param>
        /// <param name="offset">
        /// The offset from which the scroll should continue. Provide -1 for the Framework to calculate the
        /// next optimal offset dynamically.
        /// </param>
        /// <returns>The <see cref="IScrollResult"/> of type <typeparamref name="T"/>.</returns>
        Task<T> ContinueScrollAsync(string scrollId, TimeSpan scrollTime, IQueryLoadConfiguration loadConfiguration, long offset);
    }
}
