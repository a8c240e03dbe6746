namespace Dortenex.M.Sdk
{
    #region Api Definitions

    // NOTE: Do not add extension data keys to the extension data dictionaries.
    // Use these definitions instead so key names will remain consistent.

    public static partial class Constants
    {
        /// <summary>
        /// Route template names and parameter keys the client uses to look up and fill the server's
        /// API routes. Each value must match the server's spelling exactly, because lookups go by
        /// the string and not by the C# member name.
        /// </summary>
        public static class Api
        {
            /// <summary>
            /// Root path for all API routes. It has a leading slash and no trailing one, so
            /// anything joined onto it must supply its own separator.
            /// </summary>
            public const string ApiRoot = "/api";

            /// <summary>
            /// Keys for the commands route. Folder and Command are the parameter names the template
            /// expects, filled with a command's namespace and name.
            /// </summary>
            public static class Commands
            {
                /// <summary>
                /// The route name is plural while the nested keys are singular. The keys name
                /// template parameters, not routes.
                /// </summary>
                public const string TemplateName = "commands";
                public const string Folder = "folder";
                public const string Command = "command";
            }

            /// <summary>
            /// Route for looking up one data source by its name. Name is the only parameter key
            /// this template declares.
            /// </summary>
            public static class DataSourceByName
            {
                /// <summary>
                /// Only the route value is sent to the server. Renaming the C# class changes
                /// nothing on the wire; changing this string breaks the lookup.
                /// </summary>
                public const string TemplateName = "datasource_by_name";
                public const string Name = "name";
            }

            /// <summary>
            /// Route for listing data sources. It declares no parameter keys, so the template is
            /// used without substitution.
            /// </summary>
            public static class DataSources
            {
                public const string TemplateName = "datasources";
            }

            /// <summary>
            /// Route for a download order, selected by id.
            /// </summary>
            public static class DownloadOrderById
            {
                /// <summary>
                /// The route value uses plural "orders" although the class name is singular. Keep
                /// the string as it is, because the server defines it.
                /// </summary>
                public const string TemplateName = "download_orders_by_id";
                public const string Id = "id";
            }

            /// <summary>
            /// Collection route for entities, with no parameter keys declared here.
            /// </summary>
            public static class Entities
            {
                public const string TemplateName = "entities";
            }

            /// <summary>
            /// Route for a single entity by numeric id, optionally narrowed to one culture.
            /// </summary>
            public static class EntityById
            {
                public const string TemplateName = "entity_by_id";
                public const string Id = "id";
                /// <summary>
                /// Parameter key for the culture of culture-sensitive values. It is declared only
                /// on this entity route, so other entity routes here carry no culture key.
                /// </summary>
                public const string Culture = "culture";
            }

            /// <summary>
            /// Route for a single entity by its string identifier rather than its numeric id.
            /// </summary>
            public static class EntityByIdentifier
            {
                public const string TemplateName = "entity_by_identifier";
                public const string Identifier = "identifier";
            }

            /// <summary>
            /// Route for an entity definition by numeric id. IncludeConditionalMembers lets the
            /// caller choose whether members that only apply under a condition are returned.
            /// </summary>
            public static class EntityDefinitionById
            {
                public const string TemplateName = "entitydefinition_by_id";
                public const string Id = "id";
                /// <summary>
                /// This parameter key has the same spelling on every definition route here. Keep
                /// all copies identical, because the server reads one name.
                /// </summary>
                public const string IncludeConditionalMembers = "includeConditionalMembers";
            }

            /// <summary>
            /// Route for an entity definition by name. It has the same parameter keys as the by-id
            /// route except Name replaces Id.
            /// </summary>
            public static class EntityDefinitionByName
            {
                public const string TemplateName = "entitydefinition_by_name";
                public const string Name = "name";
                public const string IncludeConditionalMembers = "includeConditionalMembers";
            }

            /// <summary>
            /// A second by-name route with its own template value. It shares the parameter keys of
            /// the first, so only the route string differs between them.
            /// </summary>
            public static class EntityDefinitionByNameV2
            {
                /// <summary>
                /// The value differs from EntityDefinitionByName only by the "_v2" suffix. Choosing
                /// between the two constants chooses the server route.
                /// </summary>
                public const string TemplateName = "entitydefinition_by_name_v2";
                public const string Name = "name";
                public const string IncludeConditionalMembers = "includeConditionalMembers";
            }

            /// <summary>
            /// Route for listing entity definitions. Callers can select by names, by ids, or page
            /// with Skip and Take.
            /// </summary>
            public static class EntityDefinitions
            {
                public const string TemplateName = "entitydefinitions";
                /// <summary>
                /// Separate parameter keys for loading by name and loading by id, so one template
                /// serves both selection modes.
                /// </summary>
                public const string DefinitionsToLoadByName = "definitionsToLoadByName";
                public const string DefinitionsToLoadById = "definitionsToLoadById";
                /// <summary>
                /// Paging keys. For example, Skip 50 with Take 25 asks for the third page of 25
                /// definitions.
                /// </summary>
                public const string Skip = "skip";
                public const string Take = "take";
                public const string IncludeConditionalMembers = "includeConditionalMembers";
            }

            /// <summary>
            /// Route for a named relation of one entity. It needs both keys: Id selects the entity
            /// and Name selects the relation on it.
            /// </summary>
            public static class EntityRelationByName
            {
                public const string TemplateName = "entity_relation_by_name";
                public const string Id = "id";
                public const string Name = "name";
            }

            /// <summary>
            /// Route for running a script, addressed by the script's string identifier.
            /// </summary>
            public static class ExecuteScript
            {
                public const string TemplateName = "execute_script";
                public const string Identifier = "identifier";
            }

            /// <summary>
            /// Route whose value ("explain_permissions") is shorter than the class name. It takes
            /// the entity Id and the UserId whose permissions are explained.
            /// </summary>
            public static class ExplainUserPermissionsForEntity
            {
                public const string TemplateName = "explain_permissions";
                public const string Id = "id";
                public const string UserId = "userId";
            }

            /// <summary>
            /// Keys for extension data dictionaries. The note above asks that new keys be defined
            /// here rather than written inline.
            /// </summary>
            public static class ExtensionDataKeys
            {
                /// <summary>
                /// The extension data key ("minimal_schema_list") is a different string from the
                /// request header name Headers.MinimalSchema ("minimalSchema"). The two must not be
                /// swapped.
                /// </summary>
                public const string MinimalSchema = "minimal_schema_list";
            }

            /// <summary>
            /// Route for one fetch job by id. Its value begins "fetchjobs", matching the FetchJobs
            /// list route rather than the class name.
            /// </summary>
            public static class FetchJobById
            {
                public const string TemplateName = "fetchjobs_by_id";
                public const string Id = "id";
            }

            /// <summary>
            /// Collection route for fetch jobs, with no parameter keys.
            /// </summary>
            public static class FetchJobs
            {
                public const string TemplateName = "fetchjobs";
            }

            /// <summary>
            /// HTTP header names sent with requests.
            /// </summary>
            public static class Headers
            {
                /// <summary>
                /// Header that carries the API version. HTTP header names are case-insensitive, but
                /// keep this spelling as the single source.
                /// </summary>
                public const string ApiVersion = "X-ApiVersion";
                /// <summary>
                /// Header flag asking for a reduced schema in responses. Its spelling differs from
                /// the extension data key of the same meaning.
                /// </summary>
                public const string MinimalSchema = "minimalSchema";
            }

            /// <summary>
            /// Route for packages. No parameter keys are declared for it.
            /// </summary>
            public static class Package
            {
                public const string TemplateName = "package";
            }

            /// <summary>
            /// Route for the permissions on one entity, selected by Id. Unlike the explain route it
            /// declares no user key.
            /// </summary>
            public static class PermissionsForEntity
            {
                public const string TemplateName = "permissions_for_entity";
                public const string Id = "id";
            }

            /// <summary>
            /// Route for a single policy by id.
            /// </summary>
            public static class PolicyById
            {
                public const string TemplateName = "policy_by_id";
                public const string Id = "id";
            }

            /// <summary>
            /// Route for running an entity query. The class is named Query, but the value is
            /// "entities_by_query".
            /// </summary>
            public static class Query
            {
                public const string TemplateName = "entities_by_query";
            }

            /// <summary>
            /// Route for resetting a password, keyed by UserId.
            /// </summary>
            public static class ResetPassword
            {
                public const string TemplateName = "reset_password";
                public const string UserId = "userId";
            }

            /// <summary>
            /// Route for scrolling through query results in pages. Its value parallels the query
            /// route ("entities_by_scroll").
            /// </summary>
            public static class Scroll
            {
                public const string TemplateName = "entities_by_scroll";
            }

            /// <summary>
            /// Route for sending a confirmation mail to a user. The route value says "email" while
            /// the class says "Mail".
            /// </summary>
            public static class SendConfirmationMail
            {
                public const string TemplateName = "send_confirmation_email";
                public const string UserId = "userId";
            }

            /// <summary>
            /// Route for sending a notification. The Type key selects the kind of notification
            /// being sent.
            /// </summary>
            public static class SendNotification
            {
                public const string TemplateName = "send_notification";
                public const string Type = "type";
            }

            /// <summary>
            /// Route for setting a user's password, keyed by UserId, and separate from the reset
            /// route.
            /// </summary>
            public static class SetUserPassword
            {
                public const string TemplateName = "set_user_password";
                public const string UserId = "userId";
            }
        }
    }

    #endregion Api Definitions

    public static partial class Constants
    {
        /// <summary>
        /// Holds all the properties and definitions for M.Asset.
        /// </summary>
        public static class Asset
        {
            /// <summary>
            /// The entity definition name of an asset.
            /// </summary>
            public const string DefinitionName = "M.Asset";

            /// <summary>
            /// The title property of an asset.
            /// </summary>
            public const string Title = "Title";

            /// <summary>
            /// The file name property of an asset.
            /// </summary>
            public const string FileName = "FileName";

            /// <summary>
            /// The description property of an asset.
            /// </summary>
            public const string Description = "Description";

            /// <summary>
            /// The renditions property of an asset.
            /// </summary>
            public const string Renditions = "Renditions";

            /// <summary>
            /// The 'AssetType' to 'Asset' relation name.
            /// </summary>
            public const string AssetTypeToAsset = "AssetTypeToAsset";

            /// <summary>
            /// The 'Asset' to 'DraftAsset' relation name.
            /// </summary>
            public const string AssetToDraftAsset = "AssetToDraftAsset";

            /// <summary>
            /// The 'AssetMedia' to 'Asset' relation name.
            /// </summary>
            public const string AssetMediaToAsset = "AssetMediaToAsset";

            /// <summary>
            /// The 'ContentRepository' to 'Asset' relation name.
            /// </summary>
            public const string ContentRepositoryToAsset = "ContentRepositoryToAsset";

            /// <summary>
            /// The 'FinalLifeCycleStatus' to 'Asset' relation name.
            /// </summary>
            public const string FinalLifeCycleStatusToAsset = "FinalLifeCycleStatusToAsset";

            /// <summary>
            /// The 'Repository' relation name.
            /// </summary>
            public const string Repository = "ContentRepositoryToAsset";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.AssetMedia.
        /// </summary>
        public static class AssetMedia
        {
            /// <summary>
            /// The entity definition name of an asset media.
            /// </summary>
            public const string DefinitionName = "M.AssetMedia";

            /// <summary>
            /// The classification name property of an asset media.
            /// </summary>
            public const string ClassificationName = "ClassificationName";

            /// <summary>
            /// The 'AssetMedia' to 'Asset' relation name.
            /// </summary>
            public const string AssetMediaToAsset = "AssetMediaToAsset";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.AssetType.
        /// </summary>
        public static class AssetType
        {
            /// <summary>
            /// The entity definition name of an asset type.
            /// </summary>
            public const string DefinitionName = "M.AssetType";

            /// <summary>
            /// The label property of an asset type.
            /// </summary>
            public const string Label = "Label";

            /// <summary>
            /// The 'AssetType' to 'Asset' relation name.
            /// </summary>
            public const string AssetTypeToAsset = "AssetTypeToAsset";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.Content.Repository.
        /// </summary>
        public static class ContentRepository
        {
            /// <summary>
            /// The entity definition name of a content repository.
            /// </summary>
            public const string DefinitionName = "M.Content.Repository";

            /// <summary>
            /// The classification name property of an content repository.
            /// </summary>
            public const string ClassificationName = "ClassificationName";

            /// <summary>
            /// Name of the standard repository entity.
            /// </summary>
            public static class Repositories
            {
                /// <summary>
                /// The name of the Standard repository.
                /// </summary>
                public const string Standard = "Standard";
            }
        }

        /// <summary>
        /// Holds all the properties and definitions for M.File.
        /// </summary>
        public static class File
        {
            /// <summary>
            /// The entity definition name of a file.
            /// </summary>
            public const string DefinitionName = "M.File";

            /// <summary>
            /// The file name property of a file.
            /// </summary>
            public const string FileName = "FileName";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.Final.LifeCycle.Status.
        /// </summary>
        public static class FinalLifeCycleStatus
        {
            /// <summary>
            /// The entity definition name of a final life cycle status.
            /// </summary>
            public const string DefinitionName = "M.Final.LifeCycle.Status";

            /// <summary>
            /// The status value property of a final life cycle status.
            /// </summary>
            public const string StatusValue = "StatusValue";

            /// <summary>
            /// Name of the LifeCycleStatus entities.
            /// </summary>
            public static class StatusValues
            {
                /// <summary>
                /// The name of the created life cycle status.
                /// </summary>
                public const string Created = "Created";

                /// <summary>
                /// The name of the approved life cycle status.
                /// </summary>
                public const string Approved = "Approved";

                /// <summary>
                /// The name of the rejected life cycle status.
                /// </summary>
                public const string Rejected = "Rejected";

                /// <summary>
                /// The name of the archived life cycle status.
                /// </summary>
                public const string Archived = "Archived";

                /// <summary>
                /// The name of the under review life cycle status.
                /// </summary>
                public const string UnderReview = "UnderReview";
            }
        }

        /// <summary>
        /// Holds all the properties and definitions for M.Job.
        /// </summary>
        public static class Job
        {
            /// <summary>
            /// The entity definition name of a job.
            /// </summary>
            public const string DefinitionName = "M.Job";

            /// <summary>
            /// The type property of a job.
            /// </summary>
            public const string Type = "Job.Type";

            /// <summary>
            /// The import job type.
            /// </summary>
            public const string TypeImport = "Import";

            /// <summary>
            /// The condition property of a job.
            /// </summary>
            public const string Condition = "Job.Condition";

            /// <summary>
            /// The success job condition.
            /// </summary>
            public const string ConditionSuccess = "Success";

            /// <summary>
            /// The state property of a job.
            /// </summary>
            public const string State = "Job.State";

            /// <summary>
            /// The completed job state.
            /// </summary>
            public const string StateCompleted = "Completed";

            /// <summary>
            /// The description property of a job.
            /// </summary>
            public const string StateDescription = "Job.StateDescription";

            /// <summary>
            /// The 'JobToJobDescription' reverse relation name.
            /// </summary>
            public const string JobToJobDescription = "JobToJobDescription";

            /// <summary>
            /// Name of the possible job conditions.
            /// </summary>
            public static class Conditions
            {
                /// <summary>
                /// The failed condition.
                /// </summary>
                public const string Failed = "Failed";

                /// <summary>
                /// The pending condition.
                /// </summary>
                public const string Pending = "Pending";

                /// <summary>
                /// The success condition.
                /// </summary>
                public const string Success = "Success";
            }

            /// <summary>
            /// Name of the possible job states.
            /// </summary>
            public static class States
            {
                /// <summary>
                /// The failed state.
                /// </summary>
                public const string Failed = "Failed";

                /// <summary>
                /// The pending state.
                /// </summary>
                public const string Pending = "Pending";

                /// <summary>
                /// The completed state.
                /// </summary>
                public const string Completed = "Completed";
            }

            /// <summary>
            /// Name of the possible job types.
            /// </summary>
            public static class Types
            {
                /// <summary>
                /// The processing type.
                /// </summary>
                public const string Processing = "Processing";
            }
        }

        /// <summary>
        /// Holds all the properties and definitions for M.Mailing.Template.
        /// </summary>
        public static class MailTemplate
        {
            /// <summary>
            /// The entity definition name of a mail template.
            /// </summary>
            public const string DefinitionName = "M.Mailing.Template";

            /// <summary>
            /// The name property of a mail template.
            /// </summary>
            public const string Name = "M.Mailing.TemplateName";

            /// <summary>
            /// The description property of a mail template.
            /// </summary>
            public const string Description = "M.Mailing.TemplateDescription";

            /// <summary>
            /// The variables property of a mail template.
            /// </summary>
            public const string Variables = "M.Mailing.TemplateVariables";

            /// <summary>
            /// The subject property of a mail template.
            /// </summary>
            public const string Subject = "M.Mailing.Subject";

            /// <summary>
            /// The body property of a mail template.
            /// </summary>
            public const string Body = "M.Mailing.Body";
        }

        /// <summary>
        /// Holds notification schemas, properties and definitions.
        /// </summary>
        public static class Notifications
        {
            /// <summary>
            /// Notification schema and properties.
            /// </summary>
            public static class Realtime
            {
                /// <summary>
                /// The raw notification type.
                /// </summary>
                public const string Raw = "Raw";

                /// <summary>
                /// Realtime notification info properties.
                /// </summary>
                public static class Info
                {
                    /// <summary>
                    /// Notification body property name.
                    /// </summary>
                    public const string Body = "body";

                    /// <summary>
                    /// Notification icon property name.
                    /// </summary>
                    public const string Icon = "icon";
                }
            }
        }

        /// <summary>
        /// Holds the well-known names of entity permissions.
        /// </summary>
        public static class Permissions
        {
            /// <summary>
            /// The name of the Read permission.
            /// </summary>
            public const string Read = "Read";

            /// <summary>
            /// The name of the Create permission.
            /// </summary>
            public const string Create = "Create";

            /// <summary>
            /// The name of the Update permission.
            /// </summary>
            public const string Update = "Update";

            /// <summary>
            /// The name of the Delete permission.
            /// </summary>
            public const string Delete = "Delete";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.PublicLink.
        /// </summary>
        public static class PublicLink
        {
            /// <summary>
            /// The entity definition name of a public link.
            /// </summary>
            public const string DefinitionName = "M.PublicLink";

            /// <summary>
            /// The resource property of a public link.
            /// </summary>
            public const string Resource = "Resource";

            /// <summary>
            /// The 'AssetToPublicLink' reverse relation name.
            /// </summary>
            public const string AssetToPublicLink = "AssetToPublicLink";
        }

        /// <summary>
        /// Holds all the properties and definitions for M.Setting.
        /// </summary>
        public static class Setting
        {
            /// <summary>
            /// The entity definition name of a setting.
            /// </summary>
            public const string DefinitionName = "M.Setting";

            /// <summary>
            /// The name property of a setting.
            /// </summary>
            public const string Name = "M.Setting.Name";

            /// <summary>
            /// The value property of a setting.
            /// </summary>
            public const string Value = "M.Setting.Value";

            /// <summary>
            /// The schema property of a setting.
            /// </summary>
            public const string Schema = "M.Setting.Schema";

            /// <summary>
            /// The label property of a setting.
            /// </summary>
            public const string Label = "M.Setting.Label";

            /// <summary>
            /// The 'SettingCategoryToSettings' reverse relation name.
            /// </summary>
            public const string SettingCategoryToSettings = "SettingCategoryToSettings";

            /// <summary>
            /// Name of the cultures setting, used for initializing cultures.
            /// </summary>
            public static class CulturesSetting
            {
                /// <summary>
                /// The name of the cultures setting.
                /// </summary>
                public const string Name = "Cultures";
            }

            /// <summary>
            /// Name of the localization category, used for initializing localizations.
            /// </summary>
            public static class LocalizationCategory
            {
                /// <summary>
                /// The name of the localization category.
                /// </summary>
                public const string Name = "Localization";
            }
        }

        /// <summary>
        /// Holds all the properties and definitions for M.SettingCategory.
        /// </summary>
        public static class SettingsCategory
        {
            /// <summary>
            /// The entity definition name of a setting category.
            /// </summary>
            public const string DefinitionName = "M.SettingCategory";

            /// <summary>
            /// The name property of a setting category.
            /// </summary>
            public const string Name = "M.SettingCategory.Name";
        }

        /// <summary>
        /// Holds all the properties and definitions for Portal.Translation.
        /// </summary>
        public static class Translation
        {
            /// <summary>
            /// The entity definition name of a translation.
            /// </summary>
            public const string DefinitionName = "Portal.Translation";

            /// <summary>
            /// The translation name property of a translation.
            /// </summary>
            public const string Name = "TranslationName";

            /// <summary>
            /// The original value property of a translation.
            /// </summary>
            public const string OriginalValue = "OriginalValue";

            /// <summary>
            /// The value property of a translation.
            /// </summary>
            public const string Value = "Value";
        }

        /// <summary>
        /// Holds all the properties and definitions for User.
        /// </summary>
        public static class User
        {
            /// <summary>
            /// The entity definition name of a user.
            /// </summary>
            public const string DefinitionName = "User";

            /// <summary>
            /// The user name property of a user.
            /// </summary>
            public const string Username = "Username";

            /// <summary>
            /// The 'UserGroupConfiguration' conditional relation name.
            /// </summary>
            public const string UserGroupConfiguration = "UserGroupConfiguration";

            /// <summary>
            /// The email confirmation pending property of a user.
            /// </summary>
            public const string EmailConfirmationPending = "EmailConfirmationPending";

            /// <summary>
            /// The 'UserGroupToUser' relation name.
            /// </summary>
            public const string UserGroupToUser = "UserGroupToUser";

            /// <summary>
            /// The 'UserToUserProfile' relation name.
            /// </summary>
            public const string UserToUserProfile = "UserToUserProfile";
        }

        /// <summary>
        /// Holds all the properties and definitions for UserGroup.
        /// </summary>
        public static class UserGroup
        {
            /// <summary>
            /// The entity definition name of a user group.
            /// </summary>
            public const string DefinitionName = "UserGroup";

            /// <summary>
            /// The group name property of a user group.
            /// </summary>
            public const string GroupName = "GroupName";

            /// <summary>
            /// Name of the standard user group entities.
            /// </summary>
            public static class Groups
            {
                /// <summary>
                /// The name of the Everyone user group.
                /// </summary>
                public const string Everyone = "Everyone";

                /// <summary>
                /// The name of the Superusers user group.
                /// </summary>
                public const string Superusers = "Superusers";
            }
        }

        /// <summary>
        /// Holds all the properties and definitions for M.UserProfile.
        /// </summary>
        public static class UserProfile
        {
            /// <summary>
            /// The entity definition name of a user profile.
            /// </summary>
            public const string DefinitionName = "M.UserProfile";

            /// <summary>
            /// The user name property of a user profile.
            /// </summary>
            public const string Username = "Username";

            /// <summary>
            /// The email property of a user profile.
            /// </summary>
            public const string Email = "Email";
        }
    }
}
