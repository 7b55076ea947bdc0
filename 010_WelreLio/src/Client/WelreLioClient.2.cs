/*
 * Sends API requests to a server built from the configured base URL and turns every outcome,
 * including exceptions and non-success HTTP codes, into a typed response object. Send and
 * SendAsync go through SendWithSessionAsync, which reuses the stored session id, or logs in with
 * the account's auth token via LoginAndSendAsync when there is none or the server reports it
 * expired. ExecuteAsync does the HTTP exchange and writes no state; StoreSessionId and the
 * unauthorized branch change both the in-memory account from the client logic and its stored copy.
 * The account is always looked up by the id captured in the constructor, and SessionEnded tells
 * listeners when the token is missing or rejected.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Enums;
using WelreLio.Core.Responses;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class WelreLioClient
    {
        private readonly HttpClient _httpClient;
        private readonly RequestEncoder _requestEncoder;
        private readonly ClientSettings _settings;
        /// <summary>
        /// Supplies the in-memory Accounts collection; every lookup here uses SingleOrDefault, so
        /// two accounts with the same id make it throw InvalidOperationException.
        /// </summary>
        private readonly IClientLogic _clientLogic;
        /// <summary>
        /// Opens the data connections that persist token and session changes, so the stored account
        /// stays in step with the in-memory one.
        /// </summary>
        private readonly IClientDataConnectionManager _connectionManager;
        private readonly Guid _accountId;
        /// <summary>
        /// Set by CheckConnection; while it is false, the next check first resolves the host by
        /// DNS.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Static, so subscribers receive the event from every client instance; the sender argument
        /// tells them which one raised it.
        /// </summary>
        public static event EventHandler<SessionEventArgs> SessionEnded;
        public WelreLioClient(HttpClient httpClient, RequestEncoder requestEncoder, ClientSettings settings, IClientLogic clientLogic, IClientDataConnectionManager connectionManager, Account account)
        {
            _httpClient = httpClient;
            _requestEncoder = requestEncoder;
            _settings = settings;
            _clientLogic = clientLogic;
            _connectionManager = connectionManager;
            // A null account leaves the id as Guid.Empty, so later lookups match only an account
            // whose Id is Guid.Empty.
            _accountId = account?.Id ?? Guid.Empty;
        }
        public T Send<T>(ApiRequest request) where T : ApiResponse<T>, new()
        {
            // Blocks on the task; passing false lets the awaited steps inside continue without the
            // caller's captured context while this thread waits.
            return this.SendWithSessionAsync<T>(request, false).Result;
        }
        public Task<T> SendAsync<T>(ApiRequest request) where T : ApiResponse<T>, new()
        {
            return this.SendWithSessionAsync<T>(request, true);
        }
        public T SendAnonymous<T>(ApiRequest request) where T : ApiResponse<T>, new()
        {
            return this.ExecuteAsync<T>(request, false).Result;
        }
        public Task<T> SendAnonymousAsync<T>(ApiRequest request) where T : ApiResponse<T>, new()
        {
            return this.ExecuteAsync<T>(request, true);
        }
        private async Task<T> SendWithSessionAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ApiResponse<T>, new()
        {
            Account account = _clientLogic.Accounts.SingleOrDefault(IsSessionAccount<T>);
            // With no auth token a login cannot succeed, so this returns a failed response without
            // touching the network.
            if (account.AuthToken == Guid.Empty)
            {
                T response = new T();
                response.Status = ResponseStatus.Failed;
                response.Errors.Add(DecodeString("4î¨îãéÌÎÜÍ©¤¯¡µ\u008C\u0084Ñ\u008Colk{", "\u0083wW(\\ãÍ^ß\t\u009Eñ]r"));
                // Raised after the failed response is built, so listeners can react, for example
                // by asking for credentials again.
                SessionEnded?.Invoke(this, new SessionEventArgs(account));
                return response;
            }
            // A known session is tried first; the login round trip only happens when there is no
            // session or the server rejects it.
            if (account.SessionId != null)
            {
                T result = await this.ExecuteAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                if (result.Status == ResponseStatus.SessionExpired)
                {
                    // Clears the session in memory and in the store before logging in, so the
                    // login request is sent with Guid.Empty rather than the expired id; the retry
                    // happens once, and a second expiry is returned as it is.
                    this.StoreSessionId(null);
                    return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                }
                return result;
            }
            return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }
        private async Task<T> LoginAndSendAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ApiResponse<T>, new()
        {
            Account account = _clientLogic.Accounts.SingleOrDefault(IsLoginAccount<T>);
            // Builds a POST request to the login path, carrying the account's auth token as a
            // parameter.
            ApiRequest loginRequest = CreateRequest(DecodeString("Ø÷ëÖÂÜùÓ¤£²÷\u008C\u0092\u008C\u0086\u008FMofKzU^]T,", "ëH'0¡q")).
                AddParameter(DecodeString("Øµ³¦°²\u0097\u0083\u0092\u0099tna{HLATVv\"", "PØBNÏ\u001C"), account.AuthToken);
            LoginResponse login = await this.ExecuteAsync<LoginResponse>(loginRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            if (!login.IsSuccess())
            {
                // A rejected token is cleared and marked unauthenticated in memory and in the
                // store, so later calls stop at the empty-token check in SendWithSessionAsync
                // until a new token is set.
                if (login.Status == ResponseStatus.Unauthorized)
                {
                    account.AuthToken = Guid.Empty;
                    account.IsAuthenticated = false;
                    using (DataConnection connection = _connectionManager.OpenConnection())
                    {
                        Account storedAccount = connection.Get<Account>(account.Id);
                        storedAccount.AuthToken = Guid.Empty;
                        storedAccount.IsAuthenticated = false;
                        connection.Update(storedAccount);
                        connection.SaveChanges();
                    }
                    SessionEnded?.Invoke(this, new SessionEventArgs(account));
                    T response = new T();
                    response.Status = ResponseStatus.Unauthorized;
                    // This response carries the Unauthorized status but no error text; any other
                    // login failure is returned through ConvertTo instead.
                    return response;
                }
                return login.ConvertTo<T>();
            }
            // Must come before ExecuteAsync, which overwrites request.SessionId with the account's
            // stored value; if this step were skipped, the request would go out with the old or
            // empty session.
            this.StoreSessionId(login.SessionId);
            request.SessionId = login.SessionId;
            return await this.ExecuteAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }
        /// <summary>
        /// Writes the session id to the in-memory account and to its stored record; null clears it
        /// in both.
        /// </summary>
        private void StoreSessionId(Guid? sessionId)
        {
            Account account = _clientLogic.Accounts.SingleOrDefault((Account candidate) =>
            {
                return candidate.Id == _accountId;
            }
            );
            account.SessionId = sessionId;
            using (DataConnection connection = _connectionManager.OpenConnection())
            {
                Account storedAccount = connection.Get<Account>(account.Id);
                storedAccount.SessionId = sessionId;
                connection.Update(storedAccount);
                connection.SaveChanges();
            }
        }
        /// <summary>
        /// Reports whether a GET on the base URL answers 200 OK; any other status, even another
        /// success code, counts as not connected.
        /// </summary>
        public bool CheckConnection()
        {
            bool isConnected = false;
            try
            {
                // The DNS lookup only runs when the last check failed; if the host does not
                // resolve, the exception skips the GET and the result stays false.
                if (!this._isConnected)
                {
                    Dns.GetHostEntry(UrlUtility.GetHost(_settings.BaseUrl));
                }
                ApiRequest request = CreateRequest(DecodeString("", ""));
                isConnected = this._httpClient.GetAsync(request.Url).Result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                Logger.Warn(LogFormat.Create(DecodeString("", "Ë9.ü`C\u0092(\u0010èù") + ex?.ToString(), Array.Empty<object>()), 183);
            }
            // Stored even after an exception, so a failed check makes the next one resolve DNS
            // again.
            this._isConnected = isConnected;
            return isConnected;
        }
        /// <summary>
        /// XORs each character of text with (seed + i*7) % 255, where seed is the sum of key's
        /// first four characters; for key "abcd" the seed is 97+98+99+100 = 394, giving masks 394 %
        /// 255 = 139 at i = 0 and 401 % 255 = 146 at i = 1. Applying it twice with the same key
        /// gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum is cast to char, so it wraps past 65535 before the masks are derived.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Performs one HTTP exchange and never throws for network failures: a caught exception, a
        /// missing response and a non-success status each become a T with errors and
        /// IsConnectionError set.
        /// </summary>
        private async Task<T> ExecuteAsync<T>(ApiRequest request, bool continueOnCapturedContext) where T : ApiResponse<T>, new()
        {
            Account account = _clientLogic.Accounts.SingleOrDefault(IsRequestAccount<T>);
            // The account's stored session id always replaces whatever the caller put on the
            // request; with no matching account, Guid.Empty is sent.
            request.SessionId = account?.SessionId ?? Guid.Empty;
            HttpResponseMessage httpResponse = null;
            try
            {
                // GET sends only the URL; every other method builds a full message through the
                // request encoder.
                if (request.Method == RequestMethod.Get)
                {
                    httpResponse = await _httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    HttpRequestMessage httpRequest = await request.CreateHttpRequestAsync(_requestEncoder, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                    httpResponse = await this._httpClient.SendAsync(httpRequest).ConfigureAwait(continueOnCapturedContext);
                }
            }
            catch (Exception ex)
            {
                this.LogRequestException(request, ex);
            }
            // A null response means the send threw; the translated error names the request's host.
            if (httpResponse == null)
            {
                Uri requestUri = new Uri(request.Url);
                T failed = new T();
                failed.Errors.Add(Localizer.Translate(DecodeString("", ""), new string[] { requestUri.Host }));
                failed.IsConnectionError = true;
                return failed;
            }
            T result;
            if (httpResponse.IsSuccessStatusCode)
            {
                // Download results are read as a stream unless the server answered with a matching
                // content type, in which case the body is parsed as JSON instead.
                if (request.Method == RequestMethod.Download || typeof(T) == typeof(DownloadResponse))
                {
                    if (httpResponse.Content.Headers.ContentType?.MediaType == DecodeString("\u000C\u0004\u000BîàóöêÌÃÝ\u0095«»\u00A0¸", "Ëá$\u009B\u00A0×3D"))
                    {
                        result = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        result = new T();
                        Stream stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                        result.LoadContent(stream);
                    }
                }
                else
                {
                    string json = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                    result = JsonConvert.DeserializeObject<T>(json);
                }
            }
            else
            {
                // HTTP errors produce a fresh T; the message combines the numeric code and the
                // enum name, for example 404 and NotFound.
                result = new T();
                FailableResponse failable = result as FailableResponse;
                if (failable != null)
                {
                    failable.FailureReason = FailureReason.HttpError;
                }
                result.Errors.Add(string.Format(DecodeString("ÂÅÌÏ\u0086ÿÑÈ²¦¾¤»ÅÁÓ\u00812t0:>^\u001DN", "Õ\u00ADp\u0096ÞW"), ((int)httpResponse.StatusCode), httpResponse.StatusCode));
                result.IsConnectionError = true;
            }
            Uri uri = new Uri(request.Url);
            // Only logging happens from here on, plus the Forbidden branch, which replaces the
            // error list with one translated message.
            if (result.Status == ResponseStatus.SessionExpired)
            {
                Logger.Warn(LogFormat.Create(DecodeString("\u0080°«Ã\u0099\u0094\u008Bsna{<QO@MV4(0{J", "") + Anonymizer.Anonymize(account.UserName) + DecodeString("5", ""), Array.Empty<object>()), 278);
            }
            else if (result.Status == ResponseStatus.Unauthorized)
            {
                // An Unauthorized answer from this one path is not logged.
                if (uri.AbsolutePath != DecodeString("K8\u0017\u000BöâüÙóÄÃÒ\u0097þ³¹¼", "$\u0019<ê:KmÜ¢\u0014\u001B"))
                {
                    Logger.Warn(LogFormat.Create(DecodeString("Úô×ÉÃßÙäª§\u00AD\u0088\u0082\u0080\u0081\u0095gjfpOI\u000EAS(/?xw", "") + Anonymizer.Anonymize(account.UserName) + DecodeString("=", "C'ªþT\taõ"), Array.Empty<object>()), 285);
                }
            }
            else if (result.Status == ResponseStatus.Forbidden)
            {
                Logger.Warn(LogFormat.Create(DecodeString("\02\u000F\u000CP\u0003\u0011ê¬÷óÇÎÊÄØª¿", "úÂ³â¨«\u0017IK¹"), Array.Empty<object>()), 290);
                // Forbidden on a path listed in LoginPaths gets one message; on any other path it
                // gets a different one.
                if (LoginPaths.Contains(uri.AbsolutePath))
                {
                    result.Errors = new List<string>(new string[] { Localizer.Translate(DecodeString("\\osG\u0005wK2(<{\u0008\n\u0007\u0014<\u0016àëñéÇÇÓÒ", "ä\u0005(ü[§û"), 0, false) });
                }
                else
                {
                    result.Errors = new List<string>(new string[] { Localizer.Translate(DecodeString("ÿÊÔ¢æ\u008A¤¯\u008B\u0099Ü\u00ADhejRtBMWK%)-0\u000F\u000B\u0005\u0003\u000C", ""), 0, false) });
                }
            }
            else if (result.HasErrors())
            {
                // Other error responses are logged at info level with all error strings joined
                // into one line.
                Logger.Info(LogFormat.Create(DecodeString("\u00A0\u009E\u0081\u0095pz0e{QYAT$,o0/\u000B\u0006R1ÔÓÞµÎÖÄãÝÎ³¨§¯Øãù", "\u0019|,$9$ÉÐLB\u008F") + string.Join(DecodeString("ÙÓ", ""), result.Errors), Array.Empty<object>()), 303);
            }
            return result;
        }
        public ApiRequest CreateRequest(string path)
        {
            // Requests default to POST; the overload below picks the method.
            return new ApiRequest(_settings.BaseUrl, path, RequestMethod.Post);
        }
        public ApiRequest CreateRequest(string path, RequestMethod method)
        {
            return new ApiRequest(_settings.BaseUrl, path, method);
        }
        /// <summary>
        /// Logs a failed send at error level with the exception type, the specific network status
        /// or socket code, and the request URL.
        /// </summary>
        private void LogRequestException(ApiRequest request, Exception exception)
        {
            // The type checks below test the innermost exception, because HttpClient wraps network
            // errors in outer exceptions.
            Exception baseException = exception.GetBaseException();
            bool includeDetails = true;
            string description = exception.GetType().Name;
            WebException webException = baseException as WebException;
            if (webException != null)
            {
                description = string.Concat(description, DecodeString("", ""), $"{webException.Status}", DecodeString("p", "`5\u00912\u001B¬e\u0010g"));
                // For these routine network failures, and the matching IOException and socket
                // cases below, only the messages are logged instead of the full exception text
                // with its stack trace.
                if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
                {
                    includeDetails = false;
                }
            }
            IOException ioException = baseException as IOException;
            if (ioException != null)
            {
                description += DecodeString("", "«D\u0086F\n|c");
                if (ioException.Message == DecodeString("ÂðÄÎßßá¼\u00A0ö¯\u0081\u008A\u0096Ùei{w=BY]T`3&0|\u0017\u0018\u0010\u0016\u000Cöâæï\u0082ÊßÙÐ\u00A0¯§³\u008E\u0086ÕÖ©mi3yNFAS^0\"=7@\u0010\u000F\u0006\\àæþëúÂ\u0083", ""))
                {
                    includeDetails = false;
                }
            }
            SocketException socketException = baseException as SocketException;
            if (socketException != null)
            {
                description = string.Concat(description, DecodeString("", "Qo7\u0096ã\u0012²"), $"{socketException.SocketErrorCode}", DecodeString("n", "¯LlÞ@\u0014\u0011"));
                if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
                {
                    includeDetails = false;
                }
            }
            string message = DecodeString("¸\u0094\u0095osk5nF[D]L2m1#\u0001\u000C\0\u0003\u0017êâ½ºõÑßÓ\u0087ä", "@1ó\u00851}¤þÝ.¥") + description + DecodeString("}x\n\u0014\u0001N[", "") + request.Url + DecodeString("CV", "È\u0091½Wø¼mþ?&");
            // With details, the outer exception's full ToString is appended; without, its message
            // plus the base message when they differ.
            if (includeDetails)
            {
                message = string.Concat(message, DecodeString("", "Úc\t\u007FCë¦\u009E"), $"{exception}");
            }
            else
            {
                string reason = exception.Message;
                if (exception.Message != baseException.Message)
                {
                    reason = reason + DecodeString("\u0092\u0091", "\u0017©K¦½") + baseException.Message + DecodeString("½", "");
                }
                message = message + DecodeString("ÄõäíÄËÖ\u0080á", "\u008C¬\".Åô[å¨") + reason;
            }
            Logger.Error(LogFormat.Create(message, Array.Empty<object>()), 380);
        }
        /// <summary>
        /// All three account predicates match the same account, the one whose Id equals the id
        /// captured in the constructor.
        /// </summary>
        private bool IsSessionAccount<T>(Account candidate) where T : ApiResponse<T>, new()
        {
            return candidate.Id == this._accountId;
        }
        private bool IsLoginAccount<T>(Account candidate) where T : ApiResponse<T>, new()
        {
            return candidate.Id == this._accountId;
        }
        private bool IsRequestAccount<T>(Account candidate) where T : ApiResponse<T>, new()
        {
            return candidate.Id == this._accountId;
        }
        /// <summary>
        /// Static fields are set in the order written, so the logger is ready before LoginPaths is
        /// built.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", "\u0091ûXìD,;"));
        /// <summary>
        /// Paths compared with the request's AbsolutePath to pick the message for Forbidden
        /// answers.
        /// </summary>
        private static readonly string[] LoginPaths = new string[]
        {
            DecodeString("6sB\\CY1\u0006>?6\u0005B3\u001EöÚéùýàÀÚÝ¨ª¦º´\u0090\u0092", "Wð\u0086J\u0017æÂ§%ðG"),
            DecodeString("", "")
        };
    }
}
