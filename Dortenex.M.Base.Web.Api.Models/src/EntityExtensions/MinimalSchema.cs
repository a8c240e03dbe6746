/*
 * Defines the JSON shape of a trimmed-down entity definition schema: its name plus lists of
 * property and relation descriptors, with marked fields required on read. A separate helper parses
 * a pipe-delimited string that describes a relation and the definitions and properties reached
 * through it.
 */
using Newtonsoft.Json;
using Dortenex.M.Framework.Utilities;
using System;
using System.Collections.Generic;
using dortenex.m.platform.services.common;

namespace Dortenex.M.Base.Web.Api.Models.EntityExtensions
{
    public class MinimalSchema
    {
        public MinimalSchema()
        {
        }

        public MinimalSchema(string name)
        {
            Guard.NotNullOrWhiteSpace(nameof(name), name);
            DefinitionName = name;
        }

        /// <summary>
        /// Required.Always makes deserialization fail when definition_name is missing or null.
        /// </summary>
        [JsonProperty("definition_name", Required = Required.Always)]
        public string DefinitionName { get; set; }

        /// <summary>
        /// Under Json.NET's default object creation handling, items that are read are added to this
        /// pre-created list rather than replacing it.
        /// </summary>
        [JsonProperty("properties")]
        public IList<PropertyData> Properties { get; private set; } = new List<PropertyData>();

        [JsonProperty("relations")]
        public IList<RelationData> Relations { get; private set; } = new List<RelationData>();
    }

    public class PropertyData
    {
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("multilingual")]
        public bool IsMultilingual { get; set; }

        [JsonProperty("multivalue")]
        public bool IsMultiValue { get; set; }

        [JsonProperty("datasource")]
        public bool HasDataSource { get; set; }

        [JsonProperty("type", Required = Required.Always)]
        public string DataType { get; set; }

        /// <summary>
        /// Json.NET calls these ShouldSerialize methods, so each flag is written only when true.
        /// </summary>
        public bool ShouldSerializeIsMultilingual()
        {
            return IsMultilingual;
        }

        public bool ShouldSerializeIsMultiValue()
        {
            return IsMultiValue;
        }

        public bool ShouldSerializeHasDataSource()
        {
            return HasDataSource;
        }
    }

    public class RelatedPathPropertiesInfo
    {
        public string RelationName { get; set; }

        public IList<string> DefinitionNames { get; set; } = new List<string>();

        public IList<string> PropertyNames { get; set; } = new List<string>();

        public static RelatedPathPropertiesInfo Parse(string value)
        {
            // Example: "rel|DefA,DefB|p1,,p2" gives relation rel, definitions DefA and DefB, and
            // properties p1 and p2, since empty entries are dropped; any input without exactly two
            // pipes throws.
            var info  = value.Split('|');

            if (info.Length != 3)
            {
                throw new ArgumentException($"Invalid relation specified. Expected format: <relation>|<definition...>|<property...>", nameof(value));
            }

            var relationName = info[0];

            var definitions = info[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            var properties = info[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // The lists are the split arrays, so they are fixed-size and cannot be added to.
            return new RelatedPathPropertiesInfo() { RelationName = relationName, DefinitionNames =  definitions,  PropertyNames = properties };
        }
    }

    public class RelationData
    {
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("cardinality", Required = Required.Always)]
        public Cardinality Cardinality { get; set; }

        [JsonProperty("role", Required = Required.Always)]
        public Role Role { get; set; }
    }
}
