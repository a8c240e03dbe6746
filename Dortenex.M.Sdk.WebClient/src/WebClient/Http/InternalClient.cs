/*
 * Sends HTTP requests for the web client through a stack of Polly policies and, when a client id
 * and secret are set, manages OAuth access and refresh tokens for them. Send runs ExecuteRequest
 * inside the policy wrap. ExecuteRequest authenticates on first use, waits while another caller
 * refreshes, builds a new request on every attempt and adds the bearer token. On a 401 or a known
 * SSO redirect it throws TokenExpiredException, so the innermost policy calls RefreshToken and
 * retries. The token fields are shared across concurrent calls and are coordinated by two async
 * locks and a manual reset event. SetKnownSSoRedirects must run before requests for redirect
 * detection to apply.
 */
using Newtonsoft.Json.Linq;
using Nito.AsyncEx;
using Polly;
using Polly.Retry;
using Polly.Timeout;
using Polly.Wrap;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts;
using Dortenex.M.Sdk.WebClient.Diagnostics;
using Dortenex.M.Sdk.WebClient.Versioning;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Http
{
    [ExcludeFromCodeCoverage]
    internal class InternalClient : IInternalClient
    {
        /// <summary>
        /// Created lazily so CreatePolicies, whose delegates capture this instance, runs once on
        /// the first Send.
        /// </summary>
        private readonly Lazy<AsyncPolicyWrap<HttpResponseMessage>> _resiliencePolicies;
        /// <summary>
        /// Resolved from HttpClientPool for the endpoint on first use, which lets construction
        /// finish without touching the network.
        /// </summary>
        private readonly Lazy<HttpClient> _client;
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _username;
        private readonly string _password;
        /// <summary>
        /// Starts unsignaled. RefreshToken resets it before a refresh and sets it in its finally
        /// block, so threads blocked in ExecuteRequest wake once the refresh ends, whether it
        /// succeeded or failed.
        /// </summary>
        private readonly ManualResetEvent TokenRefreshedResetEvent = new ManualResetEvent(false);
        private readonly AsyncLock _authenticateLock = new AsyncLock();
        private readonly AsyncLock _refreshTokenLock = new AsyncLock();

        /// <summary>
        /// Null until EnsureAuthenticated or RefreshToken stores a token. While null, no
        /// Authorization header is added.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// Also acts as a version marker. RefreshToken compares it with the value captured when a
        /// failed request was sent, to tell whether a refresh already happened.
        /// </summary>
        private string _refreshToken;
        private bool _isAuthenticated;
        /// <summary>
        /// Volatile so ExecuteRequest reads the flag written by the refreshing thread without
        /// taking a lock.
        /// </summary>
        private volatile bool _isRefreshingToken;
        /// <summary>
        /// Stays null until SetKnownSSoRedirects gets a non-empty sequence. While null,
        /// IsKnownSsoRedirect returns false and only a 401 triggers a refresh.
        /// </summary>
        private HashSet<string> _ssoHosts;

        /// <summary>
        /// The endpoint-only constructor leaves both values null, so that client never
        /// authenticates or refreshes and sends requests as built.
        /// </summary>
        private bool ShouldAuthenticateWithOAuth => !string.IsNullOrEmpty(_clientId) && !string.IsNullOrEmpty(_clientSecret);

        internal IVersionHelper VersionHelper { get; } = new VersionHelper();

        public event EventHandler<RefreshTokenReceivedEventArgs> RefreshTokenReceived;
        public event EventHandler<RequestCreatedEventArgs> RequestCreated;

        // I'll keep these internal until we have a proper use case to change
        internal InternalClient(Uri serviceEndpoint, string clientId, string clientSecret, string username, string password)
            : this(serviceEndpoint, clientId, clientSecret)
        {
            // The chained constructor has already validated clientId and clientSecret. A non-empty
            // username makes EnsureAuthenticated use the password grant.
            SdkGuard.NotNullOrWhiteSpace(nameof(username), username);
            SdkGuard.NotNullOrWhiteSpace(nameof(password), password);
            _username = username;
            _password = password;
        }

        internal InternalClient(Uri serviceEndpoint, string clientId, string clientSecret, string refreshToken)
            : this(serviceEndpoint, clientId, clientSecret)
        {
            // With no username, the first EnsureAuthenticated exchanges this token through
            // RefreshToken instead of logging in.
            SdkGuard.NotNullOrWhiteSpace(nameof(refreshToken), refreshToken);
            _refreshToken = refreshToken;
        }

        internal InternalClient(Uri serviceEndpoint)
        {
            SdkGuard.NotNull(nameof(serviceEndpoint), serviceEndpoint);
            _resiliencePolicies = new Lazy<AsyncPolicyWrap<HttpResponseMessage>>(() => CreatePolicies());
            _client = new Lazy<HttpClient>(() => HttpClientPool.GetClient(serviceEndpoint));
        }

        private InternalClient(Uri serviceEndpoint, string clientId, string clientSecret)
            : this(serviceEndpoint)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(clientId), clientId);
            SdkGuard.NotNullOrWhiteSpace(nameof(clientSecret), clientSecret);
            _clientId = clientId;
            _clientSecret = clientSecret;
        }

        /// <summary>
        /// A generator is taken instead of a request because every retry needs a fresh
        /// HttpRequestMessage, and HttpClient refuses to send the same message twice. The token
        /// handed to ExecuteRequest comes from the policies, so the timeout policy can cancel the
        /// send.
        /// </summary>
        public Task<HttpResponseMessage> Send(Func<HttpRequestMessage> requestGenerator)
        {
            SdkGuard.NotNull(nameof(requestGenerator), requestGenerator);

            return _resiliencePolicies.Value.ExecuteAsync(async token => await ExecuteRequest(requestGenerator, token).ConfigureAwait(false), CancellationToken.None);
        }

        public void SetKnownSSoRedirects(IEnumerable<Uri> ssoRedirects)
        {
            // An empty sequence returns early and keeps any hosts set earlier. A non-empty one
            // replaces the whole set.
            SdkGuard.NotNullEach(nameof(ssoRedirects), ssoRedirects);

            if (!ssoRedirects.Any())
            {
                return;
            }

            _ssoHosts = new HashSet<string>();

            foreach (var uri in ssoRedirects)
            {
                if (uri == null)
                {
                    continue;
                }

                // Only the authority (host, plus the port when it is not the default) is stored,
                // so any path on an SSO host matches.
                var key = GetUrlKey(uri);
                _ssoHosts.Add(key);
            }
        }

        /// <summary>
        /// Reads Retry-After as a number of seconds. For example, "2.5" gives 2.5 s. A value that
        /// doesn't parse as a double, such as an HTTP-date, logs a warning and keeps the default
        /// wait.
        /// </summary>
        private static TimeSpan GetRetryAfter(HttpResponseMessage response)
        {
            // Default behavior
            var delay = WebDefaults.RetryAfterPolicy.DefaultWait;

            if (response == null || response.Headers == null)
            {
                return delay;
            }

            // Response does contain a relevant header
            if (response.Headers.TryGetValues("Retry-After", out var values))
            {
                var retryAfterSeconds = values?.FirstOrDefault();

                // Try to parse it to a double
                if (double.TryParse(retryAfterSeconds, out var parsedSeconds))
                {
                    delay = TimeSpan.FromSeconds(parsedSeconds);
                }
                else if (DiagnosticsClient.LogWarnings)
                {
                    DiagnosticsClient.Logger.Warn($"Could not parse the retry-after value ('{retryAfterSeconds}').");
                }
            }

            // Cosmos DB compatibility: A timeout of 0 will result in an infinite loop (throttling)
            if (delay.TotalSeconds <= 0)
            {
                delay = TimeSpan.FromSeconds(30);
            }

            return delay;
        }

        private async Task<HttpResponseMessage> ExecuteRequest(Func<HttpRequestMessage> requestGenerator, CancellationToken cancellationToken)
        {
            // Authentication is deferred to the first request. The unlocked flag check is only a
            // shortcut, and EnsureAuthenticated checks again under its lock.
            if (ShouldAuthenticateWithOAuth && !_isAuthenticated)
            {
                await EnsureAuthenticated().ConfigureAwait(false);
            }

            // WaitOne blocks the thread synchronously, not asynchronously, until RefreshToken sets
            // the event in its finally block.
            if (_isRefreshingToken)
            {
                if (DiagnosticsClient.LogResilience)
                {
                    DiagnosticsClient.Logger.Debug(() => "Access token is being refreshed in another thread. Waiting until it completes.");
                }

                TokenRefreshedResetEvent.WaitOne();

                if (DiagnosticsClient.LogResilience)
                {
                    DiagnosticsClient.Logger.Debug(() => "Access token was refreshed by another thread. Continuing...");
                }
            }

            // Captured before sending so that a TokenExpiredException names the refresh token this
            // attempt used. RefreshToken can then skip the refresh if another thread has replaced
            // it.
            var sentRefreshToken = _refreshToken;
            // Called once per attempt, including each retry made by the policies.
            var request = requestGenerator();

            if (request == null)
            {
                throw new ArgumentNullException(nameof(requestGenerator), $"Argument '{nameof(requestGenerator)}' returned null");
            }

            // Raised before this method adds the Authorization and User-Agent headers, so handlers
            // see the request without them.
            OnRequestCreated(new RequestCreatedEventArgs(request));

            // The token goes on each request, not on the pooled client, and is skipped if the
            // client already carries a default Authorization header.
            if (_accessToken != null && _client.Value.DefaultRequestHeaders.Authorization == null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
            }
            request.Headers.UserAgent.Add(new ProductInfoHeaderValue("WebClientSDK", VersionHelper.SdkVersion.Value.ToString()));

            var response = await _client.Value.SendAsync(request, cancellationToken).ConfigureAwait(false);

            if (ShouldAuthenticateWithOAuth && TokenNeedsRefreshing(response))
            {
                // Throwing here lets the refresh policy obtain a new token and retry. The refresh
                // token that was current when the request was sent is captured, so concurrent
                // failures refresh only once.
                throw new TokenExpiredException("The access token is expired and needs to be refreshed.", sentRefreshToken);
            }

            return response;
        }

        /// <summary>
        /// Double-checked locking: many concurrent first requests result in one login or one token
        /// exchange.
        /// </summary>
        private async Task EnsureAuthenticated()
        {
            if (_isAuthenticated)
            {
                return;
            }

            using (await _authenticateLock.LockAsync().ConfigureAwait(false))
            {
                // Recheck the value once we have the lock in case it was the second thread that entered this block
                if (_isAuthenticated)
                {
                    return;
                }

                // Without a username, the stored refresh token is the only credential. Because it
                // still equals _refreshToken, RefreshToken performs a real exchange.
                if (string.IsNullOrEmpty(_username))
                {
                    if (string.IsNullOrEmpty(_refreshToken))
                    {
                        throw new InvalidOperationException("Either username/password or a refresh-token must be provided.");
                    }

                    await RefreshToken(_refreshToken).ConfigureAwait(false);
                }
                else
                {
                    var authenticationContent = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["grant_type"] = "password",
                        ["client_id"] = _clientId,
                        ["client_secret"] = _clientSecret,
                        ["username"] = _username,
                        ["password"] = _password
                    });

                    // Any non-success status is turned into AuthenticationException. This code
                    // does not read the response body in that case.
                    var authenticationResponse = await _client.Value.PostAsync("/oauth/token", authenticationContent).ConfigureAwait(false);

                    if (!authenticationResponse.IsSuccessStatusCode)
                    {
                        throw new AuthenticationException("Unable to authorize with the specified credentials.");
                    }

                    var content = await authenticationResponse.Content.ReadAsJsonAsync().ConfigureAwait(false);
                    _accessToken = content["access_token"].Value<string>();
                    _refreshToken = content["refresh_token"].Value<string>();
                    // Raised after a password login so callers can store the refresh token for
                    // later use with the refresh-token constructor.
                    OnRefreshTokenReceived(new RefreshTokenReceivedEventArgs(_refreshToken));
                }

                // Set only after success. If an exception escapes, the flag stays false and the
                // next request tries again.
                _isAuthenticated = true;
            }
        }

        /// <summary>
        /// Example: two requests sent with refresh token A both get a 401. The first takes the lock
        /// and swaps A for B. The second then sees B differs from A and returns, and its retry uses
        /// the new access token.
        /// </summary>
        private async Task RefreshToken(string originalRefreshToken)
        {
            if (_refreshToken != originalRefreshToken)
            {
                if (DiagnosticsClient.LogResilience)
                {
                    DiagnosticsClient.Logger.Debug(() => "Access token is already refreshed from another thread, no action is needed anymore.");
                }

                return;
            }

            var wasRefreshed = false;

            using (await _refreshTokenLock.LockAsync().ConfigureAwait(false))
            {
                // Recheck the value once we have the lock in case it was the second thread that entered this block
                if (_refreshToken != originalRefreshToken)
                {
                    if (DiagnosticsClient.LogResilience)
                    {
                        DiagnosticsClient.Logger.Debug(() => "Access token is already refreshed from another thread, no action is needed anymore.");
                    }

                    return;
                }

                // Reset runs before the flag is raised, so any thread that sees the flag set
                // blocks on a reset event.
                TokenRefreshedResetEvent.Reset();
                _isRefreshingToken = true;

                try
                {
                    var refreshTokenContent = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["grant_type"] = "refresh_token",
                        ["client_id"] = _clientId,
                        ["client_secret"] = _clientSecret,
                        ["refresh_token"] = _refreshToken
                    });

                    var refreshTokenResponse = await _client.Value.PostAsync("/oauth/token", refreshTokenContent).ConfigureAwait(false);

                    if (!refreshTokenResponse.IsSuccessStatusCode)
                    {
                        throw new AuthenticationException("Unable to refresh the access token.");
                    }

                    var content = await refreshTokenResponse.Content.ReadAsJsonAsync().ConfigureAwait(false);
                    _accessToken = content["access_token"].Value<string>();
                    _refreshToken = content["refresh_token"].Value<string>();
                    wasRefreshed = true;
                }
                finally
                {
                    // This must run even when the refresh fails. Otherwise waiting threads would
                    // block forever and later requests would block too.
                    _isRefreshingToken = false;
                    TokenRefreshedResetEvent.Set();
                }
            }

            // The event is raised outside the lock, so a slow handler does not hold up other
            // refreshes.
            if (wasRefreshed)
            {
                if (DiagnosticsClient.LogResilience)
                {
                    DiagnosticsClient.Logger.Debug(() => "Access token was successfully refreshed.");
                }

                OnRefreshTokenReceived(new RefreshTokenReceivedEventArgs(_refreshToken));
            }
        }

        /// <summary>
        /// Returns true for a 401 or when the request URI's authority is a known SSO host. For a
        /// 3xx response it also returns true when the Location header points to such a host.
        /// </summary>
        private bool TokenNeedsRefreshing(HttpResponseMessage response)
        {
            // Most common use case
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return true;
            }

            // Certain VMA OAuth2 services will redirect back and forth between VMA and SSO-hosted pages
            // If this happens, we was receive an URI we know should redirect to SSO, and we return it as such, or
            // Or we will receive a location header to one those hosts
            var requestedUri = response.RequestMessage.RequestUri;

            var isKnownSsoRedirect = IsKnownSsoRedirect(requestedUri);

            if (!isKnownSsoRedirect && (int)response.StatusCode >= 300 && (int)response.StatusCode < 400)
            {
                var location = response.Headers?.Location;
                isKnownSsoRedirect = IsKnownSsoRedirect(location);
            }

            return isKnownSsoRedirect;
        }

        private bool IsKnownSsoRedirect(Uri uri)
        {
            if (uri == null || _ssoHosts == null)
            {
                return false;
            }

            var key = GetUrlKey(uri);
            return _ssoHosts.Contains(key);
        }

        private static string GetUrlKey(Uri uri)
        {
            return uri.Authority;
        }

        #region Resilience policies

        /// <summary>
        /// Wrap order from outside in is timeout, 429 handling, transient-status retry, token
        /// refresh. The single timeout therefore bounds the whole sequence, including every wait
        /// and retry.
        /// </summary>
        private AsyncPolicyWrap<HttpResponseMessage> CreatePolicies()
        {
            // Retries on TokenExpiredException up to the configured count and refreshes the token
            // before each retry. Once retries run out, the exception reaches the caller.
            var refreshTokenPolicy = Policy
                .Handle<TokenExpiredException>()
                .RetryAsync(
                WebDefaults.RefreshTokenPolicy.RetryCount, 
                async (exception, retryCount) =>
                {
                    // This delegate will be executed before every retry of the request
                    if (!(exception is TokenExpiredException tokenExpiredEx))
                    {
                        // This should never happen, but just in case
                        return;
                    }

                    if (DiagnosticsClient.LogResilience)
                    {
                        DiagnosticsClient.Logger.Debug(() => $"Access token is expired, trying to refresh the token now (retry {retryCount}).");
                    }

                    await RefreshToken(tokenExpiredEx.RefreshToken).ConfigureAwait(false);
                });

            // Retries 429 responses, waiting as long as GetRetryAfter computes from each response.
            var retryAfterPolicy = Policy
                .HandleResult<HttpResponseMessage>(r => (int)r.StatusCode == 429)
                .WaitAndRetryAsync(
                    WebDefaults.RetryAfterPolicy.RetryCount,
                    (retryCount, response, context) =>
                    {
                        // Time to wait for the next retry
                        return GetRetryAfter(response.Result);
                    },
                    async (response, timespan, retryCount, context) =>
                    {
                        // This delegate will be executed before every retry of the request
                        if (DiagnosticsClient.LogResilience)
                        {
                            string content;
                            try
                            {
                                // The body is read only to log it, and only when resilience
                                // logging is on. A read failure is logged as a warning and does
                                // not stop the retry.
                                content = await response.Result.Content.ReadAsStringAsync().ConfigureAwait(false);
                            }
                            catch (Exception ex)
                            {
                                if (DiagnosticsClient.LogWarnings)
                                {
                                    DiagnosticsClient.Logger.Warn($"Could not read message content when handling 429 Too Many Requests, error:'{ex.Message}'.");
                                }

                                content = string.Empty;
                            }

                            DiagnosticsClient.Logger.Debug(() =>
                                $"SDK is being throttled (HTTP status code 429), retrying after {timespan.TotalSeconds} seconds (retry {retryCount}). Message: '{content}'.");
                        }
                    });

            // Only these statuses are retried. Other errors are returned to the caller as they
            // are.
            var httpStatusCodesWorthRetrying = new HashSet<HttpStatusCode>
            {
                HttpStatusCode.RequestTimeout,      // HTTP 408
                HttpStatusCode.BadGateway,          // HTTP 502   This may happen if the internal endpoint is still starting up
                HttpStatusCode.ServiceUnavailable,  // HTTP 503
                HttpStatusCode.GatewayTimeout,      // HTTP 504
            };

            var standardWaitAndRetryPolicy = Policy
                .HandleResult<HttpResponseMessage>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                .WaitAndRetryAsync(
                    WebDefaults.RetryPolicy.RetryCount,
                    retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),  // Exponential back-off: 2, 4, 8 etc
                    (response, timespan) =>
                    {
                        // This delegate will be executed before every retry of the request
                        if (DiagnosticsClient.LogResilience)
                        {
                            var actualResult = response.Result == null ? null : response.Result.StatusCode.ToString();
                            DiagnosticsClient.Logger.Debug(() =>
                                $"SDK received HTTP status code '{actualResult}' ({(int)response.Result?.StatusCode}), retrying after {timespan.TotalSeconds} seconds.");
                        }
                    });

            // Optimistic timeout works by cancelling the token that ExecuteRequest passes to
            // SendAsync. When it fires, Polly throws TimeoutRejectedException to the caller.
            var timeoutPolicy = Policy
                .TimeoutAsync(
                WebDefaults.TimeoutPolicy.Timeout,
                TimeoutStrategy.Optimistic,
                (context, timespan, timedOutAction) =>
                {
                    // This delegate will be executed when a request times out
                    if (DiagnosticsClient.LogResilience)
                    {
                        DiagnosticsClient.Logger.Debug(() => $"Request timed out after {timespan.TotalSeconds} seconds.");
                    }

                    return Task.CompletedTask;
                });

            return timeoutPolicy
                .WrapAsync(retryAfterPolicy)
                .WrapAsync(standardWaitAndRetryPolicy)
                .WrapAsync(refreshTokenPolicy);
        }


        #endregion

        private void OnRefreshTokenReceived(RefreshTokenReceivedEventArgs args)
        {
            RefreshTokenReceived?.Invoke(this, args);
        }

        /// <summary>
        /// Runs on every attempt, so one Send call can raise it several times.
        /// </summary>
        private void OnRequestCreated(RequestCreatedEventArgs args)
        {
            RequestCreated?.Invoke(this, args);
        }
    }
}
