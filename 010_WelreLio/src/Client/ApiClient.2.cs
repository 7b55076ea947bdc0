/*
 * Sends HTTP requests to a configured endpoint and turns the replies into typed ResponseBase
 * results, keeping a per-token session along the way. The Get methods go through
 * SendWithSessionAsync, which checks the token's auth and session state, logs in through
 * LoginAndSendAsync when there is no session or it has expired, and then sends. The Post methods
 * go straight to SendRequestAsync. The token is looked up by ID in the client logic's token list
 * on each call, and session or auth changes are written both to that in-memory token and to the
 * stored entity. Transport and HTTP failures come back as responses carrying errors instead of
 * exceptions, and TokenExpired is raised when authorization is missing or refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Enums;
using WelreLio.Core.Responses;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class ApiClient
    {
        private readonly System.Net.Http.HttpClient _httpClient;
        /// <summary>
        /// Passed to ApiRequest.BuildRequestMessageAsync so the request message is built for this
        /// client type.
        /// </summary>
        private readonly ClientType HttpClientType;
        /// <summary>
        /// Supplies the base URL for every request made by CreateRequest and the host used by the
        /// DNS check in TestConnection.
        /// </summary>
        private readonly ApiEndpoint Endpoint;
        /// <summary>
        /// Only the token's ID is kept; the live token is looked up in _clientLogic.Tokens on each
        /// call, so changes made to it elsewhere are seen here. It is Guid.Empty when no token was
        /// given.
        /// </summary>
        private readonly Guid _tokenId;
        private readonly IClientLogic _clientLogic;
        private readonly ClientData.IClientDataConnectionManager _dataConnectionManager;
        /// <summary>
        /// Starts false, so the first TestConnection call always does the DNS lookup; later calls
        /// skip it while the previous test succeeded.
        /// </summary>
        private bool _wasReachable;

        /// <summary>
        /// Static, so a handler receives events from every ApiClient instance; the sender argument
        /// identifies which client raised it.
        /// </summary>
        public static event EventHandler<TokenExpiredEventArgs> TokenExpired;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient"/> class.
        /// </summary>
        /// <param name="httpClient">The <see cref="System.Net.Http.HttpClient">instance</see> used to make requests.</param>
        public ApiClient(System.Net.Http.HttpClient httpClient, ClientType clientType, ApiEndpoint endpoint, IClientLogic clientLogic, ClientData.IClientDataConnectionManager dataConnectionManager, ClientToken token)
        {
            _httpClient = httpClient;
            this.HttpClientType = clientType;
            this.Endpoint = endpoint;
            _clientLogic = clientLogic;
            _dataConnectionManager = dataConnectionManager;
            _tokenId = token?.TokenId ?? Guid.Empty;
        }

        /// <summary>
        /// Synchronously sends a request within the stored session, logging in first when needed.
        /// </summary>
        /// <typeparam name="T">The expected return type.</typeparam>
        public T GetResponse<T>(ApiRequest requestMesssage) where T : ResponseBase<T>, new()
        {
            // Passing false keeps the awaits inside from resuming on a captured synchronization
            // context, which would otherwise deadlock while this thread blocks on Result.
            return this.SendWithSessionAsync<T>(requestMesssage, false).Result;
        }

        /// <summary>
        /// Asynchronously sends a request within the stored session, logging in first when needed.
        /// </summary>
        /// <typeparam name="T">The expected return type.</typeparam>
        public Task<T> GetResponseAsync<T>(ApiRequest requestMessage) where T : ResponseBase<T>, new()
        {
            return this.SendWithSessionAsync<T>(requestMessage, true);
        }

        /// <summary>
        /// Synchronously sends a request as it is.
        /// </summary>
        /// <typeparam name="T">The <see href="Type"/> expected in response.</typeparam>
        public T PostResponse<T>(ApiRequest requestMessage) where T : ResponseBase<T>, new()
        {
            // Uses false for the same reason as GetResponse: this thread blocks on Result.
            return this.SendRequestAsync<T>(requestMessage, false).Result;
        }

        /// <summary>
        /// Asynchronously sends a request as it is.
        /// </summary>
        public Task<T> PostResponseAsync<T>(ApiRequest requestMessage) where T : ResponseBase<T>, new()
        {
            return this.SendRequestAsync<T>(requestMessage, true);
        }

        /// <summary>
        /// Chooses among three paths. It returns NO_SESSION without any request when the token has
        /// no auth token. It sends directly when a session ID is stored. It logs in first when no
        /// session ID is stored. A SESSION_EXPIRED reply on the direct path clears the stored
        /// session and falls through to a login and resend.
        /// </summary>
        private async Task<T> SendWithSessionAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ResponseBase<T>, new()
        {
            var by = _clientLogic.Tokens.SingleOrDefault(token => token.TokenId == _tokenId);
            // An empty auth token means the user never authorized, so no login can succeed and
            // nothing is sent.
            if (by.AuthToken == Guid.Empty)
            {
                //They don't have a token and are trying to use this as if they're already logged in
                T @or = new T();
                @or.Status = Status.NO_SESSION;
                @or.Errors.Add(DecodeString(string.Empty, string.Empty));

                // Trigger the event
                TokenExpired?.Invoke(this, new TokenExpiredEventArgs(by));
                return @or;
            }

            if (by.SessionId.HasValue)
            {
                T @if = await this.SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

                if (@if.Status == Status.SESSION_EXPIRED)
                {
                    //The existing client is invalidated and we need to log in.
                    by.SessionId = null;
                    // The session is cleared in storage as well as in memory before logging in, so
                    // a failed login does not leave the expired ID saved.
                    this.StoreSessionId(by.SessionId);

                    return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    return @if;
                }
            }
            else
            {
                return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with a mask that changes with its position.
        /// The seed is the sum of the key's first four characters, truncated to a char. The mask
        /// for position i is (seed + 7·i) mod 255. For example, a seed of 300 gives mask 45 at
        /// position 0 and 52 at position 1. Applying it twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)
                (key[0] + key[1] +
                 key[2] + key[3]);

            char[] c = value.ToCharArray();

            for (int i = 0; i < c.Length; i++)
            {
                // Because % binds tighter than ^, the mask is reduced mod 255 before the XOR, so
                // it stays between 0 and 254.
                c[i] = (char)(c[i] ^ (seed + i * 7) % 255);
            }
            return new string(c);
        }

        /// <summary>
        /// Sends a login request carrying the token's auth token. On success it saves the returned
        /// session ID and then sends the original request. On UNAUTHORIZED it revokes the
        /// authorization in memory and in storage and raises TokenExpired. Any other failure is
        /// passed back as the login response converted to T.
        /// </summary>
        private async Task<T> LoginAndSendAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ResponseBase<T>, new()
        {
            var token = _clientLogic.Tokens.SingleOrDefault(
                clientToken => clientToken.TokenId == _tokenId);
            //only allow if not logged in, not already logged in
            ApiRequest by = CreateRequest(DecodeString("ÚõåèÀÞÿÕ¦¡¬ù\u008E\u0090\u008A\u0080\u008DOmxExWX[V.", string.Empty))
                .AddParameter(DecodeString("\"?%0:\u0008\u0019\u001D\u0018ãýùøðñÃØß¯\u0081«", string.Empty), 
                token.AuthToken);
            LoginResponse @do = await this.SendRequestAsync<LoginResponse>(by, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            if (@do.IsSuccess())
            {
                // StoreSessionId updates the in-memory token too, and SendRequestAsync reads the
                // session ID from that token. That is why the resend below carries the new
                // session.
                this.StoreSessionId(@do.SessionId);
                request.SessionId = @do.SessionId;

                return await this.SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }
            else if (@do.Status == Status.UNAUTHORIZED)
            {
                //The user most likely cancelled
                token.AuthToken = Guid.Empty;
                // The in-memory token and the stored entity are both reset, so a later
                // SendWithSessionAsync takes the NO_SESSION path instead of retrying the login.
                token.IsAuthorized = false;

                //Clear existing session, if any
                using (var context = _dataConnectionManager.CreateContext())
                {
                    var storedToken = context.FindEntity<ClientToken>(token.TokenId);
                    storedToken.AuthToken = Guid.Empty;
                    storedToken.IsAuthorized = false;

                    context.UpdateEntity(storedToken);
                    context.Commit();
                }

                // Trigger the event
                TokenExpired?.Invoke(this, new TokenExpiredEventArgs(token));

                return new T() { Status = Status.UNAUTHORIZED };
            }

            // Covers login failures other than UNAUTHORIZED, carrying the login response's status
            // and errors over to the caller's response type.
            return @do.ConvertTo<T>();
        }

        /// <summary>
        /// Writes the session ID first to the in-memory token and then to the stored entity,
        /// committing in its own context. Null clears it in both places.
        /// </summary>
        private void StoreSessionId(Guid? sessionId)
        {
            var token = _clientLogic.Tokens.SingleOrDefault(
                clientToken => clientToken.TokenId == _tokenId);
            token.SessionId = sessionId;

            using var context = _dataConnectionManager.CreateContext();
            var storedToken = context.FindEntity<ClientToken>(token.TokenId);
            storedToken.SessionId = sessionId;
            context.UpdateEntity(storedToken);
            context.Commit();
        }

        /// <summary>
        /// Returns true only when the backend answers the probe request with HTTP 200. When the
        /// previous test failed or none has run yet, a DNS lookup of the endpoint host runs first;
        /// if it throws, the probe is skipped. Any exception is logged and yields false, and the
        /// outcome is remembered in _wasReachable.
        /// </summary>
        public bool TestConnection()
        {
            bool @do = false;

            try
            {
                if (!_wasReachable)
                {
                    //Test connectivity via DNS
                    var hostEntry = System.Net.Dns.GetHostEntry(UrlHelper.GetHost(Endpoint.BaseUrl));
                }

                //check that able to access backend. Do this after the DNS check because we don't
                //want 401 messages bouncing around server log
                ApiRequest by = CreateRequest(DecodeString("ÙÝô÷ÏÞIM^O", "é_GÐ\u0001k"));
                // Uses a plain GET on the built URL rather than a built request message, and
                // blocks on Result.
                @do = _httpClient.GetAsync(by.Url).Result.StatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                Log.Error(LogEntry.Create(
                    DecodeString("ê¥µ¸°®Ã\u009F\u009F\u0099vfgy}AFT\u0018[3(t/\rI\u0015\u000F\u001DàüçóÎÆ\u008F", "±\u0095ñ\u0080úý4N\u008DJ§î6") +
                     $"{exception}"));
            }

            _wasReachable = @do;
            return @do;
        }

        /// <summary>
        /// Stamps the request with the token's session ID (Guid.Empty when there is none), sends
        /// it, and maps the outcome to T. A failed send yields an error naming the host. A success
        /// status is read as JSON or, for backups, possibly as a raw stream. A failure status
        /// yields an error with the numeric and named status code. Afterwards, selected statuses
        /// are logged and FORBIDDEN errors are rewritten.
        /// </summary>
        private async Task<T> SendRequestAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ResponseBase<T>, new()
        {
            var token = _clientLogic.Tokens.SingleOrDefault(
                clientToken => clientToken.TokenId == _tokenId);
            // Overwrites any session ID already on the request, so the token is always the source
            // of truth.
            request.SessionId = token?.SessionId ?? Guid.Empty;

            System.Net.Http.HttpResponseMessage response = null;

            try
            {
                switch (request.RequestType)
                {
                    case RequestType.Backup:
                        // Backup requests are fetched with a plain GET on the URL, without the
                        // message that BuildRequestMessageAsync would produce.
                        response = await _httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
                        break;
                    default:
                        var @or = await request.BuildRequestMessageAsync(HttpClientType, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                        response = await _httpClient.SendAsync(@or).ConfigureAwait(continueOnCapturedContext);
                        break;
                }
            }
            catch (Exception @do)
            {
                // Exceptions are logged and swallowed, leaving response null so the caller gets an
                // error response instead of an exception.
                this.LogRequestException(request, @do);
            }

            if (response is null)
            {
                var requestUri = new Uri(request.Url);
                T failed = new T();
                failed.Errors.Add(Localizer.GetText(DecodeString("VGZCVY b\u00105\u0014\u0004\u000B8\u0012ðÈý÷ÎÂÍÁ", "¦z@¹yÖ{oÉ"), requestUri.Host));
                failed.HasError = true;
                return failed;
            }

            T result;

            if (response.IsSuccessStatusCode)
            {
                // Either the request type or the response type can select backup handling. A
                // backup reply whose content type matches the decoded media type is read as JSON;
                // any other content type is handed to SetBackupData as a raw stream.
                if (request.RequestType == RequestType.Backup || typeof(T) == typeof(BackupFileResponse))
                {
                    if (response.Content.Headers.ContentType?.MediaType ==
                        DecodeString("ùïÖÁÝØ£½¹¸°Ê\u0086\u0080\u0095l", "\u008C\u0014F±È,x,"))
                    {
                        result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    } 
                    else
                    {
                        result = new T();
                        var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);

                        result.SetBackupData(stream);
                    }
                }
                else
                {
                    var content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                    result = JsonConvert.DeserializeObject<T>(content);
                }
            }
            else
            {
                result = new T();

                // Only StatusResponse results record that the failure came from the HTTP status
                // code.
                if (result is StatusResponse statusResponse)
                {
                    statusResponse.FailureReason = FailureKind.HTTP_RESPONSE_STATUS_CODE;
                }

                // The format receives the status twice, first as its number and then as its enum
                // name, so a 404 supplies 404 and NotFound.
                result.Errors.Add(
                    string.Format(
                        DecodeString("'(>POcSPµð~\u00AD8V\"š\u0098$ÿþ¤°\u0087¸·°Q, ", ",¥U¤¸ªT\u0008IIõ$x0"),
                        (int)response.StatusCode,
                        response.StatusCode
                        ));
                result.HasError = true;
            }

            var uri = new Uri(request.Url);
            // The switch runs on the status from the deserialized body, or on the default status
            // of a new T when the request failed. User names are passed through Privacy.Mask
            // before being logged.
            switch (result.Status)
            {
                case Status.SESSION_EXPIRED:
                    Log.Error(LogEntry.Create(DecodeString("aSJd87*\u0013\u000E\u0001\u001B\\ñïàíöÔÈÐ\u009Bê", "\u0089WÂ\u008Bò") +
                        Privacy.Mask(token.UserName) + DecodeString("\u0012", "\n2ù\u0005Åj\u0099xÆ")));
                    break;
                case Status.UNAUTHORIZED:
                    // UNAUTHORIZED is not logged when the request path equals the decoded path.
                    if (uri.AbsolutePath != DecodeString("\u00ADÚõåèÀÞÿÕ¦¡¬ù\u009C\u0091\u009F\u009A", "²¬ÜF`|lF\u009Fì\u0014"))
                    {
                        Log.Error(LogEntry.Create(DecodeString("Ý»\u0087\u009D\u0086¢]OX/4LHE,$@y.u", "Ò\u009C¦·RH´") +
                            Privacy.Mask(token.UserName) + DecodeString("·", "[uáëH")));
                    }
                    break;
                case Status.FORBIDDEN:
                    Log.Error(LogEntry.Create(DecodeString("", string.Empty)));

                    // Replaces all existing errors with one localized message. Which message is
                    // used depends on whether the request path is one of LoginPaths.
                    result.Errors = LoginPaths.Contains(uri.AbsolutePath) ?
                        new List<string>
                        {
                            Localizer.GetText(DecodeString("\u009B¶¸¾Ê®\u0080\u008Bnz!BtINvP&!+'9\r\t\u0014", 
                            "Ê#\u001B¿Þpv\u0093÷&["), 0, false)
                        }
                        : new List<string>
                        {
                            Localizer.GetText(DecodeString("`C/+a\u0013/\u0016\u0004\0WÔîãðØÊÌ×ÝÍ££·¾±\u0081\u009F\u0085\u008A", "iZB-\u0017´ô\u009Eâr"), 0, false)
                        };
                    break;
                default:
                    // Other statuses are logged only as warnings, and only when the result carries
                    // errors, joining them into one entry.
                    if (result.HasErrors())
                    {
                        Log.Warning(LogEntry.Create(
                            DecodeString("\u0017+\u0012\u0008\u001C\u0006\\ñïåííÈÈÐ\u009B¤»¿ºþ\u00AD¸§ª\"[eyL@]F_2<u\\T", "©C²²p±ð") +
                            string.Join(DecodeString("NB", "-L`jG¿Ä8Çò¬V"), result.Errors)));
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a request of type Api against the endpoint's base URL.
        /// </summary>
        public ApiRequest CreateRequest(string path)
        {
            return new ApiRequest(Endpoint.BaseUrl, path,
                RequestType.Api);
        }

        /// <summary>
        /// Builds a request of the given type against the endpoint's base URL.
        /// </summary>
        public ApiRequest CreateRequest(string path, RequestType requestType)
        {
            return new ApiRequest(Endpoint.BaseUrl, path, requestType);
        }

        /// <summary>
        /// Writes one critical log entry for a failed send. The switch runs on the innermost
        /// exception, but the description starts with the outer exception's type name. For the
        /// listed network failures and the matching IOException message, only the exception
        /// messages are logged instead of the full exception text. The inner message is added when
        /// it differs from the outer one.
        /// </summary>
        private void LogRequestException(ApiRequest request, Exception exception)
        {
            var baseException = exception.GetBaseException();
            var logDetails = true;
            var description = exception.GetType().Name;
            switch (baseException)
            {
                case System.Net.WebException webException:
                    description += DecodeString("[·¶ÞÑ¤·säßïíîéø\u0018XTMBº³²·»ÀÐÜ¾§¹", "\u0018U\u0086ÀØ¬") +
                                              $"{webException.Status}" + DecodeString("V"
                                              , "7\u000BÖfþ´çó\u0008\u0093dn");
                    // Name resolution, connect and receive failures are expected when offline, so
                    // their stack traces are left out.
                    if (webException.Status == System.Net.WebExceptionStatus.NameResolutionFailure
                        || webException.Status == System.Net.WebExceptionStatus.ConnectFailure
                        || webException.Status == System.Net.WebExceptionStatus.ReceiveFailure)
                    {
                        logDetails = false;
                    }

                    break;

                case System.IO.IOException ioException:
                    description += DecodeString("%$ZUdPLSM0\"=7I", "ïÁ/$\u0093\u0094=êøî");
                    if (ioException.Message == DecodeString("Dv~DAQ\u001B6&p%;\u0004\u0008S\u001Eàüî¶ûÖÄß\u0099´¯«õ¨\u0091\u008B\u009F\u008Bph|a<@E_VZ%9=4\u000CSP#\u0016à¬ðõÏÆÊÕÉ\u00AD¤¼ù\u0097\u0086\u009DÕ\u009Fhda|D\t", "\u0092\u00ADÖù-z{½ïÃ\u000C"))
                        logDetails = false;
                    break;

                case System.Net.Sockets.SocketException socketException:
                    description += DecodeString("=\u000Cx]Z+\":\u0010$\0\u000F\u0001\u000C\u0016éã®»", "§rh\u009A¦+") +
                                              $"{socketException.SocketErrorCode}" + DecodeString("$", "É\u0012ù7ðØ");
                    // Aborted or reset connections and an unreachable network likewise log only
                    // their messages.
                    if (socketException.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionAborted
                        || socketException.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionReset
                        || socketException.SocketErrorCode == System.Net.Sockets.SocketError.NetworkUnreachable)
                    {
                        logDetails = false;
                    }

                    break;
            }

            var message = DecodeString("Ïáúè\u0082÷(8\u008Alny\u007F+Ý\u00AE·ÙØ§¤é¸ø¸¾", string.Empty) +
                                         description +
                                         DecodeString("Ï¦úèì79äàÜÌ_pev~Brdh2>À«±§ªaÃúîìýãé", "]y\u009FÕ?\u0085Ð\u0085ÌbÒ\"\t«") +
                                         request.Url +
                                         DecodeString("äï", "éîuze\u00A0Ð");
            if (logDetails)
            {
                message += DecodeString("@tp\u007FQ\\FYS~k", "ozËO\u0010©#Êü") + exception;
            }
            else
            {
                var details = exception.Message;
                if (exception.Message != baseException.Message)
                {
                    details += DecodeString("èç", "*Q\u0081Ë\u008AhZ.»À@@") + baseException.Message +
                                              DecodeString("\u008D", "YfÁ#\u0011ës\u001D");
                }

                message += DecodeString("Ý·¯¶¬¢¡¯¸©\u00AD¨§ÃÓÖÔäîâã®ë", string.Empty) + details;
            }

            Log.Critical(LogEntry.Create(message));
        }

        /// <summary>
        /// Static readonly fields are set when the type is initialized; DecodeString is a static
        /// method, so it can be called here.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "!C8:FWcSíÖ"));

        /// <summary>
        /// Absolute request paths that get the login-specific FORBIDDEN message in
        /// SendRequestAsync.
        /// </summary>
        private static readonly string[] LoginPaths = new string[]
        {
            DecodeString("¯ÔëçêÆØý×Ø¯®û\u009C\u0087\u009D£\u008E\u0090eHxrE@R^R,8*", "1ï6)#\u000BB.Õþã"),
            DecodeString("", "")
        };
    }
}
