/*
 * Converts member definitions in both directions between the resource types (MemberDefinition,
 * PropertyDefinition, RelationDefinition under Resources.Base) and the SDK model types built on
 * IMemberDefinition. Each direction has a list method that awaits a single-item method for each
 * element in turn. The single-item method dispatches on runtime type to a property or relation
 * mapper and then copies the fields shared by all members onto the result. Links to data sources
 * and associated entity definitions become names going to the model and are turned back into links
 * going to the resource, both through client.LinkHelper. A member or property type with no branch
 * here raises InternalException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Resources.Base;
using PropertyDefinition = Dortenex.M.Sdk.Resources.Base.PropertyDefinition;
using StringPropertyDefinition = Dortenex.M.Sdk.Resources.Base.StringPropertyDefinition;
using LongPropertyDefinition = Dortenex.M.Sdk.Resources.Base.LongPropertyDefinition;
using JsonPropertyDefinition = Dortenex.M.Sdk.Resources.Base.JsonPropertyDefinition;
using IntegerPropertyDefinition = Dortenex.M.Sdk.Resources.Base.IntegerPropertyDefinition;
using DecimalPropertyDefinition = Dortenex.M.Sdk.Resources.Base.DecimalPropertyDefinition;
using DateTimeOffsetPropertyDefinition = Dortenex.M.Sdk.Resources.Base.DateTimeOffsetPropertyDefinition;
using DateTimePropertyDefinition = Dortenex.M.Sdk.Resources.Base.DateTimePropertyDefinition;
using BooleanPropertyDefinition = Dortenex.M.Sdk.Resources.Base.BooleanPropertyDefinition;
using Dortenex.M.Sdk.Utilities;

using LocalMemberDefinition = Dortenex.M.Sdk.Resources.Base.MemberDefinition;
using LocalRelationDefinition = Dortenex.M.Sdk.Resources.Base.RelationDefinition;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class MemberDefinitionMapper
    {
        /// <summary>
        /// Returns an empty array rather than null for a null input. Elements are mapped one at a
        /// time, each awaited before the next, so the output order matches the input order. A null
        /// element yields a null entry, because the single-item overload returns null for it.
        /// </summary>
        public static async Task<IList<IMemberDefinition>> MapMemberDefinitionsAsync(IWebMClient client, IEnumerable<LocalMemberDefinition> memberDefinitions)
        {
            if (memberDefinitions == null)
            {
                return new IMemberDefinition[0];
            }

            // Count() is used only to presize the list; on a lazy sequence it enumerates once here
            // and again in the loop.
            var ret = new List<IMemberDefinition>(memberDefinitions.Count());

            foreach (var memberDefinition in memberDefinitions)
            {
                var mapped = await MapMemberDefinitionAsync(client, memberDefinition).ConfigureAwait(false);
                ret.Add(mapped);
            }

            return ret;
        }

        /// <summary>
        /// Builds the concrete model object through the property or relation mapper first and only
        /// then sets the shared fields, so every kind of member gets them. For a relation, the
        /// shared fields written below replace values that MapRelationDefinitionAsync already set
        /// from the same source properties, and conditions are mapped a second time.
        /// </summary>
        public static async Task<IMemberDefinition> MapMemberDefinitionAsync(IWebMClient client, LocalMemberDefinition memberDefinition)
        {
            if (memberDefinition == null)
            {
                return null;
            }

            MemberDefinitionBase definition;

            // A PropertyDefinition is tested before a relation. Any resource matching neither test
            // throws, with its name and runtime type in the message.
            if (memberDefinition is PropertyDefinition propertyDefinition)
            {
                definition = await MapPropertyDefinitionAsync(client, propertyDefinition).ConfigureAwait(false);
            }
            else if (memberDefinition is LocalRelationDefinition relationDefinition)
            {
                definition = await MapRelationDefinitionAsync(client, relationDefinition).ConfigureAwait(false);
            }
            else
            {
                throw new InternalException($"MemberDefinition with name '{memberDefinition.Name}' and type '{memberDefinition.GetType().Name}' is not supported.");
            }

            definition.Conditions = await MemberConditionMapper.MapMemberConditionsAsync(client, memberDefinition.Conditions).ConfigureAwait(false);
            definition.HelpText = MappingUtilities.MapLabels(memberDefinition.HelpText);
            // A null IsSecured or AllowUpdates on the resource becomes the type default on the
            // model. IsSystemOwned and Name are copied as they are.
            definition.IsSecured = memberDefinition.IsSecured ?? default;
            definition.IsSystemOwned = memberDefinition.IsSystemOwned;
            definition.Labels = MappingUtilities.MapLabels(memberDefinition.Labels);
            definition.Name = memberDefinition.Name;
            definition.AllowUpdates = memberDefinition.AllowUpdates ?? default;

            return definition;
        }

        /// <summary>
        /// Picks the model class that matches the resource's concrete property type. Only the
        /// string type carries extra data: a content type, a validation expression and a data
        /// source. After the switch, the search and index flags are copied, and a null flag becomes
        /// the type default. The resource's MultiLanguage and MultiValue feed the model's
        /// IsMultiLanguage and IsMultiValue.
        /// </summary>
        private static async Task<Sdk.Models.Base.PropertyDefinitions.PropertyDefinitionBase> MapPropertyDefinitionAsync(IWebMClient client, PropertyDefinition propertyDefinition)
        {
            Sdk.Models.Base.PropertyDefinitions.PropertyDefinitionBase ret;

            switch (propertyDefinition)
            {
                case BooleanPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.BooleanPropertyDefinition(); break;
                case DateTimeOffsetPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.DateTimeOffsetPropertyDefinition(); break;
                case DateTimePropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.DateTimePropertyDefinition(); break;
                case DecimalPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.DecimalPropertyDefinition(); break;
                case IntegerPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.IntegerPropertyDefinition(); break;
                case JsonPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.JsonPropertyDefinition(); break;
                case LongPropertyDefinition _: ret = new Sdk.Models.Base.PropertyDefinitions.LongPropertyDefinition(); break;
                case StringPropertyDefinition def:
                    var contentType = StringContentTypeMapper.Map(def.ContentType);
                    // Turns the DataSource link into a data source name. This is the only awaited
                    // call on the property path.
                    var dataSourceName = await client.LinkHelper.NameFromDataSourceAsync(def.DataSource).ConfigureAwait(false);

                    ret = new Dortenex.M.Sdk.Models.Base.PropertyDefinitions.StringPropertyDefinition
                    {
                        ContentType = contentType,
                        ValidationExpression = def.ValidationExpression,
                        DataSourceName = dataSourceName
                    };

                    break;
                default:
                    // Reached by any PropertyDefinition subtype not listed above. Adding a
                    // property kind needs a case here and a matching branch in the
                    // model-to-resource overload of MapPropertyDefinitionAsync.
                    throw new InternalException($"MemberDefinition with name '{propertyDefinition.Name}' and type '{propertyDefinition.GetType().Name}' is not supported.");
            }

            // A missing Boost becomes the type default, as do the other nullable flags that
            // follow.
            ret.Boost = propertyDefinition.Boost ?? default;
            ret.IncludedInCompletion = propertyDefinition.IncludedInCompletion ?? default;
            ret.IncludedInContent = propertyDefinition.IncludedInContent ?? default;
            ret.Indexed = propertyDefinition.Indexed ?? default;
            ret.IsMultiLanguage = propertyDefinition.MultiLanguage ?? default;
            ret.IsMandatory = propertyDefinition.IsMandatory ?? default;
            ret.IsMultiValue = propertyDefinition.MultiValue ?? default;
            ret.IsUnique = propertyDefinition.IsUnique ?? default;

            return ret;
        }

        /// <summary>
        /// Role and Cardinality must be present. The guards run before any lookup, so a relation
        /// without them fails before LinkHelper is called. The .Value reads that follow depend on
        /// these guards.
        /// </summary>
        private static async Task<MemberDefinitionBase> MapRelationDefinitionAsync(IWebMClient client, LocalRelationDefinition resource)
        {
            SdkGuard.NotNull(nameof(resource.Role), resource.Role);
            SdkGuard.NotNull(nameof(resource.Cardinality), resource.Cardinality);

            // The associated entity definition link is resolved to its definition name; conditions
            // are then mapped with the same client.
            var associatedEntityDef = await client.LinkHelper.NameFromDefinitionAsync(resource.AssociatedEntityDefinition).ConfigureAwait(false);
            var conditions = await MemberConditionMapper.MapMemberConditionsAsync(client, resource.Conditions).ConfigureAwait(false);

            var cardinality = RelationCardinalityMapper.Map(resource.Cardinality.Value);
            var role = RelationRoleMapper.Map(resource.Role.Value);

            // Only ChildIsMandatory, ParentIsMandatory and IsSecured fall back to their type
            // default when null. The other flags are assigned directly from the resource.
            var ret = new Sdk.Models.Base.RelationDefinition
            {
                AllowNavigation = resource.AllowNavigation,
                AssociatedEntityDefinitionName = associatedEntityDef,
                PathHierarchyScore = resource.PathHierarchyScore,
                Cardinality = cardinality,
                ChildIsMandatory = resource.ChildIsMandatory ?? default,
                CompletionIsCopied = resource.CompletionIsCopied,
                Conditions = conditions,
                ContentIsCopied = resource.ContentIsCopied,
                HelpText = MappingUtilities.MapLabels(resource.HelpText),
                InheritsSecurity = resource.InheritsSecurity,
                IsNested = resource.IsNested,
                IsPathHierarchyRelation = resource.IsPathHierarchyRelation,
                IsPathRelation = resource.IsPathRelation,
                IsRenditionRelation = resource.IsRenditionRelation,
                IsSecured = resource.IsSecured ?? default,
                IsSystemOwned = resource.IsSystemOwned,
                IsTaxonomyHierarchyRelation = resource.IsTaxonomyHierarchyRelation,
                IsTaxonomyRelation = resource.IsTaxonomyRelation,
                Labels = MappingUtilities.MapLabels(resource.Labels),
                AssociatedLabels = MappingUtilities.MapLabels(resource.AssociatedLabels),
                Name = resource.Name,
                NestedPermissions = resource.NestedPermissions,
                ParentIsMandatory = resource.ParentIsMandatory ?? default,
                Role = role
            };

            // Nested properties are added to the collection the new RelationDefinition already
            // holds, because the property is never assigned here. This relies on the model
            // creating that collection. A null source list leaves it as it was created.
            if (resource.NestedProperties != null)
            {
                foreach (var prop in resource.NestedProperties)
                {
                    ret.NestedProperties.Add(prop);
                }
            }

            return ret;
        }

        /// <summary>
        /// This is the reverse list mapping. A null input gives an empty List, not null. Elements
        /// are awaited in order, and a null element produces a null entry.
        /// </summary>
        internal static async Task<List<LocalMemberDefinition>> MapMemberDefinitionsAsync(IWebMClient client, IEnumerable<IMemberDefinition> memberDefinitions)
        {
            if (memberDefinitions == null)
            {
                return new List<LocalMemberDefinition>(0);
            }

            var ret = new List<LocalMemberDefinition>(memberDefinitions.Count());

            foreach (var memberDefinition in memberDefinitions)
            {
                var mapped = await MapMemberDefinitionAsync(client, memberDefinition).ConfigureAwait(false);
                ret.Add(mapped);
            }

            return ret;
        }

        /// <summary>
        /// Builds the resource object through the property or relation mapper and then sets the
        /// shared fields. For relations those fields are not set by MapRelationDefinitionAsync, so
        /// this is the step that gives them a name, labels, conditions and security. IsConditional
        /// is copied only in this direction. The resource-to-model path never reads it.
        /// </summary>
        internal static async Task<LocalMemberDefinition> MapMemberDefinitionAsync(IWebMClient client, IMemberDefinition memberDefinition)
        {
            if (memberDefinition == null)
            {
                return null;
            }

            LocalMemberDefinition resource;

            // The interfaces are tested in order: IPropertyDefinition first, then
            // IRelationDefinition. Anything else throws.
            if (memberDefinition is IPropertyDefinition propertyDefinition)
            {
                resource = await MapPropertyDefinitionAsync(client, propertyDefinition).ConfigureAwait(false);
            }
            else if (memberDefinition is IRelationDefinition relationDefinition)
            {
                resource = await MapRelationDefinitionAsync(client, relationDefinition).ConfigureAwait(false);
            }
            else
            {
                throw new InternalException($"MemberDefinition with name '{memberDefinition.Name}' and type '{memberDefinition.GetType().Name}' is not supported.");
            }

            // The model's values are assigned without defaulting, so IsSecured and AllowUpdates
            // keep whatever the model holds.
            resource.Conditions = await MemberConditionMapper.MapMemberConditionsAsync(client, memberDefinition.Conditions).ConfigureAwait(false);
            resource.HelpText = MappingUtilities.MapLabels(memberDefinition.HelpText);
            resource.IsConditional = memberDefinition.IsConditional;
            resource.IsSecured = memberDefinition.IsSecured;
            resource.IsSystemOwned = memberDefinition.IsSystemOwned;
            resource.Labels = MappingUtilities.MapLabels(memberDefinition.Labels);
            resource.Name = memberDefinition.Name;
            resource.AllowUpdates = memberDefinition.AllowUpdates;

            return resource;
        }

        /// <summary>
        /// A model string property becomes a resource string property, with its content type mapped
        /// and its data source name resolved back to a link. Every other property kind only needs
        /// its resource class created. The shared property flags are then copied across with no
        /// defaulting.
        /// </summary>
        private static async Task<PropertyDefinition> MapPropertyDefinitionAsync(IWebMClient client, IPropertyDefinition propertyDefinition)
        {
            if (propertyDefinition == null)
            {
                return null;
            }

            PropertyDefinition ret;

            if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.StringPropertyDefinition stringPropertyDefinition)
            {
                var contentType = StringContentTypeMapper.Map(stringPropertyDefinition.ContentType);
                Link dataSource = null;

                // A null, empty or whitespace DataSourceName skips the lookup and leaves
                // DataSource null on the resource.
                if (!string.IsNullOrWhiteSpace(stringPropertyDefinition.DataSourceName))
                {
                    dataSource = await client.LinkHelper.DataSourceToLinkAsync(stringPropertyDefinition.DataSourceName).ConfigureAwait(false);
                }

                ret = new StringPropertyDefinition
                {
                    ContentType = contentType,
                    ValidationExpression = stringPropertyDefinition.ValidationExpression,
                    DataSource = dataSource
                };
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.IntegerPropertyDefinition)
            {
                ret = new IntegerPropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.DecimalPropertyDefinition)
            {
                ret = new DecimalPropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.DateTimePropertyDefinition)
            {
                ret = new DateTimePropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.DateTimeOffsetPropertyDefinition)
            {
                ret = new DateTimeOffsetPropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.JsonPropertyDefinition)
            {
                ret = new JsonPropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.BooleanPropertyDefinition)
            {
                ret = new BooleanPropertyDefinition();
            }
            else if (propertyDefinition is Sdk.Models.Base.PropertyDefinitions.LongPropertyDefinition)
            {
                ret = new LongPropertyDefinition();
            }
            else
            {
                // Reached by a model property type that has no branch above. This keeps it in step
                // with the throw in the resource-to-model switch.
                throw new InternalException($"MemberDefinition with name '{propertyDefinition.Name}' and type '{propertyDefinition.GetType().Name}' is not supported.");
            }

            ret.Boost = propertyDefinition.Boost;
            ret.IncludedInCompletion = propertyDefinition.IncludedInCompletion;
            ret.IncludedInContent = propertyDefinition.IncludedInContent;
            ret.Indexed = propertyDefinition.Indexed;
            ret.IsMandatory = propertyDefinition.IsMandatory;
            ret.IsUnique = propertyDefinition.IsUnique;
            // The model's IsMultiLanguage and IsMultiValue map back to the resource's
            // MultiLanguage and MultiValue.
            ret.MultiLanguage = propertyDefinition.IsMultiLanguage;
            ret.MultiValue = propertyDefinition.IsMultiValue;

            return ret;
        }

        /// <summary>
        /// Cardinality and Role are mapped without a null check here, unlike the reverse direction.
        /// Flags are copied as they are, and nested properties are copied into a new list.
        /// </summary>
        private static async Task<LocalRelationDefinition> MapRelationDefinitionAsync(IWebMClient client, IRelationDefinition relationDefinition)
        {
            if (relationDefinition == null)
            {
                return null;
            }

            var cardinality = RelationCardinalityMapper.Map(relationDefinition.Cardinality);
            var role = RelationRoleMapper.Map(relationDefinition.Role);

            var ret = new LocalRelationDefinition
            {
                AllowNavigation = relationDefinition.AllowNavigation,
                AssociatedLabels = MappingUtilities.MapLabels(relationDefinition.AssociatedLabels),
                PathHierarchyScore = relationDefinition.PathHierarchyScore,
                Cardinality = cardinality,
                ChildIsMandatory = relationDefinition.ChildIsMandatory,
                CompletionIsCopied = relationDefinition.CompletionIsCopied,
                ContentIsCopied = relationDefinition.ContentIsCopied,
                InheritsSecurity = relationDefinition.InheritsSecurity,
                IsNested = relationDefinition.IsNested,
                IsPathHierarchyRelation = relationDefinition.IsPathHierarchyRelation,
                IsPathRelation = relationDefinition.IsPathRelation,
                IsRenditionRelation = relationDefinition.IsRenditionRelation,
                IsTaxonomyHierarchyRelation = relationDefinition.IsTaxonomyHierarchyRelation,
                IsTaxonomyRelation = relationDefinition.IsTaxonomyRelation,
                NestedPermissions = relationDefinition.NestedPermissions,
                NestedProperties = relationDefinition.NestedProperties.ToList(),
                ParentIsMandatory = relationDefinition.ParentIsMandatory,
                Role = role
            };

            // The associated entity definition name is turned into a link after the object is
            // built. This is the only await in the method.
            ret.AssociatedEntityDefinition = await client.LinkHelper.DefinitionToLinkAsync(relationDefinition.AssociatedEntityDefinitionName).ConfigureAwait(false);

            return ret;
        }
    }
}
