using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods related to data sources in the M.
    /// </summary>
    public interface IDataSourcesClient
    {
        #region Public 

        /// <summary>
        /// Gets all data sources.
        /// </summary>
        /// <returns>A list containing all the data source names.</returns>
        Task<IList<string>> GetAllAsync();

        /// <summary>
        /// Gets a specific data source defined in the M.
        /// </summary>
        /// <returns>The data source with the specified name.</returns>
        Task<IDataSource> GetAsync(string name);

        /// <summary>
        /// Creates a new data source in the M.
        /// </summary>
        /// <param name="dataSource">The data source to create.</param>
        Task CreateAsync(IDataSource dataSource);

        /// <summary>
        /// Updates an existing data source in the M.
        /// </summary>
        /// <param name="dataSource">The data source to update.</param>
        Task UpdateAsync(IDataSource dataSource);

        /// <summary>
        /// Deletes an existing data source in the M.
        /// </summary>
        /// <param name="name"></param>
        Task DeleteAsync(string name);

        #endregion Public
    }
}
