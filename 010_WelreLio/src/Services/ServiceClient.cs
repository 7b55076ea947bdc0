/*
 * Sends service requests for one account to one server over a shared HttpClient and turns each
 * HTTP result into a typed ServiceResponse, handling session setup along the way. The
 * session-aware Query methods check the account's login token, reuse a stored session id and, if
 * the server answers Forbidden, or no session id is stored, open a new session and send the
 * request again. Session ids and logouts are written both to the in-memory account in
 * AccountRegistry and to the stored Account row. SendRequestAsync is the single place that
 * performs HTTP, maps failures to error responses and logs outcomes by status. Text literals pass
 * through Unscramble before use.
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
using WelreLio.Common;
using WelreLio.Common.Enums;
using WelreLio.Common.Responses;
using WelreLio.Services.Data;
using WelreLio.Services.Models;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Services
{
    public class ServiceClient
    {
        readonly HttpClient _httpClient;

        readonly BrainConfiguration _configuration;

        readonly AccountRegistry _accountRegistry;

        /// <summary>
        /// Guid.Empty when the constructor got a null account; every lookup in AccountRegistry
        /// matches on this id.
        /// </summary>
        readonly Guid _accountId;

        readonly IClientDataConnectionManager _dataConnectionManager;

        readonly ServerInfo _server;

        /// <summary>
        /// Holds the result of the last IsServerReachable call; it starts false, so the first call
        /// always does a DNS lookup.
        /// </summary>
        bool _serverReachable = false;

        /// <summary>
        /// Static, so subscribers receive events raised by every ServiceClient instance. It is
        /// raised when the account has no login token or the server rejects the token.
        /// </summary>
        public static event EventHandler<AccountSessionEventArgs> SessionInvalidated;

        public ServiceClient(HttpClient httpClient, BrainConfiguration configuration, ServerInfo server, AccountRegistry accountRegistry, IClientDataConnectionManager dataConnectionManager, Account account)
        {
            _httpClient = httpClient;
            _dataConnectionManager = dataConnectionManager;
            _configuration = configuration;
            _server = server;
            _accountRegistry = accountRegistry;
            _accountId = account?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Sums the first four characters of key into a seed, so key must have at least four
        /// characters. Each character is then XORed with (seed + index * 7) % 255; % binds tighter
        /// than ^. For example, with a seed of 400, the character at index 2 is XORed with (400 +
        /// 14) % 255 = 159.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);

            return new string(chars);
        }

        public T Query<T>(ServiceRequest request)
            where T : ServiceResponse<T>, new()
        {
            // Blocks on the task, so it passes false; the awaits inside then do not resume on the
            // caller's context, which is blocked waiting here.
            return QueryWithSessionAsync<T>(request, false).Result;
        }

        public Task<T> QueryAsync<T>(ServiceRequest request)
           where T : ServiceResponse<T>, new()
        {
            return QueryWithSessionAsync<T>(request, true);
        }

        public T QueryWithoutSession<T>(ServiceRequest request)
            where T : ServiceResponse<T>, new()
        {
            // Skips session handling: SendRequestAsync still attaches whatever session id the
            // account holds, or Guid.Empty.
            return SendRequestAsync<T>(request, false).Result;
        }

        public Task<T> QueryWithoutSessionAsync<T>(ServiceRequest request)
            where T : ServiceResponse<T>, new()
        {
            return SendRequestAsync<T>(request, true);
        }

        async Task<T> QueryWithSessionAsync<T>(ServiceRequest request, bool continueOnCapturedContext)
            where T : ServiceResponse<T>, new()
        {
            var account = _accountRegistry.Accounts.SingleOrDefault(candidate => candidate.Id == _accountId);
            // With no login token, a session cannot be opened, so this returns a Fail response
            // with one error and raises SessionInvalidated without sending any HTTP request.
            if (account.LoginToken == Guid.Empty)
            {
                //$ 06/07/23 ~m_setup: Fail before any request is made as the Setup is incomplete.
                T failed = new T
                {
                    Status = ServiceQueryResponseStatus.Fail
                };
                failed.Errors.Add(Unscramble("", "ÙY÷%\u00060\u001DW"));
                SessionInvalidated?.Invoke(this, new AccountSessionEventArgs(account));
                return failed;
            }

            if (account.SessionId != null)
            {
                var response = await SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                // Forbidden on a stored session means it is stale. The id is cleared in memory and
                // in storage before a new session is opened, and the request is retried once
                // through OpenSessionAndQueryAsync.
                if (response.Status == ServiceQueryResponseStatus.Forbidden)
                {
                    //$ 10/03/23: Throw away Sid for now.
                    StoreSessionId(null);
                    return await OpenSessionAndQueryAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                }
                return response;
            }

            return await OpenSessionAndQueryAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }

        private async Task<T> OpenSessionAndQueryAsync<T>(ServiceRequest request, bool continueOnCapturedContext)
            where T : ServiceResponse<T>, new()
        {
            var account = _accountRegistry.Accounts.SingleOrDefault(candidate => candidate.Id == _accountId);
            // The session request uses the default POST method and carries the account's login
            // token as its one parameter.
            var sessionRequest = CreateRequest(Unscramble("", ""))
                .AddParameter(Unscramble("ÿÐØÛß¯¼¦µ¼\u0090\u0082\u009D\u0097UgdssmO", ""), account.LoginToken);

            var sessionResponse = await SendRequestAsync<SessionResponse>(sessionRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

            if (sessionResponse.IsSuccess())
            {
                StoreSessionId(sessionResponse.SessionId);
                // SendRequestAsync also sets SessionId from the account, which StoreSessionId has
                // just updated, so both assignments give the same value.
                request.SessionId = sessionResponse.SessionId;
                return await SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }

            // Unauthorized means the login token itself was refused. The token and logged-in flag
            // are cleared in the registry and in storage, so later queries fail early at the
            // login-token check.
            if (sessionResponse.Status == ServiceQueryResponseStatus.Unauthorized)
            {
                account.LoginToken = Guid.Empty;
                account.IsLoggedIn = false;

                using (ClientDataContext context = _dataConnectionManager.CreateContext())
                {
                    var stored = context.Find<Account>(account.Id);
                    stored.LoginToken = Guid.Empty;
                    stored.IsLoggedIn = false;
                    context.Update(stored);
                    context.SaveChanges();
                }

                SessionInvalidated?.Invoke(this, new AccountSessionEventArgs(account));
                return new T
                {
                    Status = ServiceQueryResponseStatus.Unauthorized
                };
            }

            // Any other session failure is returned to the caller as a T built from the session
            // response.
            return sessionResponse.ConvertTo<T>();
        }

        /// <summary>
        /// Keeps the registry account and its stored row in step; each call opens its own data
        /// context and saves at once.
        /// </summary>
        private void StoreSessionId(Guid? sessionId)
        {
            var account = _accountRegistry.Accounts.SingleOrDefault(candidate => candidate.Id == _accountId);
            account.SessionId = sessionId;

            using (ClientDataContext context = _dataConnectionManager.CreateContext())
            {
                var stored = context.Find<Account>(account.Id);
                stored.SessionId = sessionId;
                context.Update(stored);
                context.SaveChanges();
            }
        }

        public bool IsServerReachable()
        {
            bool reachable = false;
            try
            {
                // The DNS lookup runs only when the previous check failed. If it throws, control
                // goes to the catch and the method reports unreachable.
                if (!_serverReachable)
                    Dns.GetHostEntry(UriHelper.GetHost(_server.BaseAddress));

                ServiceRequest request = CreateRequest(Unscramble("úÕÅÈ\u00A0¾\u009Fµ\u0086\u0081\u008CÙ´vMe{HDNTQ!", "¿Ý)â\u0014Í"));
                // Only a 200 OK counts as reachable; any other status, or an exception, leaves
                // reachable false.
                reachable = _httpClient.GetAsync(request.Url).Result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                Logger.Warning(LogMessage.Format(
                    Unscramble("\u001C3/\u0012\u000E\0YõéïãýÊÆÐÚÓ£í°®\u0087É\u0084\u0098Þcuw~R]YXPe", "") + exception?.ToString()
                ));
            }
            // The cached value is updated on every call, including failures, which makes the next
            // call do the DNS lookup again.
            _serverReachable = reachable;
            return reachable;
        }

        private async Task<T> SendRequestAsync<T>(ServiceRequest request, bool continueOnCapturedContext)
            where T : ServiceResponse<T>, new()
        {
            var account = _accountRegistry.Accounts.SingleOrDefault(candidate => candidate.Id == _accountId);
            // Overwrites any session id already on the request with the account's current one, or
            // Guid.Empty.
            request.SessionId = account?.SessionId ?? Guid.Empty;

            HttpResponseMessage httpResponse = null;
            try
            {
                // GET requests go out by URL alone. Other methods build a full HttpRequestMessage
                // from the request and configuration.
                if (request.Method == RequestMethod.Get)
                {
                    httpResponse = await _httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    HttpRequestMessage message = await request.CreateHttpRequestAsync(_configuration, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                    httpResponse = await _httpClient.SendAsync(message).ConfigureAwait(continueOnCapturedContext);
                }
            }
            catch (Exception exception)
            {
                LogRequestException(request, exception);
            }

            // A null response means sending threw; the exception was already logged. The caller
            // gets a T flagged as a network error, with a localized message naming the target
            // host.
            if (httpResponse == null)
            {
                var failedUri = new Uri(request.Url);
                T failed = new T();
                failed.Errors.Add(Localization.GetText(Unscramble("ÓÀßÀÛ¦\u00ADá\u0095²\u0091\u0087\u0096·n|LysJNQM", "r\nï2¦D\u007FH\u0019ü|"), new string[] { failedUri.Host }));
                failed.IsNetworkError = true;
                return failed;
            }

            T response;
            if (httpResponse.IsSuccessStatusCode)
            {
                // Download requests, and any FileResponse, are read as a stream into LoadContent,
                // unless the content type matches the one media type checked here, in which case
                // the body is parsed as JSON instead.
                if (request.Method == RequestMethod.Download || typeof(T) == typeof(FileResponse))
                {
                    if (httpResponse.Content.Headers.ContentType?.MediaType == Unscramble("", "Pâ7©/Pô-"))
                    {
                        response = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        response = new T();
                        Stream stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                        response.LoadContent(stream);
                    }
                }
                else
                {
                    string content = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                    response = JsonConvert.DeserializeObject<T>(content);
                }
            }
            else
            {
                // Non-success HTTP codes produce an empty T with one error formatted from the
                // numeric code and its enum name, for example 503 and ServiceUnavailable.
                // FailableResponse types are also marked HttpError.
                response = new T();
                if (response is FailableResponse failable)
                {
                    failable.FailureReason = FailureReason.HttpError;
                }
                response.Errors.Add(string.Format(Unscramble("ny`kb\u001B5$.\n\u0002\0\u001F¡¥¯í\u00ADÙ\u008B\u009F\u0099»ö³", "~6Y\u0018C²"), (int)httpResponse.StatusCode, httpResponse.StatusCode));
                response.IsNetworkError = true;
            }

            var uri = new Uri(request.Url);
            // Logging, and the error rewrite below, depend on Status. For a non-success HTTP code,
            // Status is whatever a new T starts with.
            if (response.Status == ServiceQueryResponseStatus.Forbidden)
            {
                Logger.Warning(LogMessage.Format(
                    Unscramble("\u008E¢¹õ¯\u0086\u0099\u0082\u0091oi.gyR_XJZ\"m|", "¿²,\"\u0082\u0085,0Ê") + TextHelper.Describe(account.ServerName) + Unscramble("\u0095", "")
                ));
            }
            else if (response.Status == ServiceQueryResponseStatus.Unauthorized)
            {
                // Unauthorized is logged for every path except one, compared against the request's
                // absolute path.
                if (uri.AbsolutePath != Unscramble("", "A·ëí'p\u0083"))
                {
                    Logger.Warning(LogMessage.Format(
                        Unscramble("ýÕ´¨¼¾ºÅ\u008D\u0086\u008Ejl~cwFMGS.&o\"2\u000F\u000E\u001CY¨", "osB\u008F73") + TextHelper.Describe(account.ServerName) + Unscramble("\u008D", "q\u008Aè¿þèA")
                    ));
                }
            }
            else if (response.Status == ServiceQueryResponseStatus.Unavailable)
            {
                Logger.Warning(LogMessage.Format(Unscramble("\u000C6\u000B\u0008T\u000Fíæ°ó÷ÃÊÖÈ¤¦»", "\r2i¯\u0008t")));
                // Unavailable replaces all existing errors with a single localized message. Which
                // message is used depends on whether the request path is listed in
                // UnavailableMessagePaths.
                if (UnavailableMessagePaths.Contains(uri.AbsolutePath))
                {
                    response.Errors = new List<string> { Localization.GetText(Unscramble("bAQ%c\u0011)\u0010\u0006\u0002Y*ìáöÞÈÎÉÓÏ¡¥±¼", "2[ü¦±ih\u0087\u001C"), 0, false) };
                }
                else
                {
                    response.Errors = new List<string> { Localization.GetText(Unscramble("", ""), 0, false) };
                }
            }
            else if (response.HasErrors())
            {
                Logger.Debug(LogMessage.Format(
                    Unscramble("\u0090®\u0091\u0085\u0083\u008B ukaiQDT\\\u001F ?;6B!$#.¥ÞæôóÍÞÃØ·¿èÓé", "qÙ(b\u001Eö«B³C\\ôu") + string.Join(Unscramble("àø", "§¡ÊÖÈÚ8\u008AÌñ\u009C"), response.Errors)
                ));
            }

            return response;
        }

        public ServiceRequest CreateRequest(string path)
        {
            // Requests made with this overload use POST.
            return CreateRequest(path, RequestMethod.Post);
        }

        public ServiceRequest CreateRequest(string path, RequestMethod method)
        {
            return new ServiceRequest(_server.BaseAddress, path, method);
        }

        void LogRequestException(ServiceRequest request, Exception exception)
        {
            // Checks are made against the innermost exception, because HTTP failures usually wrap
            // the socket or IO error that caused them.
            var baseException = exception.GetBaseException();
            bool includeDetails = true;

            string description = exception.GetType().Name;
            //(System.Net.WebException)
            if (baseException is WebException webException)
            {
                description += Unscramble("ûÊ¾\u0095\u0095»~nqkV@_Y\u0004e", "") + string.Format("{0}", webException.Status) + Unscramble("¸", "");
                // For these expected connectivity failures, the full exception text is left out of
                // the log and only the messages are written.
                if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
                {
                    includeDetails = false;
                }
            }
            //(System.IO.IOException)
            if (baseException is IOException ioException)
            {
                description += Unscramble("", "ëí¬¦#&\u0017¿¡Ý\u0018");
                if (ioException.Message == Unscramble("", ""))
                {
                    includeDetails = false;
                }
            }
            //(System.Net.Sockets.SocketException)
            if (baseException is SocketException socketException)
            {
                description += Unscramble("", "óm\u0098\u000F") + string.Format("{0}", socketException.SocketErrorCode) + Unscramble("Ò", "\u0013\u0085¬¶Ð±â");
                if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
                {
                    includeDetails = false;
                }
            }

            string message = Unscramble("F~OFDR\u001E7)\"/\u0004\u001B\u001BV\u0018üè÷éÔÎÁÛ\u0092ã\u009E¨¨ºÜÍ", "\u0085ÜÐà£Ë¾\u008C") + description + Unscramble("\u0093æ\u0098¦·ØÉ", "") + request.Url + Unscramble("t\u007F", "\rý\u000E?5)¿");
            if (includeDetails)
            {
                message += Unscramble("ÓåÇÎÂÍ©¨\u00A0ïü", "") + string.Format("{0}", exception);
            }
            else
            {
                string text = exception.Message;
                // The base exception's message is added only when it differs from the outer one,
                // so the same text is not logged twice.
                if (exception.Message != baseException.Message)
                    text += Unscramble("\u009Bê", "") + baseException.Message + Unscramble("Q", "VI-«£S*");

                message += Unscramble("éÎÁÊ¡\u00A0«ïü", "") + text;
            }

            Logger.Error(
                LogMessage.Format(message)
            );
        }

        /// <summary>
        /// Initialized from an Unscramble result when the class is first used.
        /// </summary>
        static readonly ILogger Logger
            = LogManager.GetLogger(
                Unscramble("öÁÕõÌ¤¥½ô¢\u0084\u0086\u0093\u0093q\"A\u007FLG[S~(\"77\u0014", "")
            );

        /// <summary>
        /// Compared against Uri.AbsolutePath in SendRequestAsync to choose the Unavailable error
        /// message.
        /// </summary>
        private static readonly string[] UnavailableMessagePaths = new string[]
        {
            Unscramble("ÑUhfmG[|XY,/|\u001D\u0004\u001C<\u000F\u0013çÎþðÇÎÌÜÐª¾¨", "`¢\u0095f4B\u0018=ÑU\u00A0"), Unscramble("", "\u0098ð\u0097M&")
        };
    }
}
