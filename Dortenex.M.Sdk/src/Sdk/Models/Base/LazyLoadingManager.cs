/*
 * Provides one shared precondition check for lazy loading. It rejects a null entity and throws
 * InvalidOperationException when the entity reports that it cannot lazy load.
 */
using System;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    public static class LazyLoadingManager
    {
        public static void EnsureLazyLoadingIsPossible(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            if (entity.CanDoLazyLoading() == false)
            {
                throw new InvalidOperationException(
                    "Cannot do any lazy loading on an entity that has not been persisted yet.");
            }
        }
    }
}
