using GARVIVEX.ProductSync.Common.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Repository
{
    /// <summary>
    /// Each method reads one kind of record and returns it already mapped, so callers never handle
    /// raw Dataverse rows.
    /// </summary>
    public interface IDataverseRepository
    {
        /// <summary>
        /// Gets the catalogs asynchronous.
        /// </summary>
        /// <param name="syncFrom">The synchronize from.</param>
        /// <returns></returns>
        Task<List<MappedEntity>> GetCatalogsAsync(DateTime? syncFrom);

        /// <summary>
        /// Gets the catalog translations asynchronous.
        /// </summary>
        /// <param name="syncFrom">The synchronize from.</param>
        /// <returns></returns>
        Task<List<MappedEntity>> GetCatalogTranslationsAsync(DateTime? syncFrom);

        /// <summary>
        /// Gets the categories asynchronous.
        /// </summary>
        /// <param name="syncFrom">The synchronize from.</param>
        /// <returns></returns>
        Task<List<MappedEntity>> GetCategoriesAsync(DateTime? syncFrom);

        /// <summary>
        /// Gets the category translations asynchronous.
        /// </summary>
        /// <param name="syncFrom">The synchronize from.</param>
        /// <returns></returns>
        Task<List<MappedEntity>> GetCategoryTranslationsAsync(DateTime? syncFrom);
        /// <summary>
        /// As with the methods above, syncFrom limits the read by the given date, and null reads
        /// without that limit.
        /// </summary>
        Task<List<MappedEntity>> GetColorsAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetStylesAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetSizesAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetProductsAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetProductVariantsAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetProductTranslationsAsync(DateTime? syncFrom);
        /// <summary>
        /// Relations and translations come back as their own mapped entities, so the synchronizer
        /// can delete them apart from the entities they join.
        /// </summary>
        Task<List<MappedEntity>> GetProductToCatalogRelationsAsync(DateTime? syncFrom);
        Task<List<MappedEntity>> GetProductToCategoryRelationsAsync(DateTime? syncFrom);
    }
}
