namespace Dortenex.M.Sdk
{
    /// <summary>
    /// Holds all error messages.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// An error which is thrown when a feature is not supported yet.
        /// </summary>
        public const string NotSupportedError = "This feature is currently not supported in this SDK implementation.";

        /// <summary>
          /// An error which is thrown when an invalid cast is done on an entity.
        /// </summary>
        public const string IncorrectEntityType = "Cannot convert entity with id '{0}' and definition name {1}' to '{2}'.";

        /// <summary>
        /// Holds errors relation to <see cref="M.Sdk.Asset"/>.
        /// </summary>
        public static class Asset
        {         
            /// <summary>
            /// An error which is thrown when the final life cycle status is attempted to be set on a new asset.
            /// </summary>
            public const string CannotSetLifeCycleOnNewAsset = "The FinalLifeCycle status can not be changed on new assets.";
        }

        /// <summary>
        /// Holds errors related to <see cref="CommandsClient"/>.
        /// </summary>
        public static class CommandsClient
        {
            /// <summary>
            /// An error which is thrown when the command was not found.
            /// </summary>
            public const string CommandNotFound = "Command with name '{0}' in namespace '{1}' was not found.";
        }

        /// <summary>
        /// Holds errors related to <see cref="ConditionsMapping"/>.
        /// </summary>
        public static class ConditionsMapping
        {
            /// <summary>
            /// An error which is thrown when the MemberDefinition was not found.
            /// </summary>
            public const string MemberDefinitionNotFound = "Entity definition '{0}' has a member condition for member '{1}', but the member does not exist.";

            /// <summary>
            /// An error which is thrown when the MemberValueCondition is not of an expected type.
            /// </summary>
            public const string UnknownMemberValueCondition = "Unknown condition on PropertyDefinition  with name '{0}' and MemberCondition of type '{1}'.";

            /// <summary>
            /// An error which is thrown when the RelationCondition is not of an expected type.
            /// </summary>
            public const string UnknownRelationCondition = "Unknown condition on RelationDefinition  with name '{0}' and MemberCondition of type '{1}'.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Clients.ICultureClient"/>.
        /// </summary>
        public static class CultureLoader
        {
            /// <summary>
            /// An error which is thrown when a culture could not be parsed from the settings.
            /// </summary>
            public const string MappingError = "Error occurred when reading culture setting.";

            /// <summary>
            /// An error which is thrown when no cultures could be found.
            /// </summary>
            public const string CouldNotFindCultures = "Could not find any cultures.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Clients.IDataSourcesClient"/>.
        /// </summary>
        public static class DataSourceClient
        {
            /// <summary>
            /// An error which is thrown when a data source could not be found.
            /// </summary>
            public const string DataSourceNotFound = "Datasource with name '{0}' was not found.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Factories.IDataSourceFactory"/>.
        /// </summary>
        public static class DataSourceFactory
        {
            /// <summary>
            /// An error which is thrown when the Data Source Type is not supported.
            /// </summary>
            public const string UnknownDataSourceType = "Datasource type with name '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="DataSourceTypeMapper"/>.
        /// </summary>
        public static class DataSourceTypeMapper
        {
            /// <summary>
            /// An error which is thrown when mapping a Data Source.
            /// </summary>
            public const string UnknownType = "Datasource type '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="EntitiesClient"/>.
        /// </summary>
        public static class EntitiesClient
        {
            /// <summary>
            /// An error which is thrown when an EntityDefinition was not found.
            /// </summary>
            public const string DefinitionNotFound = "Could not find Entity definition with name: '{0}'.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Contracts.Base.IEntity"/>.
        /// </summary>
        public static class Entity
        {
            /// <summary>
            /// An error which is thrown when trying to get or set a culture sensitive property without providing a culture.
            /// </summary>
            public const string CultureRequired = "Culture is required for culture sensitive properties.";
            /// <summary>
            /// An error which is thrown when trying to get or set a culture sensitive property without providing a culture.
            /// </summary>
            public const string CultureNotSupported = "Culture insensitive properties do not support cultures.";

            /// <summary>
            /// An error which is thrown when the Property could not be found.
            /// </summary>
            public const string  PropertyNotFound = "Property with name '{0}' does not exist or is not loaded.";

            /// <summary>
            /// An error which is thrown when multiple relations were found.
            /// </summary>
            public const string MultipleRelationsFound = "Found multiple relations with the same name and role. This should not happen.";

            /// <summary>
            /// An error which is thrown when multiple relations were found.
            /// </summary>
            public const string SelfReferencingRelation = "Relation '{0}' is self referencing and multiple relation instances match. Specify the relation role.";

            /// <summary>
            /// An error which is thrown when an identifier was changed on an existing entity.
            /// </summary>
            public const string SetIdentifierOnExistingEntity = "Cannot set identifier on an existing entity.";

            /// <summary>
            /// An error which is thrown when the set identifier is larger than the limit.
            /// </summary>
            public const string IdentifierLengthExceeded = "Identifiers have a maximum length of {0} characters.";

            /// <summary>
            /// An error which is thrown when a property value has an invalid type.
            /// </summary>
            public const string PropertyValueTypeDoesNotMatch = "Value of type '{0}' cannot not be assigned to expected type of '{1}'.";

            /// <summary>
            /// An error which is thrown when permissions to an entity which is not persisted are requested.
            /// </summary>
            public const string NoPermissionsOnNewEntity = "Cannot load permissions on an entity that has not been persisted yet.";

            /// <summary>
            /// An error which is thrown when trying to lazy load an entity that does not have an id.
            /// </summary>
            public const string CannotLazyLoad = "Cannot do any lazy loading on an entity that has not been persisted yet.";

            /// <summary>
            /// An error which is thrown when the relation name doesn't match with the name on the relation definition or the specified name on the relation.
            /// </summary>
            public const string RelationNameMustMatch = "Relation names do not match.";
        }

        /// <summary>
        /// Holds errors related to <see cref="EntityDefinitionsClient"/>.
        /// </summary>
        public static class EntityDefinitionsClient
        {
            /// <summary>
            /// An error which is thrown when a null Id was returned which should never happen.
            /// </summary>
            public const string UnexpectedNull = "Expected a valid id, but it was null.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Factories.IEntityFactory"/>.
        /// </summary>
        public static class EntityFactory
        {
            /// <summary>
            /// An error which is thrown when the EntityDefinition doesn't exist.
            /// </summary>
            public const string DefinitionDoesNotExist = "Definition with name '{0}' does not exist.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Helpers.EntityMapping"/>.
        /// </summary>
        public static class EntityMapping
        {
            /// <summary>
            /// An error which is thrown when the Property doesn't exist.
            /// </summary>
            public const string PropertyDoesNotExist = "Property with name '{0}' was not found on the definition.";

            /// <summary>
            /// An error which is thrown when the Property doesn't exist with a specific culture.
            /// </summary>
            public const string PropertyDoesNotExistWithCulture = "Property with name '{0}' and culture '{1}' was not found on the definition.";

            /// <summary>
            /// An error which is thrown when the Relation doesn't exist.
            /// </summary>
            public const string RelationDoesNotExist = "Relation with name '{0}' and role '{1}' was not found on the definition.";

            /// <summary>
            /// An error which is thrown when an unsupported relation type does is found.
            /// </summary>
            public const string UnsupportedRelationType = "Relation with name '{0}' has unsupported type of relation '{1}'.";

            /// <summary>
            /// An error which is thrown when an unsupported member definition type does is found.
            /// </summary>
            public const string UnsupportedMemberDefinitionType = "MemberDefinition of type '{0}' is not supported.";

            /// <summary>
            /// An error which is thrown when a JToken could not be mapped to a specific type.
            /// </summary>
            public const string CouldNotMapValue = "Could not map JToken to type '{0}'.";
        }

        /// <summary>
        /// Holds errors related to <see cref="FetchJobMapper"/>.
        /// </summary>
        public static class FetchJobMapper
        {
            /// <summary>
            /// An error which is thrown when a FetchJob type is not supported.
            /// </summary>
            public const string UnsupportedFetchJob = "Fetch jobs of type '{0}' are not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Contracts.Jobs.FetchJobUri"/>.
        /// </summary>
        public static class FetchJobs
        {
            /// <summary>
            /// An error which is thrown when a file URI is invalid.
            /// </summary>
            public const string InvalidFileUri = "The URL '{0}' should be an absolute file URL.";

            /// <summary>
            /// An error which is thrown when a web URI is invalid.
            /// </summary>
            public const string InvalidWebUri = "The URL '{0}' should be an absolute HTTP or HTTPS URL.";

            /// <summary>
            /// An error which is thrown when a file URI is null.
            /// </summary>
            public const string UriCannotBeNull = "The URL cannot be null.";
        }

        /// <summary>
        /// Holds errors related to <see cref="LifeCycleStatusMapper"/>.
        /// </summary>
        public static class LifeCycleStatusMapper
        {
            /// <summary>
            /// An error which is thrown when a status is encountered that is not supported.
            /// </summary>
            public const string UnknownStatus = "LifeCycleStatus '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Helpers.LinkHelper"/>.
        /// </summary>
        public static class LinkHelper
        {
            /// <summary>
            /// An error which is thrown when the link could not be parsed.
            /// </summary>
            public const string CouldNotParseId = "Could not parse id on link '{0}'. Make sure the link is valid.";

            /// <summary>
            /// An error being thrown when an invalid identifier is encountered.
            /// </summary>
            public const string InvalidId = "The id on link '{0}'  was invalid. The id must be strictly positive.";

            /// <summary>
            /// An empty identifier could not be parsed.
            /// </summary>
            public const string WhitespaceIdentifier = "The identifier must not be empty.";

            /// <summary>
            /// An empty data identifier could not be parsed.
            /// </summary>
            public const string WhitespaceDataSourceName = "The datasource name must not be empty.";

            /// <summary>
            /// An empty definition name could not be parsed.
            /// </summary>
            public const string WhitespaceDefinitionName = "The definition name must not be empty.";

        }

        /// <summary>
        /// Holds errors related to <see cref="LoadOptionMapper"/>.
        /// </summary>
        public static class LoadOptionMapper
        {
            /// <summary>
            /// An error which is thrown when an load option is encountered that is not supported.
            /// </summary>
            public const string UnknownLoadOption = "Load option '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="MClient"/>.
        /// </summary>
        public static class MClient
        {
            /// <summary>
            /// An error which is thrown when a user could not be found.
            /// </summary>
            public const string UserNotFound = "User with username '{0}' does not exist.";

            /// <summary>
            /// An error which is thrown when impersonation is not possible due to no user set.
            /// </summary>
            public const string CannotImpersonateWithoutUser = "Impersonation is not possible when the client's user is null.";

            /// <summary>
            /// An older version of the server is encountered.
            /// </summary>
            public const string IncompatibleVersionsPre3_0 = "The Web SDK version and server version are incompatible. The Web SDK is only supported in M 3.0 and later.";

            /// <summary>
            /// The server version does not meet the minimum version.
            /// </summary>
            public const string IncompatibleMinimumVersion = "The Web SDK version ({0}) and server version ({1}) are incompatible. Server requires SDK version of minimum '{2}'.";

            /// <summary>
            /// The SDK version is higher than the server version.
            /// </summary>
            public const string IncompatibleVersion = "The Web SDK version ({0}) and server version ({1}) are incompatible because the SDK is newer than the server. Please use an older version of the SDK.";
        }

        /// <summary>
        /// Holds errors related to <see cref="MemberConditionMapper"/>.
        /// </summary>
        public static class MemberConditionMapper
        {
            /// <summary>
            /// An error which is thrown when an MemberCondition is encountered that is not supported.
            /// </summary>
            public const string UnknownMemberCondition = "MemberCondition '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="MemberDefinitionMapping"/>.
        /// </summary>
        public static class MemberDefinitionMapping
        {
            /// <summary>
            /// An error which is thrown when an MemberDefinition is encountered that is not supported.
            /// </summary>
            public const string UnsupportedMemberDefinition = "MemberDefinition with name '{0}' and type '{1}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="NotificationTypeMapping"/>.
        /// </summary>
        public static class NotificationTypeMapping
        {
            /// <summary>
            /// An error which is thrown when an NotificationType is encountered that is not supported.
            /// </summary>
            public const string UnsupportedType = "Notification type with name '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="NotificationsClient"/>.
        /// </summary>
        public static class NotificationsClient
        {
            /// <summary>
            /// An error which is thrown when NotificationLocalization is not found.
            /// </summary>
            public const string LocalizationNotFound = "Localization with name '{0}' was not found.";
        }

        /// <summary>
        /// Holds errors related to <see cref="PoliciesClient"/>.
        /// </summary>
        public static class PoliciesClient
        {
            /// <summary>
            /// An error which is thrown when the entity id is null.
            /// </summary>
            public const string IdCannotBeNull = "The id of the entity which this policy relates to cannot be null.";
        }

        /// <summary>
        /// Holds errors related to <see cref="PolicyMapping"/>.
        /// </summary>
        public static class PolicyMapping
        {
            /// <summary>
            /// An error which is thrown when an PolicyType is encountered that is not supported.
            /// </summary>
            public const string UnsupportedType = "Policy type with name '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Contracts.Base.IProperty{T}"/>.
        /// </summary>
        public static class Property
        {
            /// <summary>
            /// An error which is thrown when the culture was not loaded.
            /// </summary>
            public const string CultureNotLoaded = "Culture '{0}' was not loaded.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Factories.IPropertyFactory"/>.
        /// </summary>
        public static class PropertyFactory
        {
            /// <summary>
            /// An error which is thrown when an PropertyDefinition is culture sensitive when it was not supposed to be.
            /// </summary>
            public const string MustBeCultureSensitive = "Property with name '{0}' is not culture sensitive.";
            /// <summary>
            /// An error which is thrown when an PropertyDefinition is not culture sensitive when it was supposed to be.
            /// </summary>
            public const string CannotBeCultureSensitive = "Property with name '{0}' is culture sensitive.";
        }

        /// <summary>
        /// Holds errors related to <see cref="PropertyMapper"/>.
        /// </summary>
        public static class PropertyMapper
        {
            /// <summary>
            /// An error which is thrown when an PropertyDefinition is encountered that is not supported.
            /// </summary>
            public const string UnsupportedValueType = "Values of type '{0}' are not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="QueryingClient"/>.
        /// </summary>
        public static class QueryingClient
        {
            /// <summary>
            /// An error which is thrown when the server returns multiple entities when only one was expected.
            /// </summary>
            public const string MultipleResultsWhenOneExpected = "Server returned multiple entities, when only one was expected. This should not happen.";

            /// <summary>
            /// An error which is thrown when a query returns multiple results.
            /// </summary>
            public const string MultipleResults = "Query returned multiple results.";

            /// <summary>
            /// An error which is thrown when the sorting field type is missing.
            /// </summary>
            public const string SortingFieldTypeRequired = "The FieldType on Sorting cannot be null.";
        }

        /// <summary>
        /// Holds errors related to <see cref="RelationCardinalityMapper"/>.
        /// </summary>
        public static class RelationCardinalityMapper
        {
            /// <summary>
            /// An error which is thrown when an RelationCardinality is encountered that is not supported.
            /// </summary>
            public const string UnknownCardinality = "Cardinality '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="RelationFactory"/>.
        /// </summary>
        public static class RelationFactory
        {
            /// <summary>
            /// An error which is thrown when an type of Relation combination is encountered that is not supported.
            /// </summary>
            public const string RelationNotSupported = "Relation with name '{0}', cardinality '{1}' and role '{2}' is not supported.";
        }

        /// <summary>
        /// An error which is thrown when the relation was already added.
        /// </summary>
        public static class RelationManager
        {
            /// <summary>
            /// Format string with two placeholders: {0} is the relation name and {1} is the role.
            /// Callers must pass both arguments, or string.Format throws a FormatException.
            /// </summary>
            public const string RelationWasAlreadyAdded = "Relation '{0}' with role '{1}' was already added.";
        }

        /// <summary>
        /// Holds errors related to <see cref="RelationMapper"/>.
        /// </summary>
        public static class RelationMapper
        {
            /// <summary>
            /// An error which is thrown when an RelationCardinality is encountered that is not supported.
            /// </summary>
            public const string UnsupportedRelation = "A relation with cardinality '{0}' and role '{1}' is not supported.";

            /// <summary>
            /// Format string with one placeholder, {0}, for the relation type that could not be
            /// handled.
            /// </summary>
            public const string UnknownRelationType = "Relation of type '{0}' is not supported";
        }

        /// <summary>
        /// Holds errors related to <see cref="RelationRoleMapper"/>.
        /// </summary>
        public static class RelationRoleMapper
        {
            /// <summary>
            /// An error which is thrown when an RelationRole is encountered that is not supported.
            /// </summary>
            public const string UnknownRole = "Role '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="RuleTypeMapper"/>.
        /// </summary>
        public static class RuleTypeMapper
        {
            /// <summary>
            /// An error which is thrown when an PolicyRuleType is encountered that is not supported.
            /// </summary>
            public const string UnsupportedType = "Rule type with name '{0}' is not supported.";
        }

        /// <summary>
        /// Holds errors related to <see cref="ScriptClient"/>.
        /// </summary>
        public static class ScriptClient
        {
            /// <summary>
            /// An error thrown when attempting to get renditions within scripts.
            /// </summary>
            public const string RenditionsNotSupported = "Renditions are not yet supported in the script client.";
        }

        /// <summary>
        /// Holds errors related to <see cref="Clients.IScriptsClient"/>.
        /// </summary>
        public static class ScriptsClient
        {
            /// <summary>
            /// An error which is thrown when the action script was not found.
            /// </summary>
            public const string ActionScriptNotFound = "Action script with identifier '{0}' was not found (make sure the script is enabled).";
        }

        /// <summary>
        /// Holds errors related to <see cref="Clients.ISettingsClient"/>.
        /// </summary>
        public static class SettingsClient
        {
            /// <summary>
            /// An error which is thrown when the settings category was not found.
            /// </summary>
            public const string CategoryNotFound = "Settings category with name '{0}' was not found.";
        }

        /// <summary>
        /// Holds errors related to <see cref="StringContentTypeMapper"/>.
        /// </summary>
        public static class StringContentTypeMapper
        {
            /// <summary>
            /// An error which is thrown when an StringContentType is encountered that is not supported.
            /// </summary>
            public const string UnknownType = "String content type '{0}' is not supported.";
        }
    }
}
