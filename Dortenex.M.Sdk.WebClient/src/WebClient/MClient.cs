/*
 * Builds the root SDK client. Each constructor checks its arguments, creates or receives an
 * IInternalClient, then calls Initialize, which builds the sub-clients, mappers and factories and
 * passes this instance to most of them. ImpersonateAsync makes a second MClient over the same
 * InternalClient, so both share the one built with the endpoint and credentials, while each keeps
 * its own sub-clients, logger and event handlers. RefreshTokenReceived and RequestCreated relay
 * the InternalClient's events with this MClient as sender. HTTP factories go to HttpClientPool,
 * and SSO redirects go to the InternalClient.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Logging;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Models.Logging;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Authentication;
using Dortenex.M.Sdk.WebClient.Clients;
using Dortenex.M.Sdk.WebClient.Contracts;
using Dortenex.M.Sdk.WebClient.Factories;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;
using Dortenex.M.Sdk.WebClient.Models;
using Dortenex.M.Sdk.WebClient.Models.Querying;
using Dortenex.M.Sdk.WebClient.Versioning;

namespace Dortenex.M.Sdk.WebClient
{
    internal class MClient : IExtendedMClient
    {
        #region Properties

        /// <summary>
        /// Initialize sets this to a NullLogger, so it is non-null after construction until a
        /// caller assigns something else; ImpersonateAsync copies it to the new client.
        /// </summary>
        public ILogger Logger { get; set; }

        public IApiClient Api { get; private set; }

        public IEntitiesClient Entities { get; private set; }

        public IEntityDefinitionsClient EntityDefinitions { get; private set; }

        public IQueryingClient Querying { get; private set; }

        public IJobsclient Jobs { get; private set; }

        public IDataSourcesClient DataSources { get; private set; }

        public ICultureClient Cultures { get; private set; }

        public IUsersClient Users { get; private set; }

        public IRawClient Raw { get; private set; }

        public ICommandsClient Commands { get; private set; }

        public INotificationsClient Notifications { get; private set; }

        public IPoliciesClient Policies { get; private set; }

        public IScriptsClient Scripts { get; private set; }

        public ISettingsClient Settings { get; private set; }

        public IPackageClient Package { get; private set; }

        public ILinkHelper LinkHelper { get; private set; }

        public IAssetsClient Assets { get; private set; }

        public IPermissionsClient Permissions { get; private set; }

        /// <summary>
        /// Get-only, so a constructor sets it once; the private constructor lets an impersonated
        /// client reuse its parent's instance.
        /// </summary>
        public IInternalClient InternalClient { get; }

        public IVersionHelper VersionHelper { get; private set; }

        public IVersionChecker VersionChecker { get; private set; }

        public IMappers Mappers { get; private set; }

        public IUploadClient Uploads { get; private set; }

        public IEntityFactory EntityFactory { get; private set; }

        public IDataSourceFactory DataSourceFactory { get; private set; }

        public IRelationFactory RelationFactory { get; private set; }

        public ITypedEntityFactory TypedEntityFactory { get; private set; }

        /// <summary>
        /// Null on clients made by a constructor; only the object initializer in ImpersonateAsync
        /// sets it.
        /// </summary>
        public string ImpersonatedUsername { get; private set; }

        /// <summary>
        /// One lock covers adds and removes for both events, so the null check on a backing
        /// delegate and the InternalClient subscription that follows happen together.
        /// </summary>
        private readonly object _eventsLock = new object();

        /// <summary>
        /// Backing delegate, null exactly when the event has no handlers; the accessors test this
        /// to decide whether to hold a subscription on InternalClient.
        /// </summary>
        private EventHandler<RefreshTokenReceivedEventArgs> _refreshTokenReceived;

        private EventHandler<RequestCreatedEventArgs> _requestCreated;

        /// <summary>
        /// Subscribes to the shared InternalClient only while this event has handlers, so an
        /// impersonated client that nobody listens to is not kept alive by it.
        /// </summary>
        public event EventHandler<RefreshTokenReceivedEventArgs> RefreshTokenReceived
        {
            add
            {
                lock (_eventsLock)
                {
                    // Checked before the add, so only the first handler attaches
                    // OnRefreshTokenReceived and InternalClient calls it once per event however
                    // many handlers join.
                    if (_refreshTokenReceived == null)
                    {
                        InternalClient.RefreshTokenReceived += OnRefreshTokenReceived;
                    }

                    _refreshTokenReceived += value;
                }
            }
            remove
            {
                lock (_eventsLock)
                {
                    // Removing a handler that was never added leaves the delegate unchanged. The
                    // subscription is dropped only when the last handler leaves and the delegate
                    // becomes null.
                    _refreshTokenReceived -= value;
                    if (_refreshTokenReceived == null)
                    {
                        InternalClient.RefreshTokenReceived -= OnRefreshTokenReceived;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes to the shared InternalClient only while this event has handlers.
        /// </summary>
        public event EventHandler<RequestCreatedEventArgs> RequestCreated
        {
            add
            {
                lock (_eventsLock)
                {
                    // Same pattern as RefreshTokenReceived: the first handler attaches
                    // OnRequestCreated to InternalClient.
                    if (_requestCreated == null)
                    {
                        InternalClient.RequestCreated += OnRequestCreated;
                    }

                    _requestCreated += value;
                }
            }
            remove
            {
                lock (_eventsLock)
                {
                    _requestCreated -= value;
                    // Detaches from InternalClient once the last handler is gone, so the shared
                    // client no longer refers back to this one.
                    if (_requestCreated == null)
                    {
                        InternalClient.RequestCreated -= OnRequestCreated;
                    }
                }
            }
        }

        #endregion Properties

        #region Ctor

        /// <summary>
        /// Password grant: the credentials go to the new InternalClient. Initialize runs last, so
        /// sub-clients are built only after InternalClient is assigned.
        /// </summary>
        internal MClient(Uri endpoint, OAuthPasswordGrant oAuth)
        {
            SdkGuard.NotNull(nameof(endpoint), endpoint);
            SdkGuard.NotNull(nameof(oAuth), oAuth);

            InternalClient = new InternalClient(endpoint, oAuth.ClientId, oAuth.ClientSecret, oAuth.UserName, oAuth.Password);

            Initialize();
        }

        /// <summary>
        /// Refresh-token grant, with the same order as the password-grant constructor.
        /// </summary>
        internal MClient(Uri serviceEndpoint, OAuthRefreshTokenGrant oAuth)
        {
            SdkGuard.NotNull(nameof(serviceEndpoint), serviceEndpoint);
            SdkGuard.NotNull(nameof(oAuth), oAuth);

            InternalClient = new InternalClient(serviceEndpoint, oAuth.ClientId, oAuth.ClientSecret, oAuth.RefreshToken);

            Initialize();
        }

        /// <summary>
        /// No credentials are passed to InternalClient here.
        /// </summary>
        internal MClient(Uri serviceEndpoint)
        {
            SdkGuard.NotNull(nameof(serviceEndpoint), serviceEndpoint);

            InternalClient = new InternalClient(serviceEndpoint);

            Initialize();
        }

        /// <summary>
        /// Reached only from ImpersonateAsync, which passes the existing InternalClient instead of
        /// building one; Initialize still creates fresh sub-clients for this instance.
        /// </summary>
        private MClient(IInternalClient internalClient)
        {
            SdkGuard.NotNull(nameof(internalClient), internalClient);

            InternalClient = internalClient;

            Initialize();
        }

        #endregion Ctor

        public Task<IMClient> ImpersonateAsync(string username)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(username), username);

            // The initializer runs after the constructor, so its Logger replaces the
            // NullLogger that Initialize made. Clients built in Initialize, such as
            // VersionChecker, keep the ApiClient created there.
            IMClient client = new MClient(InternalClient) { Logger = Logger, ImpersonatedUsername = username };

            // No request is sent. The new client comes back as an already completed task, and the
            // username is not checked against the server here.
            return Task.FromResult(client);
        }

        public void SetHttpClientFactory(IHttpClientFactory factory)
        {
            SdkGuard.NotNull(nameof(factory), factory);

            // The factory goes to HttpClientPool rather than onto this instance.
            HttpClientPool.SetHttpClientFactory(factory);
        }

        public void SetDelegatingHandlerFactory(IDelegatingHandlerFactory factory)
        {
            SdkGuard.NotNull(nameof(factory), factory);

            HttpClientPool.SetDelegatingHandlerFactory(factory);
        }

        public void SetKnownSSoRedirects(IEnumerable<Uri> ssoRedirects)
        {
            SdkGuard.NotNullEach(nameof(ssoRedirects), ssoRedirects);

            // Goes to the shared InternalClient, so an impersonated client made from this one sees
            // the same redirects.
            InternalClient.SetKnownSSoRedirects(ssoRedirects);
        }

        public async Task TestConnectionAsync()
        {
            // Succeeds when the API info call completes. Its result is discarded, and any
            // exception it throws reaches the caller.
            await Api.GetApiInfoAsync().ConfigureAwait(false);
        }

        private void OnRefreshTokenReceived(object sender, RefreshTokenReceivedEventArgs args)
        {
            // Re-raises with this MClient as sender in place of the InternalClient. The field is
            // read once through ?., so this does nothing if every handler was removed.
            _refreshTokenReceived?.Invoke(this, args);
        }

        private void OnRequestCreated(object sender, RequestCreatedEventArgs args)
        {
            _requestCreated?.Invoke(this, args);
        }

        /// <summary>
        /// Order matters, since each dependency is read when it is passed in. Mappers is built
        /// before the clients that take its mappers, RelationFactory and cultureLoader before
        /// EntityFactory, and Api before VersionChecker.
        /// </summary>
        private void Initialize()
        {
            Logger = new NullLogger();

            // The events subscribe to the InternalClient this client holds when they get a
            // handler. An impersonated client shares that InternalClient, so it raises them too,
            // with itself as sender.
            Mappers = new global::Dortenex.M.Sdk.WebClient.Mappers.Mappers(this);

            // Cultures and EntityFactory share this one CultureLoader instance.
            var cultureLoader = new CultureLoader(this);

            Api = new ApiClient(this);

            Entities = new EntitiesClient(this, Mappers.EntityMapper);

            EntityDefinitions = new EntityDefinitionsClient(this, Mappers.EntityDefinitionMapper);

            Querying = new QueryingClient(this, Mappers.QueryingMapper, new SchemaQuerying(this));

            Jobs = new JobsClient(this);

            DataSources = new DataSourceClient(this, Mappers.DataSourceMapper);

            // Unlike most members built here, it takes no reference to this client.
            DataSourceFactory = new global::Dortenex.M.Sdk.WebClient.Factories.DataSourceFactory();

            Cultures = new CultureClient(cultureLoader);

            Users = new UsersClient(this);

            Permissions = new PermissionsClient(this);

            Raw = new RawClient(this);

            Commands = new CommandsClient(this);

            Notifications = new NotificationsClient(this);

            Policies = new PoliciesClient(this, Mappers.PolicyMapper);

            Scripts = new ScriptsClient(this);

            Settings = new SettingsClient(this);

            Package = new PackageClient(this);

            LinkHelper = new LinkHelper(this);

            Assets = new AssetsClient(this);

            Uploads = new UploadClient(this);

            RelationFactory = new RelationFactory(this);

            var typedEntityCreator = new TypedEntityCreator(this);

            EntityFactory = new global::Dortenex.M.Sdk.WebClient.Factories.EntityFactory(this, RelationFactory, cultureLoader, typedEntityCreator);

            TypedEntityFactory = new global::Dortenex.M.Sdk.WebClient.Factories.TypedEntityFactory(this);

            VersionHelper = new VersionHelper();

            VersionChecker = new VersionChecker(Api);
        }
    }
}
