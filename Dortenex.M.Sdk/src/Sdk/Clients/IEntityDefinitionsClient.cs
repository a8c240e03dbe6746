using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with entity definitions.
    /// </summary>
    /// <remarks>
    /// Getter methods will query the metadata API each time they are called and do not cache results in the background. Getter methods ending with "Cached" will use a cache in memory during the lifetime of the IClient and will first try using the cache before querying the metadata API.
    /// </remarks>
    public interface IEntityDefinitionsClient
    {
        #region Getters

        /// <summary>
        /// Gets an entity definition by its name.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="name">The name of the entity definition to retrieve.</param>
        /// <returns>The entity definition with the specified name.</returns>
        Task<IEntityDefinition> GetAsync(string name);

        /// <summary>
        /// Gets an entity definition by its name.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="name">The name of the entity definition to retrieve.</param>
        /// <returns>The entity definition with the specified name.</returns>
        Task<IEntityDefinition> GetCachedAsync(string name);

        /// <summary>
        /// Gets an entity definition by its unique identifier.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="id">The unique numerical identifier of the entity definition to retrieve.</param>
        /// <returns>The entity definition with the specified unique identifier.</returns>
        Task<IEntityDefinition> GetAsync(long id);

        /// <summary>
        /// Gets an entity definition by its unique identifier.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="id">The unique identifier of the entity definition to retrieve.</param>
        /// <returns>The entity definition with the specified unqiue identifier.</returns>
        Task<IEntityDefinition> GetCachedAsync(long id);

        /// <summary>
        /// Gets the unique name of an entity definition by its numerical identifier.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="id">The unique identifier of the entity definition of which the name should be retrieved.</param>
        /// <returns>The unique name of the entity definition that matches the specified numerical identifier.</returns>
        Task<string> GetNameAsync(long id);

        /// <summary>
        /// Gets the unique name of an entity definition by its numerical identifier.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="id">The unique identifier of the entity definition of which the name should be retrieved.</param>
        /// <returns>The unique name of the entity definition that matches the specified numerical identifier.</returns>
        Task<string> GetNameCachedAsync(long id);

        /// <summary>
        /// Gets the unique names of multiple entity definitions by their numerical identifiers.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="ids">The unique numerical identifiers of the definitions of which the names should be retrieved.</param>
        /// <returns>A dictionary where the key is the unique identifier of an entity definition and the value is the unique name of such. It is not guaranteed that this map will contain all specified identifiers.</returns>
        Task<IDictionary<long, string>> GetNamesAsync(IEnumerable<long> ids);

        /// <summary>
        /// Gets the unique names of multiple entity definitions by their numerical identifiers.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="ids">The unique numerical identifiers of the definitions of which the names should be retrieved.</param>
        /// <returns>A dictionary where the key is the unique identifier of an entity definition and the value is the unique name of such. It is not guaranteed that this map will contain all specified identifiers.</returns>
        Task<IDictionary<long, string>> GetNamesCachedAsync(IEnumerable<long> ids);

        /// <summary>
        /// Gets the unique identifier of an entity definition by its name.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="name">The name of the entity definition of which the identifier should be retrieved.</param>
        /// <returns>The unique numerical identifier of the entity definition that matches the specified name.</returns>
        Task<long?> GetIdAsync(string name);

        /// <summary>
        /// Gets the unique identifier of an entity definition by its name.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="name">The name of the entity definition of which the identifier should be retrieved.</param>
        /// <returns>The unique numerical identifier of the entity definition that matches the specified name.</returns>
        Task<long?> GetIdCachedAsync(string name);

        /// <summary>
        /// Gets multiple entity definitions by their unique names.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="names">The unique names of the entity definition to retrieve.</param>
        /// <returns>The entity definitions with the specified unique names.</returns>
        Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<string> names);

        /// <summary>
        /// Gets multiple entity definitions by their unique names.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="names">The unique names of the entity definition to retrieve.</param>
        /// <returns>The entity definitions with the specified unique names.</returns>
        Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<string> names);

        /// <summary>
        /// Gets multiple entity definitions by their unique identifiers.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="ids">The unique numerical identifiers of the entity definition to retrieve.</param>
        /// <returns>The entity definitions with the specified unique numerical identifiers.</returns>
        Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<long> ids);

        /// <summary>
        /// Gets multiple entity definitions by their unique identifiers.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="ids">The unique numerical identifiers of the entity definition to retrieve.</param>
        /// <returns>The entity definitions with the specified unique numerical identifiers.</returns>
        Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<long> ids);

        /// <summary>
        /// Gets multiple entity definition unique identifiers by their unique names.
        /// </summary>
        /// <remarks>
        /// Queries the metadata API every time the method is called.
        /// </remarks>
        /// <param name="names">The unique names of the entity definitions of which the numeric identifies should be retrieved.</param>
        /// <returns>The numeric identifiers of wich the unique names match the names provided as an argument.</returns>
        Task<IDictionary<string, long>> GetIdsAsync(IEnumerable<string> names);

        /// <summary>
        /// Gets multiple entity definition unique identifiers by their unique names.
        /// </summary>
        /// <remarks>
        /// Uses an in memory cache during the lifetime of the IClient and will first try using the cache before querying the metadata API.
        /// </remarks>
        /// <param name="names">The unique names of the entity definitions of which the numeric identifies should be retrieved.</param>
        /// <returns>The numeric identifiers wich the unique names match the names provided as an argument.</returns>
        Task<IDictionary<string, long>> GetIdsCachedAsync(IEnumerable<string> names);


        /// <summary>
        /// Gets multiple entity definition unique identifiers by their unique names.
        /// </summary>
        /// <param name="names">The unique names of the entity definitions of which the numeric identies should be retrieved.</param>
        /// <returns>The numeric identifiers of wich the unique names match the names provided as an argument.</returns>
        [System.Obsolete]
        Task<IList<long>> GetManyIdsAsync(IEnumerable<string> names);


        /// <summary>
        /// Gets multiple entity definitions by range.
        /// </summary>
        /// <param name="skip">The amount of entity definitions that should be skipped in the resulting set.</param>
        /// <param name="take">The amount of entity definitions that should be taken in the resulting set.</param>
        /// <returns>A result containing all entity definitions that satisfy the specified range.</returns>
        Task<IEntityDefinitionQueryResult> GetRangeAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take);

        /// <summary>
        /// Gets the unique identifiers of multiple entity definitions by range.
        /// </summary>
        /// <param name="skip">The amount of id's that should be skipped in the resulting set.</param>
        /// <param name="take">The amount of id's that should be taken in the resulting set.</param>
        /// <returns>A result containing the unique numerical identifiers of all entity definitions that satisfy the specified range.</returns>
        Task<IIdQueryResult> GetRangeIdsAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take);

        #endregion Getters

        /// <summary>
        /// Saves an entity definition to the M.
        /// </summary>
        /// <param name="entityDefinition">The entity definition to save.</param>
        /// <returns>The unique numerical identifier of the saved entity definition.</returns>
        Task<long> SaveAsync(IEntityDefinition entityDefinition);

        /// <summary>
        /// Deletes an entity definition from the M.
        /// </summary>
        /// <param name="id">The unique numerical identifier of the entity definition to delete.</param>
        /// <returns>A task that can be awaited.</returns>
        Task DeleteAsync(long id);

        /// <summary>
        /// Deletes an entity definition from the M.
        /// </summary>
        /// <param name="name">The unique name of the entity definition to delete.</param>
        /// <returns>A task that can be awaited.</returns>
        Task DeleteAsync(string name);

        /// <summary>
        /// Creates an iterator that can be used to iterate over entity definitions.
        /// </summary>
        /// <returns>An iterator that can be used to iterate over entity definitions.</returns>
        IEntityDefinitionIterator CreateEntityDefinitionIterator(long pageSize = Defaults.Iterating.PageSize);

        /// <summary>
        /// Creates an iterator that can be used to iterate over entity definition id's.
        /// </summary>
        /// <returns>An iterator that can be used to iterate over entity definition id's.</returns>
        IIdIterator CreateEntityDefinitionIdIterator(long pageSize = Defaults.Iterating.PageSize);
    }
}
