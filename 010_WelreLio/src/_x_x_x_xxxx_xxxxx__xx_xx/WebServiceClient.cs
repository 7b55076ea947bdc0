/*
 * Sends HTTP requests for one stored account and turns each reply into a typed result object. The
 * public Call methods either send directly through SendAsync or go through SendWithSessionAsync,
 * which uses the account's stored session and logs in again through LoginAndSendAsync when there
 * is none or the server rejects it. Session ids and unlink changes are written both to the
 * in-memory account in the account store and to the persisted copy through a connection from the
 * connection manager. Transport failures, non-success status codes and selected result statuses
 * become errors on the returned result and log entries rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public class WebServiceClient
    {
        /// <summary>
        /// Shared for every request, including the reachability probe.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly _____x_xxxxxxxx_x__xx__ _connectionSettings;
        private readonly _x__x__xx_xx_xxxx_x__xx_ _dataCache;
        /// <summary>
        /// Captured once at construction; every account lookup in this class matches on this id.
        /// </summary>
        private readonly Guid _accountId;
        private readonly _x_x_xxxx_x__x__x_x_x__ _accountStore;
        private readonly IClientDataConnectionManager _connectionManager;
        /// <summary>
        /// Remembers the outcome of the last reachability check so that the DNS lookup runs only
        /// when the server was not reachable last time.
        /// </summary>
        private bool _wasReachable;
        /// <summary>
        /// Static, so a handler receives the event from every instance; the sender argument is the
        /// instance that raised it.
        /// </summary>
        public static event EventHandler<_x___x_x_x__xxx__x_xxxxx>
            AccountUnlinked;
        public WebServiceClient(HttpClient httpClient,
            _____x_xxxxxxxx_x__xx__ connectionSettings, _x__x__xx_xx_xxxx_x__xx_ dataCache,
            _x_x_xxxx_x__x__x_x_x__ accountStore,
            IClientDataConnectionManager connectionManager,
            ___xx________xx_xxxx__x account)
        {
            _httpClient = httpClient;
            _connectionSettings = connectionSettings;
            _dataCache = dataCache;
            _accountStore = accountStore;
            _connectionManager = connectionManager;
            // A null account leaves the id as Guid.Empty, and lookups then match only accounts
            // whose id is also empty.
            _accountId = account?._xxx___x____xxxxx___xxx_ ?? Guid.Empty;
        }
        public T CallWithSession<T>(__xx____xxxxxx_________x request)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            // Blocks on the task; passing false lets the awaits inside resume without the caller's
            // context, which a thread blocked here could not serve. Failures arrive wrapped in an
            // AggregateException.
            return this.SendWithSessionAsync<T>(request, false)
                .Result;
        }
        public Task<T> CallWithSessionAsync<T>(
            __xx____xxxxxx_________x request)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return this.SendWithSessionAsync<T>(request, true);
        }
        private static string Decode(string text,
            string key)
        {
            // The seed is the sum of key[0] through key[3] as a char. Each position is XORed with
            // (seed + 7i) mod 255; for example, with a seed of 300 and i = 2, that is (300 + 14) %
            // 255 = 59. XOR makes the transform its own inverse, so the same key turns the output
            // back into the input.
            char seed = (char)(key[0] + key[1] +
                              key[2] +
                              key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
        public T Call<T>(
            __xx____xxxxxx_________x request)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return this.SendAsync<T>(request, false).Result;
        }
        public Task<T> CallAsync<T>(__xx____xxxxxx_________x request)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return this.SendAsync<T>(request, true);
        }
        private async Task<T> SendWithSessionAsync<T>(
            __xx____xxxxxx_________x request, bool continueOnCapturedContext)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            // SingleOrDefault throws if more than one stored account has this id.
            ___xx________xx_xxxx__x account = _accountStore.___x_xxx_xx_xx_x_x______.SingleOrDefault(this.IsCurrentAccount<T>);
            // An empty value in this field marks the account as unlinked, so nothing is sent. The
            // caller gets a Cancelled result and subscribers are told about the account.
            if (account._x___x__x_x___xxxxxx__x_ == Guid.Empty)
            {
                T result = new T();
                result.Status = __xx__xxxx___xx_xxx_x_x.Cancelled;
                result.Errors.Add(Decode("", ""));
                AccountUnlinked?.Invoke(this, new _x___x_x_x__xxx__x_xxxxx(account));
                return result;
            }
            // A stored session is tried first. Only a missing one sends the request straight to
            // login.
            if (account._x_x_x__xx____x_xxxx_ != null)
            {
                T response = await this.SendAsync<T>(request,
                    continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                // The server rejected the session, so it is cleared in memory and in storage
                // before logging in. This way a failed login does not leave the rejected id
                // behind.
                if (response.Status == __xx__xxxx___xx_xxx_x_x.InvalidSession)
                {
                    StoreSessionId(null);
                    return await this.LoginAndSendAsync<T>(request,
                        continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                }
                return response;
            }
            return await this.LoginAndSendAsync<T>(request,
                continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }
        private async Task<T> LoginAndSendAsync<T>(
            __xx____xxxxxx_________x request,
            bool continueOnCapturedContext) where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            ___xx________xx_xxxx__x account = _accountStore
                .___x_xxx_xx_xx_x_x______.SingleOrDefault(this.IsLoginAccount<T>);
            // The login request carries the value from the account's link field, which
            // SendWithSessionAsync has already checked for emptiness.
            __xx____xxxxxx_________x loginRequest = CreateRequest(Decode(
                "B}mPHFw-.94q6\u0018\u0012\u0008õÆêáÎÁØÁÐ¯©",
                "")).__xx______xxxx__xxx_____(
                Decode(
                    "\u0090\u008Dtok{hJIPLV)#\04\t\u000C\u001E>\u001A",
                    "WÈÏNÑ" +
                    "â"), account._x___x__x_x___xxxxxx__x_);
            __xx__x______xx__x___xx login = await this.SendAsync
                <__xx__x______xx__x___xx>(loginRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            // On success the new session is saved before the retry. Later calls then find it on
            // the account and take the stored-session branch.
            if (login._x_x___xxxxx__xxxx___x__())
            {
                StoreSessionId(new Guid?(login.SessionId));
                request._x______x_xxx___x_x_x_xx = login.SessionId;
                return await this.SendAsync<T>(request,
                    continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }
            // The server reports the link as wrong. The account is unlinked by emptying the same
            // field that SendWithSessionAsync checks and clearing the flag, so later session calls
            // are cancelled without contacting the server.
            if (login.Status == __xx__xxxx___xx_xxx_x_x.WrongWebSite)
            {
                account._x___x__x_x___xxxxxx__x_ = Guid.Empty;
                account._xxx_x_x___x_xx_x_xxxx__ = false;
                // The stored record is loaded by id and updated separately from the in-memory
                // account, then committed, so the unlink survives a restart.
                using (____x___x__x___xx_x____ connection =
                    _connectionManager.__xx__x___x_xxx_xx_x__x_())
                {
                    ___xx________xx_xxxx__x storedAccount = connection._x__xx__xx___x__x___xx_<___xx________xx_xxxx__x>(
                        account._xxx___x____xxxxx___xxx_);
                    storedAccount._x___x__x_x___xxxxxx__x_ = Guid.Empty;
                    storedAccount._xxx_x_x___x_xx_x_xxxx__ = false;
                    connection._____x_xxx____xx_x_x____<___xx________xx_xxxx__x>(storedAccount);
                    connection._xxx___xxx_xx___xxx__x();
                }
                AccountUnlinked?.Invoke(this,
                    new _x___x_x_x__xxx__x_xxxxx(account));
                T result = new T();
                result.Status = __xx__xxxx___xx_xxx_x_x.WrongWebSite;
                return result;
            }
            // For any other login failure, the login response is converted into a result of the
            // caller's type.
            return login._x_xx_xx___xx__xx_____xx<T>();
        }
        private void StoreSessionId(Guid?
            sessionId)
        {
            // Finds the same account as the other lookups. Its session field is then set to the
            // new value, or cleared when null is passed.
            ___xx________xx_xxxx__x account = _accountStore.___x_xxx_xx_xx_x_x______.SingleOrDefault(
                candidate =>
                {
                    return candidate._xxx___x____xxxxx___xxx_ ==
                           _accountId;
                });
            account._x_x_x__xx____x_xxxx_ = sessionId;
            // Writes the same session value to the persisted record and commits it, keeping
            // storage in step with memory.
            using (____x___x__x___xx_x____ connection = _connectionManager.__xx__x___x_xxx_xx_x__x_())
            {
                ___xx________xx_xxxx__x storedAccount = connection._x__xx__xx___x__x___xx_<___xx________xx_xxxx__x>(account._xxx___x____xxxxx___xxx_);
                storedAccount._x_x_x__xx____x_xxxx_ = sessionId;
                connection._____x_xxx____xx_x_x____<___xx________xx_xxxx__x>(storedAccount);
                connection._xxx___xxx_xx___xxx__x();
            }
        }
        public bool IsServerReachable()
        {
            bool reachable = false;
            try
            {
                // The DNS lookup throws if the host cannot be resolved, which lands in the catch
                // block and reports the server as unreachable.
                if (!_wasReachable)
                {
                    Dns.GetHostEntry(_x_xxx__xx__x___x_xxxxx._xx__x__xxxx_x_x___x_xxx(_dataCache._xx_x__x__________xxx));
                }
                __xx____xxxxxx_________x request = CreateRequest(Decode(
                    "Àæ\u007F\u0084" +
                    "Ô" + "\u008C\u000Be\u000B?",
                    "\u008E;dFÚ"));
                // Only an exact 200 OK counts as reachable. Any other status, or an exception,
                // leaves the result false.
                reachable = _httpClient.GetAsync(request.__x_xx_xxx_xxx_______x).Result
                          .StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                Logger.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        Decode(
                                              "ã©Ë«"+ "",
                            "\u0002À\u0089á´") + exception,
                        Array.Empty<object>()), 193);
            }
            // Updated after both success and failure, so the next call decides again whether to
            // repeat the DNS lookup.
            _wasReachable = reachable;
            return reachable;
        }
        private async Task<T> SendAsync<T>(
            __xx____xxxxxx_________x request,
            bool continueOnCapturedContext) where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            ___xx________xx_xxxx__x account = _accountStore.
                ___x_xxx_xx_xx_x_x______.SingleOrDefault(this.IsRequestAccount<T>);
            __xx____xxxxxx_________x pendingRequest = request;
            // The session field is filled from the stored account on every send, or set to
            // Guid.Empty when the account has no session or none matches.
            pendingRequest._x______x_xxx___x_x_x_xx = account?._x_x_x__xx____x_xxxx_ ?? Guid.Empty;
            HttpResponseMessage response = null;
            try
            {
                // A method equal to the enum's default value is sent as a plain GET on the
                // request's address. Any other method is built into a full HttpRequestMessage by
                // the request itself, using the connection settings.
                if (request._xx______x_xx__x_x__x == default(_______x_xx_xxx__xx__xx))
                {
                    response = await _httpClient
                        .GetAsync(request.__x_xx_xxx_xxx_______x)
                        .ConfigureAwait(continueOnCapturedContext);
                }
                else
                {
                    HttpRequestMessage message = await request
                        .___xxx__xxx_____x__xx_(_connectionSettings,
                            continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                    response = await _httpClient.SendAsync(message)
                        .ConfigureAwait(continueOnCapturedContext);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so a transport failure shows up only as the
                // null response handled below.
                LogRequestException(request, exception);
            }
            // With no response, the result carries a translated error naming the host, for example
            // the host part of the request address. It also has its flag set, the same flag set
            // for non-success status codes.
            if (response == null)
            {
                Uri failedUri = new Uri(request.__x_xx_xxx_xxx_______x);
                T failedResult = new T();
                failedResult.Errors.Add(Translator.GetText(
                    Decode(
                        "BsnWJU\\" +
                        "n\u0004! 0\u0007$\u001E\u000C<" +
                        "éãúþÁÝ",
                        ")\u000FÊ\u000C"), new[] { failedUri.Host }));
                failedResult.___xx_x_xx_x__x__xx__xxx = true;
                return failedResult;
            }
            T result;
            if (response.IsSuccessStatusCode)
            {
                // Requests with this method, or results of this particular type, may come back as
                // JSON or as a raw stream depending on the content type. All other successful
                // replies are read as JSON.
                if (request._xx______x_xx__x_x__x ==
                    _______x_xx_xxx__xx__xx.__x__xxx_xxxx_x_xxx____ ||
                    typeof(T) == typeof(_x___x__x__xxx_x_xx_xx__))
                {
                    // ContentType can be absent; the null-conditional then makes the comparison
                    // false, so the body goes to the stream branch.
                    if (response.Content.Headers.ContentType?.MediaType ==
                        Decode(
                            "TL3&8;>\u0012\u0004\u001B\u0015\u00ADããøð",
                            "é¸Ñè"))
                    {
                        result = JsonConvert.DeserializeObject<T>(
                            await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        result = new T();
                        Stream stream = await response.Content.ReadAsStreamAsync()
                            .ConfigureAwait(continueOnCapturedContext);
                        // The result reads the stream itself. This path does no JSON parsing.
                        result.__x_xx____xx_x_x_xx___(stream);
                    }
                }
                else
                {
                    string json = await response.Content.ReadAsStringAsync()
                        .ConfigureAwait(continueOnCapturedContext);
                    result = JsonConvert.DeserializeObject<T>(json);
                }
            }
            else
            {
                // A non-success status builds an empty result. The error text is formatted with
                // the numeric code and the enum name, for example 404 and NotFound.
                result = new T();
                if (result is _x_x_xxxxx_xxxxx_xxx__xx failureResult)
                {
                    failureResult.FailureReason = _xx_xxx_xxx____x__x.DID_NOT_CALL_SERVER_TIMEOUT;
                }
                result.Errors.Add(string.Format(Decode(
                    "\u0096±¸£ÚPlcgqK_V\u001Alh4f DFR\u0002±ú",
                    ""),
                    (int)response.StatusCode, response.StatusCode));
                result.___xx_x_xx_x__x__xx__xxx = true;
            }
            // The request address is parsed here to compare its path in the status checks below.
            Uri requestUri = new Uri(request.__x_xx_xxx_xxx_______x);
            // The status checks below log and, for AccessDenied, replace the error list. The
            // result is returned in every case.
            if (result.Status == __xx__xxxx___xx_xxx_x_x.InvalidSession)
            {
                Logger.__x_x_____xx_xx__x__xxx_(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode(
                                                                                              "7å" +
                                                                                              "ð®æùÐÙØ×Ñ" +
                                                                                              "æ¿±ª" +
                                                                                              "\u0097" +
                                                                                              "\u0080\u0082\u0092\u009A" +
                                                                                              "&%",
                                "è" +"æOZ+") +
                                                                        _x__xx_xxx_x__xxxx_____x
                                                                            .___x____xxx_xxx___x__(account
                                                                                .____x_xxx_xx__xxx__xxx_) +
                                                                        Decode(
                                                                                             "ø",
                            "\u008EØ`\n\nL×\u0005%"),
                    Array.Empty<object>()), 278);
            }
            else if (result.Status == __xx__xxxx___xx_xxx_x_x.WrongWebSite)
            {
                // WrongWebSite is logged for every path except the one path compared here.
                if (requestUri.AbsolutePath != Decode(
                    "½ÊÅÕØÐÎ\u008F¥¶±¼É¬" +
                    "\u0081\u008Fk",
                    "\u0011×\u0080)Âö"))
                {
                    Logger.__x_x_____xx_xx__x__xxx_(
                            ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("Î" +
                                                                                                   "ãIÆ±Ë"+ "Ä" +
                                                                                                   "",
                                    "ÎãIÆ±Ë") +
                                                                            _x__xx_xxx_x__xxxx_____x
                                                                            .___x____xxx_xxx___x__(account
                                                                                .____x_xxx_xx__xxx__xxx_) +
                                                                            Decode("Å" +
                                                                                                  "" +
                                                                                                  "",
                                ""),
                        Array.Empty<object>()), 285);
                }
            }
            else if (result.Status == __xx__xxxx___xx_xxx_x_x.AccessDenied)
            {
                Logger.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    Decode(
                        "/ëäõ·êÊÃ\u0093Þ¨®©³¯\u0081\u0085\u0086",
                        "¦MI>tq+"), Array.Empty<object>()),
                    290);
                // Access denied on one of the LoginPaths gets a different translated message than
                // on any other path. Either way the list is replaced with that single message.
                if (Enumerable.Contains(LoginPaths,
                    requestUri.AbsolutePath))
                {
                    result.Errors =
                        new System.Collections.Generic.List<string>
                        {
                            Translator.GetText(
                                Decode(
                                    "\u0095´º¸Ì¬\u0082\u0085\u0091t#@rOLt^X#)!?\u000F\u000B\n",
                                    "À´\rDJë`Å+òrO¿O\u0089"), 0, false)
                        };
                }
                else
                {
                    result.Errors =
                        new System.Collections.Generic.List<string>
                        {
                            Translator.GetText(
                                Decode(
                                                      ""+""+ "«yim;YQX^J\u0011" +
                                                      "\u0012$" +
                                                      "9>&\0\u0016\u0011" +
                                                      "\u001B÷éýùÄû" +
                                                      "ÇÙÏ°" +
                                                      "", "8M%N)×"), 0, false)
                        };
                }
            }
            else if (result.__xx_xx_xx__x___x_____x_())
            {
                // Logs the errors joined by a separator when the result's own check reports true
                // for any other status.
                Logger._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    Decode(
                                          "" + "7\u000B" +
                                          "òèüæ¼ÑÏÅÍÍ" +
                                          "¨¨°û" +
                                          "\u0084\u009B\u009F\u009AÞ" +
                                          "NY@K\u0002{E" +
                                          "Yl =&?\u0012" +
                                          "\u001CU|t", "X\u009C\u0084ø?2÷"
                    ) +
                    string.Join(
                        Decode("ÞÒ",
                            "¤\u000F<ä[è"),
                        result.Errors), Array.Empty<object>()),
                    303);
            }
            return result;
        }
        public __xx____xxxxxx_________x CreateRequest(
            string path)
        {
            // Uses the base value from the data cache and the default method constant.
            return new __xx____xxxxxx_________x(
                _dataCache._xx_x__x__________xxx, path,
                _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x);
        }
        public __xx____xxxxxx_________x CreateRequest(
            string path, _______x_xx_xxx__xx__xx method)
        {
            // Same as above, but with the method chosen by the caller.
            return new __xx____xxxxxx_________x(
                _dataCache._xx_x__x__________xxx, path, method);
        }
        private void LogRequestException(
            __xx____xxxxxx_________x request, Exception exception)
        {
            // Classification looks at the innermost exception, while the description starts with
            // the outer exception's type name.
            Exception baseException = exception.GetBaseException();
            bool logFullException = true;
            string description = exception.GetType().Name;
            WebException webException = baseException as WebException;
            if (webException != null)
            {
                description = description + Decode(
                    "ÔÓTos]gEHDO+&>m~",
                    "ê\u009B¨Å7@N") + string.Format("{0}", webException.Status) + Decode(
                    "B",
                    "u®Ë{ÌZ×O");
                // For name resolution, connect and receive failures, only the messages are logged
                // instead of the full exception.
                if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
                {
                    logFullException = false;
                }
            }
            IOException ioException = baseException as IOException;
            if (ioException != null)
            {
                description += Decode(
                    "¡\u00A0ÆÙØÜÈ×É´®¡»" +
                    "õ",
                    "}\u0096±»");
                // An IOException is shortened only when its message matches this exact text.
                if (ioException.Message == Decode(
                    "ãÓ¥©¾¼À\u0093\u0081Õ\u008Eajv9DFZT\u001C%8>5\u007F\u0012\u0005\u0011[öûñùíÕÃÁÎá«\u00A0¸³\u0081\u0088\u0086\u0090nf56ILN\u0012Z/) 0?\u0017\u0003\u001E\u0016_ñìç»ÁÅßÄÛ¡â",
                    "JrÜ\u001D\u00A0PÄ\u009B·"))
                {
                    logFullException = false;
                }
            }
            SocketException socketException = baseException as SocketException;
            if (socketException != null)
            {
                description = description + Decode("",
                    "û¸a\u000E\u0013J'²,g") + string.Format("{0}", socketException.SocketErrorCode) + Decode(
                    "{",
                    "3\u0008DÒ\u008F");
                // Connection aborted, connection reset and network unreachable socket errors are
                // also logged in short form.
                if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
                {
                    logFullException = false;
                }
            }
            string message = Decode(
                "", "d\u009DBÎi") + description + Decode(
                "ëî\u0080®\u008FÐÑ", "XºÏäm¾\n") + request.__x_xx_xxx_xxx_______x + Decode(
                "\r\u0008", "©¥ØøõY\nO¨H");
            // The full form appends the exception's whole string form. The short form appends only
            // the outer message, plus the base message when it differs.
            if (logFullException)
            {
                message = message + Decode("`TP_1<&93^K", "ªÉßÐ¨Ù×") + string.Format("{0}", exception);
            }
            else
            {
                // For example, an outer exception wrapping a connect failure logs its own message
                // followed by the inner exception's message.
                string details = exception.Message;
                if (exception.Message != baseException.Message)
                {
                    details = details + Decode(
                        "\u0012\u0011",
                        "øb\u0019½×´") + baseException.Message + Decode(
                        "ó",
                        "Ø×ÀiÃb");
                }
                message = message + Decode("PAXAX'\"tu",
                    "") + details;
            }
            Logger.__x__xx__xx___xxxx_xxxx(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(message,
                Array.Empty<object>()), 380);
        }
        /// <summary>
        /// A static logger shared by every instance; both send paths and the reachability check
        /// write to it.
        /// </summary>
        private static readonly ILogger Logger =
            _x___xxxx_x_____xxx.GetLogger(
                Decode(
                                      "" + "",
                "suøXTW\u0010\u009FZÓ"));
        /// <summary>
        /// Request paths whose access-denied errors get the login-specific message in SendAsync.
        /// </summary>
        private static readonly string[] LoginPaths = {
            Decode(
                "¬ÙôêéÃßøÔ¥\u00A0³" +
                "ø\u0099\u0080\u0098\u00A0\u0083l" +
                "jU{wBEQS-!;/",
                "\u001Cé\u00A0Ü\u0088@9c/È"),
            Decode(
                "*_vhWM]zR#\"" +
                "1v'\u0002\u001A7\u000Eâ" +
                "ãÿÙüÅÈÇÈ", "r×(\u0092")
        };
        /// <summary>
        /// The three predicates below all match an account whose id equals the one captured at
        /// construction, for use with SingleOrDefault.
        /// </summary>
        private bool IsCurrentAccount<T>(
            ___xx________xx_xxxx__x candidate)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return candidate._xxx___x____xxxxx___xxx_ == _accountId;
        }
        private bool IsLoginAccount<T>(
            ___xx________xx_xxxx__x candidate)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return candidate._xxx___x____xxxxx___xxx_ == _accountId;
        }
        private bool IsRequestAccount<T>(___xx________xx_xxxx__x candidate)
            where T : __x__x_x_x___x__xx_x_xx_<T>, new()
        {
            return candidate._xxx___x____xxxxx___xxx_ == _accountId;
        }
    }
}
