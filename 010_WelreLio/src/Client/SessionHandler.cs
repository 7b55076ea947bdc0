/*
 * Sends typed requests from a client to a configured server over a shared HttpClient and manages
 * the server session each request runs under. Initialize first makes sure a session exists: it
 * reuses the session id cached on the client's connection record or asks the server for a new one,
 * then sends the request. Send only sends, stamping the request with whatever session id is
 * cached. Both paths read the connection from the in-memory data context by the client id fixed at
 * construction, and write session and connection changes back to that record and to the store
 * behind the connection manager. Each public async method has a blocking twin that waits on the
 * same private implementation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Enums;
using WelreLio.Core.Responses;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class SessionHandler
    {
        /// <summary>
        /// Shared by every request; GET requests go out through it with only a URL, while other
        /// request types get a message built with the credentials.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ClientCredentials _credentials;
        private readonly ServerSettings _serverSettings;
        /// <summary>
        /// Key used to find this client's connection in the data context; Guid.Empty when no
        /// connection was passed in.
        /// </summary>
        private readonly Guid _clientId;
        private readonly ClientDataContext _dataContext;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        /// <summary>
        /// Result of the last reachability check; while it is true, the DNS lookup is skipped.
        /// </summary>
        private bool _clientServerConnected;

        /// <summary>
        /// Static, so every handler shares the same subscribers; the sender is the handler instance
        /// that could not reach the server with its connection.
        /// </summary>
        public static event EventHandler<ResponseEventArgs>? ClientServerConnectFailed;

        public SessionHandler(HttpClient httpClient, ClientCredentials credentials, ServerSettings serverSettings,
            ClientDataContext dataContext, IClientDataConnectionManager clientDataConnectionManager,
            ClientDataConnection? clientDataConnection)
        {
            _httpClient = httpClient;
            _credentials = credentials;
            _serverSettings = serverSettings;
            _dataContext = dataContext;
            _clientDataConnectionManager = clientDataConnectionManager;
            _clientId = clientDataConnection?.ClientId ?? Guid.Empty;
        }

        /// <summary>
        /// Blocks on the async path with continueOnCapturedContext false, so its awaits do not need
        /// the captured synchronization context that this blocked thread holds.
        /// </summary>
        public T Initialize<T>(ClientRequest request) where T : ClientRequestResponse<T>, new()
        {
            return InitializeAsync<T>(request, false).Result;
        }

        public Task<T> InitializeAsync<T>(ClientRequest request) where T : ClientRequestResponse<T>, new()
        {
            return InitializeAsync<T>(request, true);
        }

        public T Send<T>(ClientRequest request) where T : ClientRequestResponse<T>, new()
        {
            return SendAsync<T>(request, false).Result;
        }

        public Task<T> SendAsync<T>(ClientRequest request) where T : ClientRequestResponse<T>, new()
        {
            return SendAsync<T>(request, true);
        }

        /// <summary>
        /// Each character is XORed with ((x + i * 7) % 255), where x is the sum of the key's first
        /// four characters cast to char. For example, if that sum is 100, positions 0, 1 and 2 are
        /// XORed with 100, 107 and 114. The mask is at most 254, so only the low eight bits of a
        /// character change, and applying it twice with the same key gives the input back. The key
        /// must hold at least four characters.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var x = (char)(key[0] + key[1] + key[2] + key[3]);

            var c = value.ToCharArray();
            for (var i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (x + i * 7) % 255);
            }

            return new string(c);
        }

        /// <summary>
        /// With no server client id, returns an Invalid response and raises
        /// ClientServerConnectFailed without sending anything. With a cached session id, it tries
        /// the request under that session first and opens a new session only if the server reports
        /// SessionNotFound. With no cached id, it opens a new session straight away.
        /// </summary>
        private async Task<T> InitializeAsync<T>(ClientRequest request, bool continueOnCapturedContext)
            where T : ClientRequestResponse<T>, new()
        {
            var connection = _dataContext.Connections.SingleOrDefault(c => c.ClientId == _clientId);
            if (connection.ServerClientId == Guid.Empty)
            {
                var invalidResponse = new T
                {
                    Status = ClientRequestStatus.Invalid
                };

                invalidResponse.Errors.Add(Decrypt("", "\u009DY\u009E?aÀ§"));

                ClientServerConnectFailed?.Invoke(this, new ResponseEventArgs(connection));

                return invalidResponse;
            }

            if (connection.CachedSessionId != null)
            {
                var response = await SendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                if (response.Status == ClientRequestStatus.SessionNotFound)
                {
                    //invalid client cached session id
                    UpdateSessionId(null);

                    return await InitializeWithoutCachedClientAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                }

                return response;
            }

            return await InitializeWithoutCachedClientAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }

        /// <summary>
        /// Asks the server for a session for this client's server client id. On success the new id
        /// is cached and the original request is sent under it. A NotFound reply means the server
        /// no longer knows this client, so the connection is marked disconnected in memory and in
        /// the store. Any other failure is turned into a T through ConvertTo.
        /// </summary>
        private async Task<T> InitializeWithoutCachedClientAsync<T>(ClientRequest request, bool continueOnCapturedContext) where T : ClientRequestResponse<T>, new()
        {
            var connection = _dataContext.Connections.SingleOrDefault(c => c.ClientId == _clientId);

            var sessionRequest = CreateRequest(Decrypt("", "L°Ë\u007F\u0083B"))
                .AddParameter(Decrypt("0-+\u000E\u0008\u001A\u000Fëêñã÷ÊÂçÕª\u00AD¡\u009F¹", ""), connection.ServerClientId);

            var sessionResponse = await SendAsync<SessionConfigurationResponse>(sessionRequest, continueOnCapturedContext)
                .ConfigureAwait(continueOnCapturedContext);

            if (sessionResponse.IsSuccessful())
            {
                UpdateSessionId(sessionResponse.SessionId);

                // SendAsync sets SessionId again from the cached value, which UpdateSessionId has
                // just set to this same id.
                request.SessionId = sessionResponse.SessionId;

                return await SendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }

            if (sessionResponse.Status == ClientRequestStatus.NotFound)
            {
                connection.ServerClientId = Guid.Empty;
                connection.IsConnected = false;

                // The in-memory connection and the stored record are separate objects, so both are
                // reset and the stored one is committed.
                using (var session = _clientDataConnectionManager.OpenSession())
                {
                    var storedConnection = session.Find<ClientDataConnection>(connection.ClientId);
                    storedConnection.ServerClientId = Guid.Empty;
                    storedConnection.IsConnected = false;

                    session.Update(storedConnection);
                    session.Commit();
                }

                ClientServerConnectFailed?.Invoke(this, new ResponseEventArgs(connection));

                var notFoundResponse = new T
                {
                    Status = ClientRequestStatus.NotFound
                };

                return notFoundResponse;
            }

            return sessionResponse.ConvertTo<T>();
        }

        /// <summary>
        /// Keeps the cached session id on the in-memory connection and on the stored record in
        /// step; passing null clears both.
        /// </summary>
        private void UpdateSessionId(Guid? sessionId)
        {
            var connection = _dataContext.Connections.SingleOrDefault(c => c.ClientId == _clientId);

            connection.CachedSessionId = sessionId;

            using (var session = _clientDataConnectionManager.OpenSession())
            {
                var storedConnection = session.Find<ClientDataConnection>(connection.ClientId);

                storedConnection.CachedSessionId = sessionId;

                session.Update(storedConnection);

                session.Commit();
            }
        }

        /// <summary>
        /// Checks name resolution only while the last check failed, then counts the server as
        /// reachable only if a GET to the check path returns exactly 200 OK. Any exception, such as
        /// a failed DNS lookup or HTTP error, is logged as a warning and gives false. Blocks on the
        /// HTTP call.
        /// </summary>
        public bool ClientServerReachable()
        {
            var reachable = false;
            try
            {
                if (!_clientServerConnected)
                {
                    Dns.GetHostEntry(UrlHelper.GetHost(_serverSettings.BaseUrl));
                }

                var request = CreateRequest(Decrypt("NAYD\\2\u000B!25\0E8\u000B>ðìý÷ÃËÜÒ", ""));

                reachable = _httpClient.GetAsync(request.Url).Result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                Logger.Warning(
                    LogFormatter.Format(
                        Decrypt("&\u0019ñüôê¿ÓÃÕÍ£\u00A0¼¶¼\u0089\u0089Ó\u009Ewl0cq\u0005IKY$8;?2\nK", "+8\u0096{£") + exception,
                        Array.Empty<object>()));
            }

            _clientServerConnected = reachable;

            return reachable;
        }

        /// <summary>
        /// Throws nothing for transport failures: an exception is logged and replaced by a response
        /// flagged IsConnectionError. On a success status, file downloads and NoDataResponse
        /// results are deserialized only when the content type matches one media type; otherwise
        /// the body stream is handed to SetContent. Everything else is parsed as JSON. Afterwards
        /// the result's Status picks a log entry and, for NotAuthorized, replaces the error list.
        /// </summary>
        private async Task<T> SendAsync<T>(ClientRequest request, bool continueOnCapturedContext)
            where T : ClientRequestResponse<T>, new()
        {
            var connection = _dataContext.Connections.SingleOrDefault(c => c.ClientId == _clientId);

            // Always overwrites any session id the caller set, with Guid.Empty when there is no
            // connection or no cached id.
            request.SessionId = connection?.CachedSessionId ?? Guid.Empty;

            HttpResponseMessage? httpResponse = null;

            try
            {
                if (request.RequestType == HttpRequestType.Get)
                {
                    httpResponse = await _httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    var requestMessage = await request.CreateRequestMessageAsync(_credentials, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

                    httpResponse = await _httpClient.SendAsync(requestMessage).ConfigureAwait(continueOnCapturedContext);
                }
            }
            catch (Exception exception)
            {
                LogRequestException(request, exception);
            }

            // Null here means the send threw; the error text names only the host of the request
            // URL.
            if (httpResponse == null)
            {
                var requestUri = new Uri(request.Url);

                var failedResponse = new T();
                failedResponse.Errors.Add(Localization.GetText(Decrypt("", "|sµ1®a;}8\u0093"), new[] { requestUri.Host }));

                failedResponse.IsConnectionError = true;

                return failedResponse;
            }

            T result;

            if (httpResponse.IsSuccessStatusCode)
            {
                var isNoDataResponse = typeof(T) == typeof(NoDataResponse);

                if (request.RequestType == HttpRequestType.GetFile ||
                    isNoDataResponse)
                {
                    if (httpResponse.Content.Headers.ContentType?.MediaType == Decrypt("", ""))
                    {
                        result = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        result = new T();

                        var stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);

                        result.SetContent(stream);
                    }
                }
                else
                {
                    var json = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                    result = JsonConvert.DeserializeObject<T>(json);
                }
            }
            else
            {
                // A non-success HTTP status produces a fresh T instead of a parsed body. The error
                // gets the numeric and named status, for example 503 and ServiceUnavailable.
                result = new T();

                if (result is ClientDocument clientDocument)
                {
                    clientDocument.FailureReason = SessionConfigurationFailureReason.ServerError;
                }

                result.Errors.Add(string.Format(Decrypt("\\Ovy\u0010e[6<<4\u0012\rO[]ÿ»ï¹\u008D\u0087Õ\u0084Á", ""), (int)httpResponse.StatusCode,
                    httpResponse.StatusCode));

                result.IsConnectionError = true;
            }

            var uri = new Uri(request.Url);

            if (result.Status == ClientRequestStatus.SessionNotFound)
            {
                Logger.Warning(LogFormatter.Format(
                    Decrypt("\00+C\u0019\u0014\u000B\u000Cïâú»ÐÌÁÂ×·©·úÉ", "V©ÖwNØPÐ\u009C\u0005") + StringExtensions.Quote(connection.Name) +
                    Decrypt("w", "³¡U³°\u0088\u008C\u008CÔRòÈV"), Array.Empty<object>()));
            }
            else if (result.Status == ClientRequestStatus.NotFound)
            {
                // NotFound replies for this one path are not logged.
                if (uri.AbsolutePath != Decrypt("", "ì9\u00051"))
                {
                    Logger.Warning(LogFormatter.Format(
                        Decrypt("\u00111\u0010\u000C\u0018\u0012æ©ñâêÍÉÝÎ¨«®¢´\u008B\u0085Ò\u008Dncjx=\u000C", "\u0081Ñk\u0099«töñ§(") +
                        StringExtensions.Quote(connection.Name) +
                        Decrypt("Å", "Ò1*¾"), Array.Empty<object>()));
                }
            }
            else if (result.Status == ClientRequestStatus.NotAuthorized)
            {
                Logger.Warning(LogFormatter.Format(
                    Decrypt("HJGT\u0018K)\"t?\u000B\u000F\u0016\u0012\u000Càâç", ""), Array.Empty<object>()));

                // Paths listed in AccessPaths get a different localized message from all other
                // paths; either way the message replaces any errors already on the result.
                if (AccessPaths.Contains(uri.AbsolutePath))
                {
                    result.Errors = new List<string> { Localization.GetText(Decrypt("|OS'e\u0017+\u0012\u0008\u001C[(êçôÜöÀËÑÉ§§³²", "Êz{n¿Q"), 0, false) };
                }
                else
                {
                    result.Errors = new List<string> { Localization.GetText(Decrypt("¡\u0080ok!SoVD@\u0017\u0014.#0\u0018\n\u000C\u0017\u001D\rãã÷þñÁßÅÊ", "¿¾(L'éô.%Á\u000Eæ"), 0, false) };
                }
            }
            else
            {
                // Results with no special status are logged only when they carry errors, all
                // joined into one entry.
                if (result.HasErrors())
                {
                    Logger.Information(LogFormatter.Format(
                        Decrypt("{7><(\u0012H\u001D\u0013\tñùüüÄ\u0087ÈÇÓ®ê\u0099\u008C\u008B¶Í¦\u008EmXtijC^@\u0001H@", "]èó\u0004\u009Aï¿'") +
                        string.Join(Decrypt("Ph", ""), result.Errors), Array.Empty<object>()));
                }
            }

            return result;
        }

        public ClientRequest CreateRequest(string path)
        {
            return new ClientRequest(_serverSettings.BaseUrl, path,
                HttpRequestType.Default);
        }

        public ClientRequest CreateRequest(string path, HttpRequestType requestType)
        {
            return new ClientRequest(_serverSettings.BaseUrl, path, requestType);
        }

        /// <summary>
        /// Builds a log entry from the outer exception's type name plus details of the innermost
        /// exception. For example, an HttpRequestException wrapping a SocketException with
        /// ConnectionReset yields the outer type name followed by the socket error code. Listed
        /// network failures are logged in short form with only the messages; all others include the
        /// full exception text with its stack trace.
        /// </summary>
        private void LogRequestException(ClientRequest request, Exception exception)
        {
            var baseException = exception.GetBaseException();
            var logFullException = true;

            var exceptionDescription = exception.GetType().Name;

            // The three type checks are separate ifs against the base exception, so at most one of
            // them matches.
            if (baseException is WebException webException)
            {
                exceptionDescription +=
                    Decrypt("ÓÒUlrRfFICN('!l}", "") +
                    $"{webException.Status}" +
                    Decrypt("\u007F", "");

                if (webException.Status == WebExceptionStatus.NameResolutionFailure ||
                    webException.Status == WebExceptionStatus.ConnectFailure ||
                    webException.Status == WebExceptionStatus.ReceiveFailure)
                {
                    logFullException = false;
                }
            }

            if (baseException is IOException ioException)
            {
                exceptionDescription +=
                    Decrypt("zI! 3\u0005çîâíÉÈÀ\u009C", "ÃÀkj\u0080é");

                if (ioException.Message == Decrypt("ýÁ×ß¨®ò\u00AD\u008FÇ\u009C\u0090\u009D`+vxTF\u000ESN,'q,7\u0003M\0\tãçãçñ×Ø\u0093Ù®¦¡³¾\u0090\u0082\u009D\u0097;([~x\u0004H]W.\"-!5\u000C\u0004Q\u000F\u001Eõ\u00AD÷÷ÍÚÕÓ\u0090", "ùûéÈk¥V"))
                {
                    logFullException = false;
                }
            }

            if (baseException is SocketException socketException)
            {
                exceptionDescription +=
                    Decrypt("", "\\#[P_5[L") +
                    $"{socketException.SocketErrorCode}" +
                    Decrypt("S", "w\u0090R Djô\u000FÑ");

                if (socketException.SocketErrorCode == SocketError.ConnectionAborted ||
                     socketException.SocketErrorCode == SocketError.ConnectionReset ||
                     socketException.SocketErrorCode == SocketError.NetworkUnreachable)
                {
                    logFullException = false;
                }
            }

            var message = Decrypt("", "£JÃ®,ly\u000Fæ") +
                       exceptionDescription +
                       Decrypt("\u0005\u0010bL)vs", "Sö¹%·\u0010)ð½yAþ") +
                       request.Url + Decrypt("¾¹", "õß<\u0080]");

            if (logFullException)
            {
                message = message + Decrypt("", "") + $"{exception}";
            }
            else
            {
                var exceptionMessage = exception.Message;

                // In the short form the base message is appended only when it differs from the
                // outer one, so a single-level exception does not repeat its message.
                if (exception.Message != baseException.Message)
                {
                    exceptionMessage = exceptionMessage + Decrypt(".=", "\u0083Ë»\u0003\u000B") + baseException.Message + Decrypt("-", "");
                }

                message = message + Decrypt("", "") + exceptionMessage;
            }

            Logger.Error(LogFormatter.Format(message, Array.Empty<object>()));
        }

        private static readonly ILogger Logger = LogManager.GetLogger(Decrypt("z]Y\u00018011H.\u0018\u0012ççä¹ÌÀÁÜÎ¤\u008B£¿¸\u008A\u009F", "0\u007FB<r\u0016úA"));
        /// <summary>
        /// Paths that pick the first NotAuthorized message in SendAsync; they are compared with the
        /// request URI's AbsolutePath.
        /// </summary>
        private static readonly string[] AccessPaths = { Decrypt("", "Ü@l'\u001B"), Decrypt("", "") };
    }
}
