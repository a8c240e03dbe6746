/*
 * Supplies one protected step per entity kind. Each step loads mapped entities from the repository
 * for a SyncFrom value and passes them one by one to the entity synchronizer. Per-entity results
 * are folded into a fresh SyncResult. An entity whose sync throws is logged to the console and the
 * logger, counted and skipped, so one bad entity doesn't stop the rest of a step. The separator
 * for joining validation failures is read from configuration once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using GARVIVEX.ProductSync.Common.Results;
using Microsoft.Extensions.Logging;
using Dortenex.M.Sdk.Exceptions;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    public abstract class FullEntitySynchronizerBase
    {
        /// <summary>
        /// Joins a ValidationException's failures into one log line. It is read only at
        /// construction, so later configuration changes are not picked up.
        /// </summary>
        private readonly string delimiter;
        private readonly IEntitySynchronizer entitySynchronizer;
        private readonly ILogger<FullEntitySynchronizerBase> logger;
        private readonly IDataverseRepository repository;

        protected FullEntitySynchronizerBase(IEntitySynchronizer entitySynchronizer,
            IDataverseRepository repository,
            ILogger<FullEntitySynchronizerBase> logger,
            IConfigurationReader configurationReader)
        {
            this.entitySynchronizer = entitySynchronizer;
            this.repository = repository;
            this.logger = logger;
            this.delimiter = configurationReader.GetConfigurationValue("ConfigurationSettings:DefaultSeparator");
        }

        /// <summary>
        /// Each step is virtual, so a subclass can change how one entity kind is loaded without
        /// touching the others; all steps share SyncEntityAsync.
        /// </summary>
        protected virtual async Task<SyncResult> SyncCatalogsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetCatalogsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncCatalogTranslationsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetCatalogTranslationsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncCategoriesAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetCategoriesAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncCategoryTranslationsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetCategoryTranslationsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncColorsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetColorsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncStylesAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetStylesAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncSizesAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetSizesAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncProductsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetProductsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncProductVariantsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetProductVariantsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncProductTranslationsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetProductTranslationsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncProductToCatalogRelationsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetProductToCatalogRelationsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }
        protected virtual async Task<SyncResult> SyncProductToCategoryRelationsAsync(DateTime? syncFrom)
        {
            var sourceEntities = await repository.GetProductToCategoryRelationsAsync(syncFrom);
            return await SyncEntityAsync(sourceEntities);
        }

        /// <summary>
        /// Expects a non-null list, since foreach over null throws. An empty list yields an empty
        /// result and prints a failure count of zero. Entities are awaited one at a time, in list
        /// order.
        /// </summary>
        private async Task<SyncResult> SyncEntityAsync(List<MappedEntity> sourceEntities)
        {
            var syncResult = new SyncResult();
            long failedSync = 0;

            foreach (var sourceEntity in sourceEntities)
            {
                try
                {
                    // Only the created and updated ids are copied from each per-entity result.
                    var syncFunction = await entitySynchronizer.SyncEntityAsync(sourceEntity);
                    syncResult.CreatedEntityIds.AddRange(syncFunction.CreatedEntityIds);
                    syncResult.UpdatedEntityIds.AddRange(syncFunction.UpdatedEntityIds);
                }
                catch (ValidationException exception)
                {
                    // When Failures is null, only the exception message is logged. Otherwise, two
                    // failures whose text is "A" and "B" with separator ";" give "A;B".
                    var errorMessage = exception.Failures == null ? string.Empty : string.Join(delimiter, exception.Failures);
                    var logMessage = exception.Message + " - " + errorMessage + " -  Mapped entity identifier: " + sourceEntity.TargetIdentifierValue;
                    Console.WriteLine(logMessage);
                    logger.LogError(exception, logMessage);
                    failedSync++;
                }
                catch (Exception exception)
                {
                    // Any other exception is handled the same way but without a failure list. The
                    // ValidationException handler must stay above this one, because C# requires
                    // the more specific catch first.
                    var logMessage = exception.Message + " - Mapped entity identifier: " + sourceEntity.TargetIdentifierValue;
                    Console.WriteLine(logMessage);
                    logger.LogError(exception, logMessage);
                    failedSync++;
                }
            }
            
            // The failure count is only printed, not returned, so the caller's result shows
            // successes only.
            Console.WriteLine($"Failed sync: {failedSync}");
            return syncResult;
        }
    }
}
