/*
 * Converts data sources between the API DataSourceResource and the SDK IDataSource.
 * MapDataSourceAsync first resolves the creator and modifier links to ids. It then builds a
 * FlatDataSource or a HierarchicalDataSource according to resource.Type, mapping hierarchical
 * children recursively. Map goes the other way: it converts the SDK type through
 * DataSourceTypeMapper and walks the values recursively, emitting children only for hierarchical
 * values. Null inputs return null, null value lists become empty arrays, and an unrecognised type
 * throws InternalException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Base.DataSources;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class DataSourceMapper : IDataSourceMapper
    {
        private readonly IExtendedMClient _client;

        internal DataSourceMapper(IExtendedMClient client)
        {
            client.NotNull(nameof(client));

            _client = client;
        }

        public async Task<IDataSource> MapDataSourceAsync(DataSourceResource resource)
        {
            if (resource == null)
                return null;

            // Both link lookups are awaited before the type is checked, so an unsupported type
            // still costs two lookups before it throws.
            var createdBy = await _client.LinkHelper.IdFromEntityAsync(resource.CreatedBy).ConfigureAwait(false);
            var modifiedBy = await _client.LinkHelper.IdFromEntityAsync(resource.ModifiedBy).ConfigureAwait(false);
            // Missing labels become an empty dictionary, so the data source constructors always
            // receive a non-null label map.
            var labels = resource.Labels ?? new Dictionary<System.Globalization.CultureInfo, string>();

            DataSourceBase dataSource;
            // Only Flat and Hierarchical are handled; any other resource type reaches the else
            // branch and throws InternalException.
            if (resource.Type == Dortenex.M.Sdk.Resources.Base.DataSourceType.Flat)
            {
                var values = MapFlatDataSourceValues(resource.Values);
                dataSource = new FlatDataSource(resource.Name, labels, values);
            }
            else if (resource.Type == Dortenex.M.Sdk.Resources.Base.DataSourceType.Hierarchical)
            {
                var values = MapHierarchicalDataSourceValues(resource.Values);
                dataSource = new HierarchicalDataSource(resource.Name, labels, values);
            }
            else
            {
                throw new InternalException($"Datasource type with name '{resource.Type}' is not supported.");
            }

            // Audit and ownership fields are assigned after construction, on the common
            // DataSourceBase type.
            dataSource.CreatedBy = createdBy;
            dataSource.CreatedOn = resource.CreatedOn;
            dataSource.ModifiedBy = modifiedBy;
            dataSource.ModifiedOn = resource.ModifiedOn;
            dataSource.IsSystemOwned = resource.IsSystemOwned;
            dataSource.Name = resource.Name;

            return dataSource;
        }

        public DataSourceResource Map(IDataSource ds)
        {
            if (ds == null)
                return null;

            // DataSourceTypeMapper throws InternalException for any SDK type other than Flat or
            // Hierarchical.
            var type = DataSourceTypeMapper.Map(ds.Type);
            var values = MapValues(ds.GetDataSourceValues());

            // Audit fields such as CreatedBy and ModifiedOn are not copied in this direction.
            var dataSource = new DataSourceResource
            {
                IsSystemOwned = ds.IsSystemOwned,
                Name = ds.Name,
                Type = type,
                Values = values,
                Labels = new Dictionary<System.Globalization.CultureInfo, string>()
            };

            // Each label pair is added to the new dictionary, so a repeated key would make
            // Dictionary.Add throw ArgumentException.
            foreach (var pair in ds.Labels)
            {
                dataSource.Labels.Add(pair.Key, pair.Value);
            }

            return dataSource;
        }

        private static IList<IFlatDataSourceValue> MapFlatDataSourceValues(IEnumerable<DataSourceValue> dataSourceValues)
        {
            if (dataSourceValues == null)
                return Array.Empty<IFlatDataSourceValue>();

            // Select keeps null elements as null entries, so the output has the same length and
            // order as the input.
            return dataSourceValues.Select(MapFlatDataSourceValue).ToList();
        }

        private static IFlatDataSourceValue MapFlatDataSourceValue(DataSourceValue dataSourceValue)
        {
            if (dataSourceValue == null)
                return null;

            return new FlatDataSourceValue(dataSourceValue.Identifier, dataSourceValue.Labels);
        }

        private static IList<IHierarchicalDataSourceValue> MapHierarchicalDataSourceValues(IEnumerable<DataSourceValue> dataSourceValues)
        {
            if (dataSourceValues == null)
                return Array.Empty<IHierarchicalDataSourceValue>();

            return dataSourceValues.Select(MapHierarchicalDataSourceValue).ToList();
        }

        private static IHierarchicalDataSourceValue MapHierarchicalDataSourceValue(DataSourceValue dataSourceValue)
        {
            if (dataSourceValue == null)
                return null;

            // Children are mapped by recursing into this same method. For example, a value with
            // two children that each have one child yields a tree of five mapped values.
            var values = dataSourceValue.Values == null
                ? (IList<IHierarchicalDataSourceValue>)Array.Empty<IHierarchicalDataSourceValue>()
                : dataSourceValue.Values.Select(MapHierarchicalDataSourceValue).ToList();

            return new HierarchicalDataSourceValue(dataSourceValue.Identifier, dataSourceValue.Labels, values);
        }

        private IList<DataSourceValue> MapValues(IEnumerable<IDataSourceValue> values)
        {
            if (values == null)
                return Array.Empty<DataSourceValue>();

            // Count() enumerates the values once for capacity, and the loop enumerates them again.
            var items = new List<DataSourceValue>(values.Count());
            foreach (var item in values)
            {
                var mapped = MapValue(item);
                items.Add(mapped);
            }

            return items;
        }

        private DataSourceValue MapValue(IDataSourceValue dataSourceValue)
        {
            if (dataSourceValue == null)
                return null;

            var value = new DataSourceValue
            {
                Identifier = dataSourceValue.Identifier,
                Labels = dataSourceValue.Labels
            };

            // Only hierarchical values carry children. Flat values leave Values as the
            // DataSourceValue initialiser sets it.
            if (dataSourceValue is IHierarchicalDataSourceValue hierarchicalValue)
            {
                // Recursing through MapValues maps the whole subtree depth-first, keeping sibling
                // order.
                var values = MapValues(hierarchicalValue.Values);
                value.Values = values;
            }

            return value;
        }        
    }
}
