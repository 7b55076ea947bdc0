/*
 * Sends requests to a central server over HTTP and keeps the local client's session in step with
 * it. The public Access and Send methods, in blocking and async forms, run AccessTask or
 * SendRequest directly. AccessTask reuses the stored session and, when the server rejects it or
 * none exists, AuthenticateAndSend fetches a new session id and retries once. Session and
 * registration changes go both to the in-memory LocalDataStore and to the database through a new
 * context from the connection manager. SendRequest turns every outcome, including transport
 * failures and non-success status codes, into a response object rather than throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Objects;
using WelreLio.Discord.Data;
using WelreLio.Discord.Models;
using WelreLio.SharedUtilityMethods;
using WelreLio.SharedUtilityMethods.Logging;
using ResponseStatus = WelreLio.Core.Enums.ResponseStatus;

namespace WelreLio.Discord
{
    /// <summary>
    /// This is designed to get all data from WelreLio's central server
    /// </summary>
    public class ServerConnector
    {
        /// <summary>
        /// The current http client
        /// </summary>
        #region Privates
        private readonly HttpClient _httpClient;

        /// <summary>
        /// The data provider
        /// </summary>
        private readonly DataProvider _dataProvider;

        /// <summary>
        /// The connection settings of the server
        /// </summary>
        private readonly ConnectionSettings _connectionSettings;

        /// <summary>
        /// Our Client Id
        /// </summary>
        private readonly Guid _clientId;

        /// <summary>
        /// The local store that holds our clients
        /// </summary>
        private readonly LocalDataStore _localStore;

        /// <summary>
        /// Creates the data contexts of the local database
        /// </summary>
        private readonly IClientDataConnectionManager _connectionManager;

        /// <summary>
        /// If we got a successful response from the server
        /// </summary>
        private bool _serverReached;

        /// <summary>
        /// Logger of this class
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("Pcw[RFG[\u0012\0&8=1\u0012C&\u001EïæäòÝÉÅÖÔµ", ""));

        /// <summary>
        /// Routes that get their own message on a password error
        /// </summary>
        private static readonly string[] AuthenticatedRoutes = new[] 
        {
            Unscramble("ªßöè×ÍÝúÒ£¢±ö§\u0082\u009A¦\u0085jhWuI@GWU/#%!", ",<ð,TXó6¾bÖ"),
            Unscramble(":OFXG]M\n\"32\u0001F7\u0012\nÇþòóÏéÌÕØ·¸", "#O.t\u0001u\u0012bÍ")
        };
        #endregion

        #region Public Events
        /// <summary>
        /// Static, so every ServerConnector instance raises it to the same subscribers; it fires
        /// when the local client has no server ClientId or the server no longer recognises it, and
        /// carries the local client record.
        /// </summary>
        public static event EventHandler<ClientRegistrationEventArgs> RegistrationRequired;

        #endregion

        /// <summary>
        /// This gets all of our data from the central server
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="dataProvider"></param>
        /// <param name="connectionSettings"></param>
        /// <param name="localStore"></param>
        /// <param name="connectionManager"></param>
        /// <param name="localClient"></param>
        public ServerConnector(HttpClient httpClient, DataProvider dataProvider, ConnectionSettings connectionSettings, LocalDataStore localStore, IClientDataConnectionManager connectionManager, LocalClient localClient)
        {
            _httpClient = httpClient;
            _dataProvider = dataProvider;
            _connectionSettings = connectionSettings;
            _localStore = localStore;
            _connectionManager = connectionManager;
            // A null local client leaves the id as Guid.Empty, so later lookups in the local store
            // match only a client whose Id is Guid.Empty.
            _clientId = localClient?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// A Synchronised version of Access Task
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public T Access<T>(ServerRequest requestMessage) where T : ServerResponse<T>, new()
        {
            // Passing false keeps awaited continuations off the caller's captured context, which
            // .Result blocks; any failure surfaces wrapped in an AggregateException.
            return AccessTask<T>(requestMessage, false).Result;
        }

        /// <summary>
        /// An Async way of implementing our AccessTask method.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public Task<T> AccessAsync<T>(ServerRequest requestMessage) where T : ServerResponse<T>, new()
        {
            return AccessTask<T>(requestMessage, true);
        }

        /// <summary>
        /// A synchronized version of our SendRequest method.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public T Send<T>(ServerRequest requestMessage) where T : ServerResponse<T>, new()
        {
            // Unlike Access, this skips the registration check and the session renewal, so a
            // SessionInvalid response is returned to the caller as it is.
            return SendRequest<T>(requestMessage, false).Result;
        }

        /// <summary>
        /// An Async way of implementing our SendRequest method.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public Task<T> SendAsync<T>(ServerRequest requestMessage) where T : ServerResponse<T>, new()
        {
            return SendRequest<T>(requestMessage, true);
        }


        /// <summary>
        /// This method accesses the central server
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <param name="continueOnCapturedContext"></param>
        /// <returns></returns>
        private async Task<T> AccessTask<T>(ServerRequest requestMessage, bool continueOnCapturedContext) where T : ServerResponse<T>, new()
        {
            // Id is the local record key and ClientId is the server-issued identifier; a ClientId
            // of Guid.Empty is treated as not registered.
            var localClient = _localStore.Clients.SingleOrDefault(client => client.Id == _clientId);
            if (localClient.ClientId == Guid.Empty)
            {
                var unregisteredResponse = new T()
                {
                    Status = ResponseStatus.Unregistered
                };
                unregisteredResponse.Errors.Add(Unscramble("", ""));
                // Subscribers are told before the caller sees the Unregistered response, so they
                // can start registration.
                RegistrationRequired?.Invoke(this, new ClientRegistrationEventArgs(localClient));

                return unregisteredResponse;
            }
            // With a stored session one request is tried first; without one the token request
            // comes first, so a call makes at most three HTTP requests (send, token, resend) and
            // at least one.
            if (localClient.SessionId != null)
            {
                //With a session we try the request directly
                var response = await SendRequest<T>(requestMessage, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

                //Anything but an invalid session is returned as it is
                if (response.Status != ResponseStatus.SessionInvalid)
                    return response;


                // Clearing the session before authenticating means the token request goes out with
                // an empty session id rather than the rejected one.
                UpdateSessionId(null);

                // There is no further loop: if the resent request is also rejected,
                // AuthenticateAndSend returns that response unchanged.
                return await AuthenticateAndSend<T>(requestMessage, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }

            return await AuthenticateAndSend<T>(requestMessage, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }

        private async Task<T> AuthenticateAndSend<T>(ServerRequest requestMessage, bool continueOnCapturedContext) where T : ServerResponse<T>, new()
        {
            var localClient = _localStore.Clients.SingleOrDefault(client => client.Id == _clientId);

            // The token request is a GET carrying the client's server ClientId as its only
            // parameter.
            var tokenRequest = CreateRequest(Unscramble("ßöè×ÍÝúÒ£¢±ö³\u0093\u008F\u0087\u0088JneJET]\\S-", "\u001A`¢oËÓ#\u0011å!Çó")).AddParameter(Unscramble("DYGR$&;?>\u0005\u001F\u001B\u0016îÓáþùÍãÕ", ""), localClient.ClientId);

            var tokenResponse = await SendRequest<AccessTokenResponse>(tokenRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);


            if (tokenResponse.IsSuccessful())
            {
                // The new session is stored before the resend because SendRequest reads the
                // session id from the local store, not from the request.
                UpdateSessionId(tokenResponse.SessionId);
                requestMessage.SessionId = tokenResponse.SessionId;
                return await SendRequest<T>(requestMessage, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }

            // The server no longer knows this client, so its registration is reset in memory and
            // in the database, and the caller gets a fresh response holding only the
            // ClientNotFound status.
            if (tokenResponse.Status == ResponseStatus.ClientNotFound)
            {
                localClient.ClientId = Guid.Empty;
                localClient.IsRegistered = false;

                using (var context = _connectionManager.CreateContext())
                {
                    // The stored row is looked up by the local Id and changed separately, because
                    // the in-memory client is not the object the context tracks.
                    var storedClient = context.Find<LocalClient>(localClient.Id);
                    storedClient.ClientId = Guid.Empty;
                    storedClient.IsRegistered = false;
                    context.Update(storedClient);
                    context.SaveChanges();
                }

                RegistrationRequired?.Invoke(this, new ClientRegistrationEventArgs(localClient));

                var response = Activator.CreateInstance<T>();
                response.Status = ResponseStatus.ClientNotFound;
                return response;
            }

            // Any other failed token response is passed on to the caller as a T, so its status and
            // errors reach them in place of the original request's result.
            return tokenResponse.ConvertTo<T>();
        }

        private void UpdateSessionId(Guid? sessionId)
        {
            // Both copies are updated so that the next SendRequest, which reads the local store,
            // uses the same session that will be loaded from the database later.
            var localClient = _localStore.Clients.SingleOrDefault(client => client.Id == _clientId);
            localClient.SessionId = sessionId;

            using (var context = _connectionManager.CreateContext())
            {
                var storedClient = context.Find<LocalClient>(localClient.Id);
                storedClient.SessionId = sessionId;
                context.Update(storedClient);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Are we able to access the central server
        /// </summary>
        /// <returns></returns>
        public bool CanAccessServer()
        {
            var canAccess = false;


            try
            {
                // The DNS lookup runs only on the first call or after a failed check; an
                // unresolvable host throws and is caught below, giving false.
                if (!_serverReached)
                {
                    Dns.GetHostEntry(UrlHelper.GetHost(_connectionSettings.BaseUrl));
                }
                var request = CreateRequest(Unscramble("", "Yy\u0015c+\u0006y²\u000C9ÛÝëMæ\u0008«\u000F"));
                // Only an exact 200 counts as reachable; other success codes such as 204 give
                // false.
                canAccess = _httpClient.GetAsync(request.Url).Result.StatusCode ==
                                         HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                Logger.Warn(LogText.Format(Unscramble("\0?\u0013\u001E\n\u0004]ñåóïÁÎÂÔÞ¯¯ñ¼ª\u0083Í\u0080\u0094#oi{zVY]T,i", "") + ex?.ToString()), 183);
            }

            // A failed check clears the flag, so the next call does the DNS lookup again.
            _serverReached = canAccess;

            return canAccess;
        }


        /// <summary>
        /// Handles all of our web traffic
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestMessage"></param>
        /// <param name="continueOnCapturedContext"></param>
        /// <returns></returns>
        private async Task<T> SendRequest<T>(ServerRequest requestMessage, bool continueOnCapturedContext) where T : ServerResponse<T>, new()
        {
            var localClient = _localStore.Clients.SingleOrDefault(client => client.Id == _clientId);
            // The session id always comes from the local store, overwriting any value the caller
            // set; a missing client or a null session becomes Guid.Empty.
            requestMessage.SessionId = localClient?.SessionId ?? Guid.Empty;

            HttpResponseMessage httpResponse = null;
            try
            {
                if (requestMessage.Method == HttpMethodVerbs.GET)
                {
                    httpResponse = await _httpClient.GetAsync(requestMessage.Url).ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    // Non-GET requests are built by the request itself using the data provider,
                    // while GET uses only the URL.
                    var httpRequest = await requestMessage.BuildRequestAsync(_dataProvider, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                    httpResponse = await _httpClient.SendAsync(httpRequest).ConfigureAwait(continueOnCapturedContext);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown; httpResponse stays null and the failure
                // branch below reports it.
                LogRequestException(requestMessage, ex);
            }

            if (httpResponse == null)
            {
                var uri = new Uri(requestMessage.Url);

                // The returned failure holds one localized message naming the server host, and
                // IsHttpError marks it as a transport failure rather than a server answer.
                var failedResponse = Activator.CreateInstance<T>();
                failedResponse.Errors.Add(Localizer.GetText(Unscramble("UzU^U\\'g\u00138+\t\u0008=\u0015õËàøóÁÈÆ", "ñ1Ù\u001BÊ<;ç\t>®$\u0004"), new[] { uri.Host }));
                failedResponse.IsHttpError = true;

                return failedResponse;
            }

            T response;


            if (httpResponse.IsSuccessStatusCode)
            {
                if (
                    requestMessage.Method == HttpMethodVerbs.DOWNLOAD ||
                    typeof(T) == typeof(FileResponse))
                {
                    // A download that comes back with this media type is read as a serialized
                    // response, for example an error reply, instead of file content.
                    if (httpResponse.Content.Headers.ContentType?.MediaType == Unscramble("", "\u0082è³úK/"))
                    {
                        response = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        response = Activator.CreateInstance<T>();
                        var stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                        // The response type reads the raw content itself, so file data is never
                        // parsed as text.
                        response.LoadFromStream(stream);
                    }
                }
                else
                {
                    var json = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                    response = JsonConvert.DeserializeObject<T>(json);
                }
            }
            else
            {
                response = Activator.CreateInstance<T>();

                // The cast to object lets the pattern test run against a generic T that is not
                // known to be a QueryResponse.
                if (((object) response) is QueryResponse query)
                {
                    query.FailureReason = QueryFailureReason.ServerError;
                }

                // The status code is given both as a number and by name, for example 404 and
                // NotFound.
                response.Errors.Add(string.Format(Unscramble("\u001F\n1<S(äûÿùó×Î\u0092\u0094à¼þ¨üÎÊ\u008AÉ}", "5!s\u008Dð"), (int)httpResponse.StatusCode, httpResponse.StatusCode));
                response.IsHttpError = true;
            }


            var requestUri = new Uri(requestMessage.Url);

            // An invalid session returns at once so AccessTask can renew it; none of the later
            // checks apply to it.
            if (response.Status == ResponseStatus.SessionInvalid)
            {
                Logger.Warn(LogText.Format(Unscramble("Hhc;QLCDW*\"s(\u0004\u0019\u001A\u001F\u000Fáï²±", "") + StringHelper.Clean(localClient.Name) + Unscramble("\u0004", "S:7h´0cFÒ")), 268);
                return response;
            }
            if (response.Status == ResponseStatus.ClientNotFound)
            {
                // This one route is excluded from the warning, so an unknown client is logged only
                // on other routes.
                if (requestUri.AbsolutePath != Unscramble("", "\u0081\u000B}¡vì"))
                {
                    Logger.Warn(LogText.Format(Unscramble("çÛÊ¢¦¸¼ÿ\u0087\u0098\u0080\u0093fdeq|GY]T,i$85\0\u0002SR", "") + StringHelper.Clean(localClient.Name) + Unscramble("(", "ÖôlÈâ\u008Bø\u0082;Wl¦eæ")), 275);
                }
            }
            else if (response.Status == ResponseStatus.PasswordError)
            {
                Logger.Warn(LogText.Format(Unscramble("/ëäõ·êÊÃ\u0093Þ¨®©³¯\u0081\u0085\u0086", ".X¶>\u0096\u0010")), 280);
                // Routes in AuthenticatedRoutes get their own localized message; every other route
                // gets a general one, and in both cases the server's errors are replaced.
                if (AuthenticatedRoutes.Contains(requestUri.AbsolutePath))
                {
                    response.Errors = new List<string>()
                    {
                        Localizer.GetText(Unscramble("\u009B¶¸¾Ê®\u0080\u008Bnz!BtINvP&!+'9\r\t\u0014", ""), 0, false)
                    };
                }
                else
                {
                    response.Errors = new List<string>()
                    {
                        Localizer.GetText(Unscramble("Rqau3aY@V2i\u001A<1\u0006.\u0018\u001E\u0019ãÿñõÁÌãßÑ·¸", "é\u009A\u0014h="), 0, false)
                    };
                }
            }
            else if (response.HasErrors())
            {
                // The remaining errors are logged at info level only; the response is still
                // returned unchanged.
                Logger.Info(LogText.Format(Unscramble("", "¨kaºÆ\u0011\u0007") + string.Join(Unscramble("@X", "U[\\=\u008FÞ=%¦\u000F"), response.Errors)), 293);
            }

            return response;
        }

        /// <summary>
        /// Helper Method which returns a request object but with the base url set
        /// </summary>
        /// <param name="relativeRoute"></param>
        /// <returns></returns>
        public ServerRequest CreateRequest(string relativeRoute)
        {
            // Requests made without a method default to GET.
            return new ServerRequest(_connectionSettings.BaseUrl, relativeRoute, HttpMethodVerbs.GET);
        }
        public ServerRequest CreateRequest(string relativeRoute, HttpMethodVerbs method)
        {
            return new ServerRequest(_connectionSettings.BaseUrl, relativeRoute, method);
        }


        /// <summary>
        /// Logs a failed request
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <param name="exception"></param>
        private void LogRequestException(ServerRequest requestMessage, Exception exception)
        {
            // GetBaseException gives the innermost exception, so causes wrapped by HttpClient are
            // still classified.
            var baseException = exception.GetBaseException();
            var logFullException = true;
            var exceptionName = exception.GetType().Name;

            // The three type tests below are on unrelated exception types, so at most one of them
            // can match.
            if (baseException is WebException webException)
            {
                exceptionName += Unscramble("", "à\u008FÓp\u0088t") + string.Format("{0}", webException.Status) + Unscramble("³", "");
                if (webException.Status == WebExceptionStatus.NameResolutionFailure ||
                    webException.Status == WebExceptionStatus.ConnectFailure ||
                    webException.Status == WebExceptionStatus.ReceiveFailure)
                {
                    // Name resolution, connect and receive failures are logged briefly, without
                    // the full exception text.
                    logFullException = false;
                }
            }

            if (baseException is System.IO.IOException ioException)
            {
                exceptionName += Unscramble("zI! 3\u0005çîâíÉÈÀ\u009C", "¾,c\u000CZ\u001A*|dç");
                // Only an IOException with this exact message is logged briefly; any other
                // IOException is logged in full.
                if (ioException.Message == Unscramble("i-+34:F\u0019\u001B[ðìñó¾ÁÍÇÛá®½¹°Ä\u009F\u009A\u009C!|}wsW[]K4g-:2\r\u000F\u0012\u000C\u0016éã®»öÁÕ\u0097Ýª¢½¿\u0082\u009C\u0086\u0099\u0093%{ri\u0001KCYN!/|", "qè\u0083^÷zp0Ã"))
                {
                    logFullException = false;
                }
            }

            if (baseException is System.Net.Sockets.SocketException socketException)
            {
                exceptionName += Unscramble("ut0\u0005\u0012\u0013\u001AòÈìøÇÙÄÞÑ«öó", "ËA3\u0015Ö") + string.Format("{0}", socketException.SocketErrorCode) + Unscramble("Á", "");
                if (socketException.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionAborted ||
                    socketException.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionReset ||
                    socketException.SocketErrorCode == System.Net.Sockets.SocketError.NetworkUnreachable)
                {
                    // Aborted, reset and unreachable connections count as ordinary network trouble
                    // and are logged briefly.
                    logFullException = false;
                }
            }
            var message = Unscramble("", "\u0094Ð$\u001F=c{") + exceptionName + Unscramble("ÁÔ®qf+8", "gUÁoÕ¿éPô") +
                                          requestMessage.Url + Unscramble("\u0098\u009B", ""); 
            if (logFullException)
            {
                // The full form includes the exception's type, message, stack trace and inner
                // exceptions.
                message = message + Unscramble("", "") + string.Format("{0}", exception);
            }
            else
            {
                var exceptionMessage = exception.Message;
                // The inner message is added only when it differs, so a bare socket failure is not
                // repeated twice.
                if (exception.Message != baseException.Message)
                {
                    exceptionMessage = exceptionMessage + Unscramble("SR", "S%<¾`ùLSZ") + baseException.Message + Unscramble("ê", "\u000FC\u0005là");
                }
                message = message + Unscramble("ÕúÕÞÕÜ§óð", "ñ¯Ö ");
                message = message + exceptionMessage;
            }

            // Each failed request produces exactly one error log entry.
            Logger.Error(LogText.Format(message), 370);
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            var seed = (char)(key[0] + key[1] +
                                               key[2] + key[3]);
            var characters = text.ToCharArray();
            for (var index = 0; index < characters.Length; index++)
                characters[index] =
                    (char)(characters[index] ^ (seed + index * 7) % 255);

            return new string(characters);
        }
    }
}
