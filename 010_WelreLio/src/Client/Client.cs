/*
 * Sends requests to a remote server over a shared HttpClient and turns each HTTP response into a
 * typed answer, logging and flagging failures along the way. Get calls go through
 * GetOrSendInternal, which reads this client's record from _clientLogic.Requests by _clientId. It
 * reuses a stored session when there is one and logs in again through LoginAndSendInternal when
 * there is none or it has expired. Session and response-id changes are written both to the
 * in-memory record and to the persisted ClientConfig. ClientConnectionLost is raised when the
 * stored response id is empty or rejected. Text literals are produced at run time by Decode.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Newtonsoft.Json;
using WelreLio.Client.Interfaces;
using WelreLio.Sys.Logging;
using WelreLio.Common.Enums;
using WelreLio.Common.Models;

namespace WelreLio.Client
{
    public partial class Client
    {
        private readonly HttpClient _httpClient;
        private readonly WelreLio.Common.CalsaViaClientSettings _sett;
        private readonly WelreLio.Client.Models.ClientSettings _ClientSettings;
        private readonly Guid _clientId;
        /// <summary>
        /// Holds the in-memory client records; every session lookup here searches its Requests by
        /// _clientId.
        /// </summary>
        private readonly IClientLogic _clientLogic;
        private readonly WelreLio.Client.Interfaces.IClientDataConnectionManager _clientDataConnectionManager;

        /// <summary>
        /// Result of the last IsServerUp probe, used only to skip the DNS check after a success.
        /// </summary>
        private bool _isServerUp;

        /// <summary>
        /// Static, so a subscriber hears connection losses from every Client instance.
        /// </summary>
        public static event EventHandler<ClientConnectionLostEventArgs> ClientConnectionLost;

        public Client(HttpClient client, WelreLio.Common.CalsaViaClientSettings sett, WelreLio.Client.Models.ClientSettings clientSettings, IClientLogic clientLogic, WelreLio.Client.Interfaces.IClientDataConnectionManager clientDataConnectionManager, WelreLio.Client.Models.ClientConfig clientConfig)
        {
            _httpClient = client;
            this._sett = sett;
            this._ClientSettings = clientSettings;
            this._clientLogic = clientLogic;
            this._clientDataConnectionManager = clientDataConnectionManager;
            // With no config the id is Guid.Empty, and the Requests lookups then match only a
            // record whose Id is empty.
            _clientId = clientConfig?.Id ?? Guid.Empty;
        }

        public T Get<T>(Request request) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            // With async false every await inside uses ConfigureAwait(false), so blocking on
            // Result does not wait for a captured synchronization context.
            return GetOrSendInternal<T>(request, false).Result;
        }

        public System.Threading.Tasks.Task<T> GetAsync<T>(Request request) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            return GetOrSendInternal<T>(request, true);
        }

        /// <summary>
        /// Unlike Get, this skips the response-id check and the login retry and sends with whatever
        /// session id is currently stored.
        /// </summary>
        public T Send<T>(Request request) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            return SendInternal<T>(request, false).Result;
        }

        /// <summary>
        /// Builds one key character from the sum of the first four key characters, then XORs each
        /// input character with (keyChar + i*7) % 255. For example, key characters 1, 2, 3 and 4
        /// give keyChar 10, so indexes 0, 1 and 2 are XORed with 10, 17 and 24. XOR is its own
        /// inverse, so the same routine reverses its own output.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            var data = encoded.ToCharArray();
            for (var i = 0; i < data.Length; ++i) data[i] = (char)(data[i] ^ ((keyChar + i * 7) % 255));
            return new string(data);
        }

        public System.Threading.Tasks.Task<T> SendAsync<T>(Request request) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            return SendInternal<T>(request, true);
        }

        private async System.Threading.Tasks.Task<T> GetOrSendInternal<T>(Request request, bool async) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            // Exactly one record must match: SingleOrDefault throws on duplicates, and the
            // property reads below need a non-null result.
            var req = _clientLogic.Requests.SingleOrDefault(c => c.Id == _clientId);
            // Without a response id there is nothing to log in with, so the answer is built
            // locally as InternalError with no network call, and listeners are notified.
            if (req.ResponseId == Guid.Empty)
            {
                var answerWithoutRes = new T { Status = RequestStatus.InternalError };
                answerWithoutRes.Errors.Add(Decode("ò¬ê°\u00AD«\u008E\u0088\u009A\u008FjiplvIC\u0014O-\"59", "r.5æf\u0096n\u0002ø"));
                ClientConnectionLost?.Invoke(this, new ClientConnectionLostEventArgs(req));
                return answerWithoutRes;
            }

            // A stored session id means a prior login succeeded, so the request is tried with it
            // first.
            if (req.OriginatingRequestId.HasValue)
            {
                var answer = await SendInternal<T>(request, async).ConfigureAwait(async);
                if (answer.Status == RequestStatus.ResponseExpired)
                {
                    // Clears the stale session in memory and in storage before logging in again,
                    // because SendInternal copies the stored session id onto every request.
                    SetSessionActive(null);
                    return await this.LoginAndSendInternal<T>(request, async).ConfigureAwait(async);
                }

                return answer;
            }

            // No session yet: log in first, then send.
            return await this.LoginAndSendInternal<T>(request, async).ConfigureAwait(async);
        }

        /// <summary>
        /// Sends a login request that carries the stored response id and reads it as a generic
        /// answer. On success, it stores the returned session and sends the original request. On
        /// Missing, it clears the response id. On any other outcome, it returns the login answer
        /// converted to T, so the caller sees the login's status and errors.
        /// </summary>
        private async System.Threading.Tasks.Task<T> LoginAndSendInternal<T>(Request request, bool async) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            var req = _clientLogic.Requests.SingleOrDefault(c => c.Id == _clientId);
            // BuildReq(path) uses Api.Default, so SendInternal sends this through BuildUri rather
            // than the plain GET used for Api.Login.
            var newR = BuildReq(Decode("", "Ù,Ã\u009FzS\u000BÑ")).AddParameter(Decode("äùçòÄÆÛßÞ¥¿»¶\u008E³\u0081\u009E\u0099jBv", ""), req.ResponseId);
            var answer = await SendInternal<TBAnswerGeneric>(newR, async).ConfigureAwait(async);
            if (answer.IsSuccess())
            {
                // Must run before SendInternal, which overwrites request.SessionId from the stored
                // record; that is what makes the resend carry the new session.
                SetSessionActive(answer.SessionId);
                request.SessionId = answer.SessionId;
                return await SendInternal<T>(request, async).ConfigureAwait(async);
            }

            // The server no longer accepts the stored response id. After both copies are cleared,
            // later Get calls stop at the empty-id check instead of retrying the login.
            if (answer.Status == RequestStatus.Missing)
            {
                req.ResponseId = Guid.Empty;
                req.ShouldClearCache = false;
                // A fresh connection is opened for this one update; SaveChanges runs before the
                // using block disposes it.
                using (var c = this._clientDataConnectionManager.CreateConnection())
                {
                    var sub = c.GetFirstOrDefault<WelreLio.Client.Models.ClientConfig>(req.Id);
                    sub.ResponseId = Guid.Empty;
                    sub.ShouldClearCache = false;
                    c.UpdateById(sub);
                    c.SaveChanges();
                }

                ClientConnectionLost?.Invoke(this, new ClientConnectionLostEventArgs(req));

                T w = new T { Status = RequestStatus.Missing };
                return w;
            }

            return answer.ConvertTo<T>();
        }

        private void SetSessionActive(Guid? guid)
        {
            var req = _clientLogic.Requests.SingleOrDefault(c => c.Id == _clientId);
            // Null clears the session, which sends the next Get down the login path.
            req.OriginatingRequestId = guid;

            using (var c = this._clientDataConnectionManager.CreateConnection())
            {
                var sub = c.GetFirstOrDefault<WelreLio.Client.Models.ClientConfig>(req.Id);
                sub.OriginatingRequestId = guid;
                c.UpdateById(sub);
                c.SaveChanges();
            }
        }

        /// <summary>
        /// Returns true only when the probe GET answers exactly 200. Any other status gives false
        /// without a log entry, and an exception, including a failed DNS lookup, is logged and
        /// gives false.
        /// </summary>
        public bool IsServerUp()
        {
            var ret = false;
            try
            {
                // The DNS lookup runs on the first call and after each failed probe. GetHostEntry
                // throws when the host does not resolve, which lands in the catch.
                if (!_isServerUp)
                {
                    // check if we have a dns address.
                    _ = Dns.GetHostEntry(WelreLio.Sys.UrlTools.GetHost(_ClientSettings.Address));
                }

                var newR = BuildReq(Decode("", "\re\u0001_²\u008924á¼"));
                ret = _httpClient.GetAsync(newR.Url).Result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
                string message = Decode("¾\u0091\u0089uoc8jHLBZ+%152\0L\u0017\u000Fä¨ûù½ÁÓÑÜ°³§º²Ã", "Ü?~S\u0003¶M©k\u0011)");
                Logger.LogError(LogMessage.Format(message + e), 193);
            }

            _isServerUp = ret;

            return ret;
        }

        /// <summary>
        /// Stamps the stored session id, or Guid.Empty when no record matches, onto the request and
        /// sends it. It then builds T from the response: a transport failure becomes an error
        /// answer naming the host, and a non-success status becomes an error answer with the code.
        /// Some statuses are logged before the answer is returned.
        /// </summary>
        private async System.Threading.Tasks.Task<T> SendInternal<T>(Request request, bool async) where T : WelreLio.Common.Models.TBAnswer<T>, new()
        {
            var req = _clientLogic.Requests.SingleOrDefault(c => c.Id == this._clientId);
            request.SessionId = req?.OriginatingRequestId ?? Guid.Empty;

            HttpResponseMessage response = null;
            try
            {
                // Login requests are fetched by their URL alone; other types go through BuildUri,
                // which takes the client settings.
                if (request.ReqType == Api.Login)
                {
                    response = await _httpClient.GetAsync(request.Url).ConfigureAwait(async);
                }
                else
                {
                    var uri = await request.BuildUri(_sett, async).ConfigureAwait(async);
                    response = await _httpClient.SendAsync(uri).ConfigureAwait(async);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed; the caller then gets the null-response
                // error answer below.
                LogExceptionAsTrace(request, e);
            }

            if (response == null)
            {
                // new Uri requires request.Url to be an absolute URI and throws otherwise.
                var serverInfo1 = new Uri(request.Url);
                T errorAnswer = new T();
                errorAnswer.Errors.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0097²¡\u0085²ÕcK7\u001eK 6+P7OE", "\u0012Ìò\u00A0Ûnø\u008C±Ds"), new[] { serverInfo1.Host }));
                errorAnswer._hasServerError = true;

                return errorAnswer;
            }

            T answer;
            if (response.IsSuccessStatusCode)
            {
                if (request.ReqType == Api.BackupExport || typeof(T) == typeof(TBBackupAnswer))
                {
                    // Backup responses are read as JSON only when the media type matches;
                    // otherwise the raw content stream is handed to the answer for the caller to
                    // read.
                    if (response.Content.Headers.ContentType?.MediaType == Decode("+|, 0Á}.*", "¦¨\u0017`Ä\u0008ëVæ"))
                    {
                        answer = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        answer = new T();
                        var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(async);
                        answer._SetStream(stream);
                    }
                }
                else
                {
                    var json = await response.Content.ReadAsStringAsync().ConfigureAwait(async);
                    answer = JsonConvert.DeserializeObject<T>(json);
                }
            }
            else
            {
                // On a non-success status the body is not read; a blank T carries the error
                // instead.
                answer = new T();
                // Only TBErrorAnswer subtypes get a failure reason.
                if (answer is TBErrorAnswer errorAnswer)
                {
                    errorAnswer.FailureReason = ErrorReason.NoResponse;
                }

                // Formats the status both as a number and as its enum name, for example 404 and
                // NotFound.
                answer.Errors.Add(string.Format(Decode("ÚÍô÷\u008EçÙ°º¾¶¬\u0083ÍÙÛx:l82\u0006V\u0005F", "ÁÂØ5{\n9"), (int)response.StatusCode,
                    response.StatusCode));
                answer._hasServerError = true;
            }

            Uri serverInfo = new Uri(request.Url);
            if (answer.Status == RequestStatus.ResponseExpired)
            {
                string e = Decode("WEP\u000EFY09871F\u001F\u0011\n÷àâòú\u0085\u0084", "ú®ÍzMBQU");
                var a = e + WelreLio.Sys.StringTools.Anonymize(req.Name) + Decode("ù", "");
                Logger.LogError(LogMessage.Format(a), 278);
            }
            else if (answer.Status == RequestStatus.Missing)
            {
                // A Missing status is logged for every path except the one compared here.
                if (serverInfo.AbsolutePath != Decode("8ViÑ\u0005vSä\u001aÃ\u0085±ñ«Îß", "\u001CÖA\u0087<¤@\\Ö\u0087L%Ê"))
                {
                    string e = Decode("ÕÍÜÐÔÖ¢íµ®\u0096\u0081\u0095\u0099\u008AonuoKF^\u0017J*'64A@", "\u0099¹·Ä¢¾¸¥\u0088"); var a = e + WelreLio.Sys.StringTools.Anonymize(req.Name) +
                                                                                                      Decode("\u00A0", "ì#1H;µ6{8Ð");
                    Logger.LogError(LogMessage.Format(a), 285);
                }
            }
            else if (answer.Status == RequestStatus.NeedMoreCredentials)
            {
                Logger.LogError(LogMessage.Format(Decode("ùÝÖ§é¤¸±Å\u0088\u009A\u009CdlbrpQ", "µLJaXd\"\u0016ø[7m8bA")), 290);
                // The errors are replaced rather than appended, with one localized message chosen
                // by whether the path is in _pathsWithoutCredentials.
                if (_pathsWithoutCredentials.Contains(serverInfo.AbsolutePath))
                {
                    answer.Errors = new System.Collections.Generic.List<string> { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("r¤è9ÑÕÉ¿¡¹!Ä`qk1\u0019V&", "È\u008C÷!ÎËÑ"), 0, false) };
                }
                else
                {
                    answer.Errors = new System.Collections.Generic.List<string> { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0086¥\u008D\u0089ß½ruag2wC\\]{/+2>\u0010\u000C\u001E\u0014\u001BÖäüèÕ", "ê\u009CqÜEÙÝ\u0094"), 0, false) };
                }
            }
            else if (answer.hasServerError())
            {
                // Any other server error is logged as a warning, with all of the answer's errors
                // joined into one line.
                Logger.LogWarning(LogMessage.Format(Decode("R«óÁE\u007f³hXtni", "$\u009C\u001DÐÆàkLjÌ)\u00823 ") + string.Join(Decode("¦º", "ú\u0093¸\u0002í§±6(ß¥Æ)^þ"),
                    answer.Errors)), 303);
            }

            return answer;
        }

        public Request BuildReq(string path)
        {
            // Every request is rooted at the configured client address.
            return new Request(_ClientSettings.Address, path, Api.Default);
        }

        public Request BuildReq(string path, Api type)
        {
            return new Request(_ClientSettings.Address, path, type);
        }

        /// <summary>
        /// Classifies a transport exception by its innermost cause and logs it at trace level
        /// either way. The listed network, socket and I/O conditions count as non-fatal and log
        /// only messages. All other exceptions count as fatal and log the full exception text.
        /// </summary>
        private void LogExceptionAsTrace(Request request, Exception ex)
        {
            Exception baseException = ex.GetBaseException();
            bool failureIsFatal = true;
            string exTypeName = ex.GetType().Name;
            // Name resolution, connect and receive failures are treated as transient.
            if (baseException is WebException webException)
            {
                exTypeName += $"/{webException.Status}" + Decode("¬", "²Í\u001Eæª©U^\u00A0é");
                if (webException.Status == WebExceptionStatus.NameResolutionFailure
                    || webException.Status == WebExceptionStatus.ConnectFailure
                    || webException.Status == WebExceptionStatus.ReceiveFailure)
                    failureIsFatal = false;
            }

            if (baseException is System.IO.IOException ioException)
            {
                exTypeName += Decode(")8^Q`TP_1<&93M", "ªtrw\tqTê");
                // An IOException counts as non-fatal only when its message matches this exact
                // text.
                if (ioException.Message ==
                    Decode("ÀòÂÈÝÝ\u009F²¢ô©\u0087\u0088\u0094×\u009Agyu;D[_Z\u001E1$6z\u0015\u001A\u000E\u0018\u000Eôäàí\u0080ÄÁÛÒ¦©¥±°\u0088×Ô¯ko1{pHCQX6 ?9~\u0012\r\0ZâäàåøÀ\u0085", ""))
                    failureIsFatal = false;
            }

            // Aborted or reset connections and an unreachable network are treated as transient.
            if (baseException is SocketException socketException)
            {
                exTypeName += $"/{socketException.SocketErrorCode}" + Decode("Þ", "õ¢\u0008WÛ¿È²á\u0006ç2¬\u0088FÐ");
                if (socketException.SocketErrorCode == SocketError.ConnectionAborted
                    || socketException.SocketErrorCode == SocketError.ConnectionReset
                    || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
                    failureIsFatal = false;
            }

            var message = Decode("2bQ72VSîÏåÞG^ûàì\u0006\u009ddz", "pO@¦¨7?\u001eUU") + exTypeName + Decode("ÊÍ¡\u0089o01", "\u009FÌ8B\u0081ß;") + request.Url + Decode("MH", "ÍOVíÄ|,\u0011");
            if (failureIsFatal)
            {
                message += Decode("qC!, #7\n\u0002IZ", "N,Ðè_$î") + $"{ex}";
            }
            else
            {
                var baseEx = ex.Message;
                // The base message is appended only when it differs, so a single-level exception
                // is not logged twice.
                if (ex.Message != baseException.Message)
                    baseEx += Decode("·¶", "") + baseException.Message + Decode("ã", "ÉÂ¹\u0084êZi0å\u008B²");

                message += Decode("ëÈÇÈ£®µíþ", "\u0016VæSûþ \u008A|¿") + baseEx;
            }

            Logger.LogTrace(LogMessage.Format(message), 380);
        }

        private static readonly ILogger Logger =
            LogManager.GetLogger(Decode("}XR|7-:4O+\u0003\u001F\u0018êÿ¼ËÅÊÁÁÙ\u0080¦¸½±\u0092", "Ìk§I)\u0096ù\""));

        /// <summary>
        /// Compared with Uri.AbsolutePath using exact, case-sensitive string equality.
        /// </summary>
        private static readonly string[] _pathsWithoutCredentials = new[]
        {
            Decode("8M@^E_3\u0004 14\u0007D5\u001CôÔ÷ûÿæÆØßÖ¤¤¸²\u0096\u0090", "\u0012੥\u0018\u001E.1s\0Y"),
            Decode("\u0007|SO2. \u0015\u000F\0\u0007\u0016SÄïåÚíÇÄÚú¡ªµ¤\u00AD", "\u0006⡄+G\\q?F")
        };
    }
}
