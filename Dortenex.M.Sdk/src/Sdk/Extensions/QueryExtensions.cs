/*
 * Query helpers: a property-by-property copy, two ways of setting how much entity data a query
 * loads, and a check on its sorting entries.
 */
using System;
using System.Linq;
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Extensions
{
    public static class QueryExtensions
    {
        public static Query Copy(this Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            // Assigns each listed property onto a new Query; any Query property not listed here
            // keeps the new instance's default.
            return new Query
            {
                Filter = query.Filter,
                Skip = query.Skip,
                Take = query.Take,
                LoadConfiguration = query.LoadConfiguration,
                Sorting = query.Sorting,
                EntityLoadOptions = query.EntityLoadOptions,
                ScrollTime = query.ScrollTime
            };
        }

        public static void MakeSureEntitiesAreLoaded(this Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            // A missing configuration, or one that does not load entities, becomes
            // QueryLoadConfiguration.Default; one that already loads entities is kept with its
            // culture, property and relation options.
            if (query.LoadConfiguration == null || query.LoadConfiguration.LoadEntities == false)
                query.LoadConfiguration = QueryLoadConfiguration.Default;
        }

        public static void MakeSureOnlyIdsAreLoaded(this Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            // Overwrites any existing load configuration, including its culture, property and
            // relation options.
            query.LoadConfiguration = QueryLoadConfiguration.Ids;
        }

        public static void Validate(this Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            // A null Sorting passes; any sort entry with a null FieldType throws
            // ArgumentException.
            if (query.Sorting != null)
                if (query.Sorting.Any(x => x.FieldType == null))
                    throw new ArgumentException("The FieldType on Sorting cannot be null.");
        }
    }
}
