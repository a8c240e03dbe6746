using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Logging;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk
{
    /// <summary>
    /// The client for accessing the M.
    /// </summary>
    public interface IMClient
    {
        /// <summary>
        /// Gets or sets the logger to use internally.
        /// </summary>
        ILogger Logger { get; set; }

        /// <summary>
        /// Gets the @see cref="ICommandsClient"/>.
        /// </summary>
        ICommandsClient Commands { get; }

        /// <summary>
        /// Gets the @see cref="ICultureClient"/>.
        /// </summary>
        ICultureClient Cultures { get; }

        /// <summary>
        /// Gets the @see cref="IDataSourcesClient"/>.
        /// </summary>
        IDataSourcesClient DataSources { get; }

        /// <summary>
        /// Gets the @see cref="IEntitiesClient"/>.
        /// </summary>
        IEntitiesClient Entities { get; }

        /// <summary>
        /// Gets the @see cref="IEntityDefinitionsClient"/>.
        /// </summary>
        IEntityDefinitionsClient EntityDefinitions { get; }

        /// <summary>
        /// Gets the @see cref="IJobsclient"/>.
        /// </summary>
        IJobsclient Jobs { get; }

        /// <summary>
        /// Gets the @see cref="INotificationsClient"/>.
        /// </summary>
        INotificationsClient Notifications { get; }

        /// <summary>
        /// Gets the @see cref="IPoliciesClient"/>.
        /// </summary>
        IPoliciesClient Policies { get; }

        /// <summary>
        /// Gets the @see cref="IQueryingClient"/>.
        /// </summary>
        IQueryingClient Querying { get; }

        /// <summary>
        /// Gets the @see cref="IScriptsClient"/>.
        /// </summary>
        IScriptsClient Scripts { get; }

        /// <summary>
        /// Gets the @see cref="ISettingsClient"/>.
        /// </summary>
        ISettingsClient Settings { get; }

        /// <summary>
        /// Gets the @see cref="IUsersClient"/>.
        /// </summary>
        IUsersClient Users { get; }

        /// <summary>
        /// Gets the @see cref="IAssetsClient"/>.
        /// </summary>
        IAssetsClient Assets { get; }

        /// <summary>
        /// Gets the @see cref="IPermissionsClient"/>.
        /// </summary>
        IPermissionsClient Permissions { get; }

        /// <summary>
        /// Gets the @see cref="Factories.IDataSourceFactory"/>.
        /// </summary>
        Factories.IDataSourceFactory DataSourceFactory { get; }

        /// <summary>
        /// Gets the @see cref="Factories.IEntityFactory"/>.
        /// </summary>
        Factories.IEntityFactory EntityFactory { get; }

        Factories.ITypedEntityFactory TypedEntityFactory { get; }

        /// <summary>
        /// Returns a new @see cref="MClient"/> for another user than the authenticated one.
        /// </summary>
        Task<IMClient> ImpersonateAsync(string username);
    }
}
