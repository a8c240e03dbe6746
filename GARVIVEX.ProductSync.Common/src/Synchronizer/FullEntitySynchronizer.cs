/*
 * Runs a full synchronization as a fixed sequence of steps chosen by the request flags. Each step
 * loads entities from the repository and pushes them through the base class, and the created and
 * updated ids of every step are merged into one SyncResult. Steps are awaited one after another in
 * this order: catalogs and categories; colors, styles and sizes; products; product variants;
 * product-to-catalog and product-to-category relations; and finally translations. Translations run
 * only for groups that were themselves requested, and every step receives the same SyncFrom value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using GARVIVEX.ProductSync.Common.Results;
using Microsoft.Extensions.Logging;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    public class FullEntitySynchronizer : FullEntitySynchronizerBase, IFullEntitySynchronizer
    {
        public FullEntitySynchronizer(
            IEntitySynchronizer entitySynchronizer,
            IDataverseRepository repository,
            ILogger<FullEntitySynchronizer> logger,
            IConfigurationReader configurationReader) : base(entitySynchronizer, repository, logger, configurationReader)
        {
        }

        /// <summary>
        /// A request with every flag off returns an empty result without calling the repository.
        /// </summary>
        public async Task<SyncResult> SyncEntitiesAsync(IFullEntitySynchronizerRequest synchronizerRequest)
        {
            var syncResult = new SyncResult();

            if (synchronizerRequest.SyncTaxonomies)
            {
                // ContinueWith runs before the await completes, so only one step at a time appends
                // to the shared syncResult lists. If loading a step's entities throws, reading
                // Result rethrows inside the continuation, the await fails and the remaining steps
                // are skipped.
                await SyncCatalogsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    // Only created and updated ids are merged; deleted ids from a step are not
                    // carried into the combined result.
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
                await SyncCategoriesAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
            }

            if (synchronizerRequest.SyncDimensions)
            {
                await SyncColorsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
                await SyncStylesAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
                await SyncSizesAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
            }

            if (synchronizerRequest.SyncProducts)
            {
                await SyncProductsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
            }
            
            if (synchronizerRequest.SyncProductVariants)
            {
                await SyncProductVariantsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
            }

            if (synchronizerRequest.SyncRelations)
            {
                await SyncProductToCatalogRelationsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
                await SyncProductToCategoryRelationsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                {
                    syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                });
            }

            // Translation steps are gated twice: SyncTranslations alone syncs nothing unless the
            // matching entity group flag is also set.
            if (synchronizerRequest.SyncTranslations)
            {
                if (synchronizerRequest.SyncTaxonomies)
                {
                    await SyncCatalogTranslationsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                    {
                        syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                        syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                    });
                    await SyncCategoryTranslationsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                    {
                        syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                        syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                    });
                }

                // Products and variants share one translation step, so it runs once even when both
                // flags are set.
                if (synchronizerRequest.SyncProducts || synchronizerRequest.SyncProductVariants)
                {
                    await SyncProductTranslationsAsync(synchronizerRequest.SyncFrom).ContinueWith(syncFunction =>
                    {
                        syncResult.CreatedEntityIds.AddRange(syncFunction.Result.CreatedEntityIds);
                        syncResult.UpdatedEntityIds.AddRange(syncFunction.Result.UpdatedEntityIds);
                    });
                }
            }

            // The result carries no count of failed entities; the base class only logs those.
            return syncResult;
        }
    }

}
