/*
 * Sends HTTP requests for one account and turns the replies into typed response objects, managing
 * a session identifier along the way. Execute and ExecuteAsync go through ExecuteWithSessionAsync,
 * which tries the account's stored session first and falls back to LoginAndExecuteAsync to log in
 * and resend. Send and SendAsync skip that step and call SendRequestAsync directly. Every step
 * looks the account up by _accountId in _clientLogic, and SaveSessionId writes session changes
 * both to that in-memory account and to the stored copy opened through _connectionManager.
 * Exceptions thrown while sending, and non-success HTTP codes, become error entries on the
 * returned object.
 */
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x;
using WelreLio.___x___________xx_x_xx.__xx__x_xxx__x____x_x_;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using ResponseStatus = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.______x_x___xxx_x_x_x___;
using LogMessage = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_;
using LogManager = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x;
using UrlHelper = WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx;
using TextHelper = WelreLio._x_______xxx_xxx__x_x_.___xxxx_xx_x__xxxx____;

namespace WelreLio.___x___________xx_x_xx;

public class ApiClient
{
    private readonly HttpClient _httpClient;
    private readonly _x__xxxxxxxx_xxxxxx___x_ _settings;
    private readonly __xx_xxx_xxxx_xxx__xx___ _server;
    /// <summary>
    /// Every lookup matches this id with SingleOrDefault, so two accounts with the same id throw
    /// and no match yields null.
    /// </summary>
    private readonly Guid _accountId;
    private readonly IClientLogic _clientLogic;
    private readonly IClientDataConnectionManager _connectionManager;
    
    /// <summary>
    /// Holds the last result of CheckConnection; while it is true, the DNS lookup there is skipped.
    /// </summary>
    private bool _isOnline; 

    /// <summary>
    /// Static, so handlers are shared by all instances and any instance can raise it. It is raised
    /// when the account's _xx_______xxx___x_xx__ is Guid.Empty, or when login returns status
    /// _x_x_x_x_x___x____xxxx_x.
    /// </summary>
    public static event EventHandler<_x____x__xxxxx_x_x_x____> AuthenticationRequired;
        
    public ApiClient(
        HttpClient httpClient,
        _x__xxxxxxxx_xxxxxx___x_ settings,
        __xx_xxx_xxxx_xxx__xx___ server,
        IClientLogic clientLogic,
        IClientDataConnectionManager connectionManager,
        ___x_x____x_x_xxxx_xx_x account)
    {
        _httpClient = httpClient;
        _settings = settings;
        _server = server;
        _clientLogic = clientLogic;
        _connectionManager = connectionManager;
        // A null account leaves the id as Guid.Empty, so later lookups match only an account whose
        // id is also Guid.Empty.
        _accountId = account?.___x____xx_____x__xx_xxx ?? Guid.Empty;
    }
    

    /// <summary>
    /// Blocks on .Result and passes false, so the inner awaits that take the flag use
    /// ConfigureAwait(false). Failures surface wrapped in an AggregateException.
    /// </summary>
    public T Execute<T>(__xxxxx______xx__x__ request) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        return ExecuteWithSessionAsync<T>(request,false).Result;
    }
    
    /// <summary>
    /// Passes true, so continuations resume on the caller's captured context.
    /// </summary>
    public Task<T> ExecuteAsync<T>(__xxxxx______xx__x__ request) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        return ExecuteWithSessionAsync<T>(request,true);
    }
    
    /// <summary>
    /// Bypasses the login and retry logic. The request still carries whatever session id the
    /// account holds at send time, because SendRequestAsync assigns it.
    /// </summary>
    public T Send<T>(__xxxxx______xx__x__ request) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        return SendRequestAsync<T>(request,false).Result;
    }
    
    public Task<T> SendAsync<T>(__xxxxx______xx__x__ request) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        return SendRequestAsync<T>(request,true);
    }
    
    private async Task<T> ExecuteWithSessionAsync<T>(__xxxxx______xx__x__ request,bool continueOnCapturedContext) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        var account = _clientLogic.__x___x__x_x_____x___x_x.SingleOrDefault(a => a.___x____xx_____x__xx_xxx == _accountId);
        
        // When this Guid is empty, no request is sent at all. The caller gets NotLoggedIn plus an
        // error, and AuthenticationRequired fires.
        if (account._xx_______xxx___x_xx__ == Guid.Empty)
        {
            var response = new T();
            response.Status = ResponseStatus.NotLoggedIn;
            response.Errors.Add(Decode("çõ'\u001B¼", "\u0093¤¿L´"));
            AuthenticationRequired?.Invoke(this, new _x____x__xxxxx_x_x_x____(account));
            return response;
        }
        
        // A stored session id is tried first. Only the __x_xxx____x_x_xxx__x_x status triggers a
        // login, and the login-and-resend happens once, with no loop.
        if (account._xxx__xxxxx_xx__x__x____ != null)
        {
            var response = await SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            
            if (response.Status == ResponseStatus.__x_xxx____x_x_xxx__x_x)
            {
                // Clearing the session before logging in matters because SendRequestAsync copies
                // the account's session id onto every request. Without this step, the login
                // request would carry the rejected id instead of Guid.Empty.
                SaveSessionId(null);
                return await LoginAndExecuteAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
            }
            return response;
        }
        return await LoginAndExecuteAsync<T>(request,continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
    }

    private async Task<T> LoginAndExecuteAsync<T>(__xxxxx______xx__x__ request,bool continueOnCapturedContext) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        var account = _clientLogic.__x___x__x_x_____x___x_x.SingleOrDefault(a => a.___x____xx_____x__xx_xxx == _accountId);
        // The login request uses CreateRequest's default method and carries the account's
        // _xx_______xxx___x_xx__ as its added value.
        var loginRequest = CreateRequest(Decode("`_3>*$\u0011\u000B\u000C\u001B\u001A¯Ôúôî×äÔÏì£¾§²\u008D\u0087", "\u0086|#\rÖñrøcp¹oOõôVõÔ'"))
            ._x_xx______xx_xxx____x__(Decode("", "\u0081GDoõ½\u00ADÇÇzi"), account._xx_______xxx___x_xx__);

        var loginResponse = await SendRequestAsync<_xx_x__x__x_x___x_xx_x_>(loginRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

        if (loginResponse._x___x_x__x___xxxxx_x())
        {
            // The new id is saved before resending. SendRequestAsync then reads it back from the
            // account, so the assignment on the next line and the one it makes agree.
            SaveSessionId(loginResponse.SessionId);
            request._x_xxxx______xxx_xxxxxx_ = loginResponse.SessionId;
            return await SendRequestAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }

        // This status wipes the account's Guid and flag in memory and in storage. From then on,
        // ExecuteWithSessionAsync returns NotLoggedIn without contacting the server until the Guid
        // is set again.
        if (loginResponse.Status == ResponseStatus._x_x_x_x_x___x____xxxx_x)
        {
            account._xx_______xxx___x_xx__ = Guid.Empty;
            account.__x__x__xx_x__x_x_x_x_xx = false;

            using (var connection = _connectionManager.___xxx__xx_____________x())
            {
                var storedAccount = connection.__x___x_x__xxxxx_x___x__<___x_x____x_x_xxxx_xx_x>(account.___x____xx_____x__xx_xxx);
                storedAccount._xx_______xxx___x_xx__ = Guid.Empty;
                storedAccount.__x__x__xx_x__x_x_x_x_xx = false;
                connection._xx_x_x_xxxx_xx________x(storedAccount);
                connection.__xx_xxx_x_xxxx_x__xxxxx();
            }

            AuthenticationRequired?.Invoke(this, new _x____x__xxxxx_x_x_x____(account));
            var response = new T();
            response.Status = ResponseStatus._x_x_x_x_x___x____xxxx_x;
            return response;
        }

        // Any other login outcome is returned through _xx__x__x__x_____x_xx__x<T>() in place of a
        // reply, and the original request is never sent.
        return loginResponse._xx__x__x__x_____x_xx__x<T>();
    }

    /// <summary>
    /// Passing null clears the session. The in-memory account is updated first, then the row loaded
    /// by account id through a fresh connection is given the same value and written back.
    /// </summary>
    private void SaveSessionId(Guid? sessionId)
    {
        var account = _clientLogic.__x___x__x_x_____x___x_x.SingleOrDefault(a => a.___x____xx_____x__xx_xxx == _accountId);
        account._xxx__xxxxx_xx__x__x____ = sessionId;

        using (var connection = _connectionManager.___xxx__xx_____________x())
        {
            var storedAccount = connection.__x___x_x__xxxxx_x___x__<___x_x____x_x_xxxx_xx_x>(account.___x____xx_____x__xx_xxx);
            storedAccount._xxx__xxxxx_xx__x__x____ = sessionId;
            connection._xx_x_x_xxxx_xx________x(storedAccount);
            connection.__xx_xxx_x_xxxx_x__xxxxx();
        }
    }

    /// <summary>
    /// Resolves the server's host only when the previous check failed. GetHostEntry throws on
    /// failure, which lands in the catch, so the method returns false. Only an exact 200 OK from
    /// the probe GET counts as online; other 2xx codes give false. The result is stored in
    /// _isOnline on every call.
    /// </summary>
    public bool CheckConnection()
    {
        var isOnline = false;
        try
        {
            if (!_isOnline)
            {
                Dns.GetHostEntry(UrlHelper.____xx___x_xxxx_x_xx_xx_(_server._xxx__xx_____x__xx_x_x_x));
            }

            var request = CreateRequest(Decode("", "×\t\u008AáÎ\u0091íYÕftÚ¦"));
            isOnline = _httpClient.GetAsync(request._xx__xx_x__xx___xx___).Result.StatusCode == HttpStatusCode.OK;
        }
        catch (Exception exception)
        {
            Logger._x_xxx______x_xx___x__x(
                LogMessage.___x__x_xxxxxx__xxx_xx_x(Decode("óÂÜÃÙ±ê¤¶¾\u0090\u008C\u009D\u0097bh}}?BXQ\u001B6&p2&\u0006\t\u0003\u000Eèçá¶", "ºusü¹ò@") + exception));
        }

        _isOnline = isOnline;
        return isOnline;
    }

    /// <summary>
    /// The seed is the sum of the first four key character codes, so key must hold at least four
    /// characters and later characters are ignored. Because % binds tighter than ^, each character
    /// is XORed with (seed + 7i) % 255, which only alters the low eight bits. For example, key
    /// codes 10, 20, 30 and 40 give a seed of 100, so characters 0, 1 and 2 are XORed with 100, 107
    /// and 114. An empty value returns an empty string.
    /// </summary>
    private static string Decode(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private async Task<T> SendRequestAsync<T>(__xxxxx______xx__x__ request,bool continueOnCapturedContext) where T : __xxx_xxxx_____xxx_xxxx_<T>, new()
    {
        var account = _clientLogic.__x___x__x_x_____x___x_x.SingleOrDefault(a => a.___x____xx_____x__xx_xxx == _accountId);

        // With no matching account, the request is sent with Guid.Empty as its session id.
        request._x_xxxx______xxx_xxxxxx_ = account?._xxx__xxxxx_xx__x__x____ ?? Guid.Empty;

        HttpResponseMessage? httpResponse = null;
        try
        {
            // A GET is sent by URL alone. Other methods first build an HttpRequestMessage from the
            // request using _settings.
            if (request._x_xxx_x__xxxx_x_x_xxxxx == __xxxxx____x_______xxxx_.Get)
            {
                httpResponse = await _httpClient.GetAsync(request._xx__xx_x__xx___xx___).ConfigureAwait(continueOnCapturedContext);
            }
            else
            {
                var requestMessage = await request._xx____xx__x__xx_x_xx__x(_settings, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
                httpResponse = await _httpClient.SendAsync(requestMessage).ConfigureAwait(continueOnCapturedContext);
            }
        }
        catch (Exception exception)
        {
            // The exception is logged and swallowed, and httpResponse stays null, which is handled
            // just below.
            LogTransportError(request, exception);
        }

        // No HTTP reply at all yields a fresh T whose single error embeds the request's host, with
        // __x__xxx___x_xx_____xx_ set to true.
        if (httpResponse == null)
        {
            var requestUri = new Uri(request._xx__xx_x__xx___xx___);
            var failedResponse = new T();
            
            failedResponse.Errors.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¼\u009Dstory\ri^MS\"\u0003;/!\u0006\u001E\u0019\u001Bæø", "OaÈxá\u00A0ºTãÚP+\u0094"), new[] { requestUri.Host }));
            failedResponse.__x__xxx___x_xx_____xx_ = true;
            return failedResponse;
        }

        T response;
                
        if (httpResponse.IsSuccessStatusCode)
        {
            // For this method, or for T of type _xxx___xxxxxx_x_x_xx_x, the body is parsed as JSON
            // only when its media type matches. Otherwise the raw stream is handed to the
            // response. Every other successful reply is always parsed as JSON.
            if (request._x_xxx_x__xxxx_x_x_xxxxx == __xxxxx____x_______xxxx_._xxx_x__x___x_xxx____x__ || typeof(T) == typeof(_xxx___xxxxxx_x_x_xx_x))
            {
                if (httpResponse.Content.Headers.ContentType?.MediaType == Decode("\u0014\u000CóæøûþÒÄÛÕí££¸°", "(å^\tð?\u009B\u00A0\u0081ö\u008DßsÉ"))
                {
                    response = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
                }
                else
                {
                    response = new T();
                    var stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                    response.__x_x_x_x__x___x_x___x_x(stream);
                }
            }
            else
            {
                var content = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
                response = JsonConvert.DeserializeObject<T>(content);
            }
        }
        else
        {
            // The body of a failed reply is not read. The error is formatted from the status
            // code's number and name, for example 503 and ServiceUnavailable.
            response = new T();
            if (response is _xx_xxx_____x_xx_x_ failureResponse)
            {
                failureResponse.FailureReason = _xxxxxx___xx_x__x_xx_xx.TransportError;
            }
            response.Errors.Add(string.Format(Decode("åñô£fQ\t", "Q·\u008E·6Pý:"), (int)httpResponse.StatusCode,
                httpResponse.StatusCode));
            response.__x__xxx___x_xx_____xx_ = true;
        }

        var uri = new Uri(request._xx__xx_x__xx___xx___);
        // This status only logs here; ExecuteWithSessionAsync is what reacts to it by logging in
        // again.
        if (response.Status == ResponseStatus.__x_xxx____x_x_xxx__x_x)
        {
            Logger._x_xxx______x_xx___x__x(
                LogMessage.___x__x_xxxxxx__xxx_xx_x(Decode("t$?o%8\u0017\u0018\u001B\u0016î§üðíÖÃÃÝÛæå", "\u0008>¡R\u008FQÖ%¯") + TextHelper.__xxxx____x__x______xx_x(account._x_xx_xxxx_____xxxx_x_x_) + Decode("\u0089", "")));
        }
        else if (response.Status == ResponseStatus._x_x_x_x_x___x____xxxx_x)
        {
            // Replies from one path are not logged for this status; all others are.
            if (uri.AbsolutePath != Decode("", "C±êV\u001Då±éñ"))
            {
                Logger._x_xxx______x_xx___x__x(
                    LogMessage.___x__x_xxxxxx__xxx_xx_x(Decode("Lsyin]MA", "\u000Ed3ý¸") + TextHelper.__xxxx____x__x______xx_x(account._x_xx_xxxx_____xxxx_x_x_) + Decode("\u00AD", "\u0097'\u0006¿6")));
            }
        }
        else if (response.Status == ResponseStatus.__xxxxxxxxxx_x__x_x__x)
        {
            Logger._x_xxx______x_xx___x__x(
                LogMessage.___x__x_xxxxxx__xxx_xx_x(Decode("+.&ù©¹§©è³®§®", "¥¢²\u0087\u0091m¾gÔ")));
            // Whatever errors the server sent are replaced by one text. Which text depends on an
            // exact, case-sensitive match of the path against SpecialNotFoundPaths.
            if (SpecialNotFoundPaths.Contains(uri.AbsolutePath))
            {
                response.Errors = new List<string>
                {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("PPv{W\x12%sj", "¨ÅR§\u008CA~M×?"), 0, false)
                };
            }
            else 
            {
                response.Errors = new List<string>
                {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÂáñÅ\u0083ñÉ°¦¢ù\u008A\u008C\u0081\u0096¾kovrl@BP_\u0012  $)", "ÆôÚúÔfSBì\u008A"), 0, false)
                };
            }
        }
        else if (response.____xxxx__xxxxxx_x_xxxx())
        {
            Logger._____x___x___xx_xx_xx_x_(
                LogMessage.___x__x_xxxxxx__xxx_xx_x(Decode("", "è*Û<Ì]¤\u00114I\u008AWaÉ\u00998") + string.Join(Decode("\u00A0¸", "ç¦ËPÏÕ¨ËT"), response.Errors)));
        }

        return response;
    }
    
    /// <summary>
    /// Uses the server's base address with the default method
    /// __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_.
    /// </summary>
    public __xxxxx______xx__x__ CreateRequest(string path) 
    {
        return new __xxxxx______xx__x__(
            _server._xxx__xx_____x__xx_x_x_x, path,
                __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_);
    }

    public __xxxxx______xx__x__ CreateRequest(string path, __xxxxx____x_______xxxx_ method)
    {
        return new __xxxxx______xx__x__(_server._xxx__xx_____x__xx_x_x_x, path,
            method);
    }
    
    /// <summary>
    /// Classifies the innermost exception from GetBaseException. WebException, IOException and
    /// SocketException do not derive from one another, so at most one branch applies. Listed
    /// network conditions log only messages rather than the full exception with its stack.
    /// </summary>
    private void LogTransportError(__xxxxx______xx__x__ request, Exception exception)
    {
        var logFullException = true;
        var description = exception.GetType().Name;
        
        var baseException = exception.GetBaseException();
        if (baseException is WebException webException)
        {
            description += Decode("ÆÅ£\u009EaOi{zVY]T,sp", "") + $"{webException.Status}" + Decode("®", "¼ÂY®\u009BKñN\u0017É\u00AD¾6[");

            // For these three statuses, only the short messages are logged instead of the full
            // exception.
            if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
            {
               logFullException = false;
            }   
        }
        
        if (baseException is IOException ioException)
        {
            description += Decode("", "\u00AC¨hâæqÕÉp");
            // The full exception is dropped only when the message matches this exact text.
            if (ioException.Message == Decode("ÜþöüÉÉ\u0093Î®è½³¼\u0080Ë\u0096\u0098ui/poKF\u0012M(\"n!.\u0002\u0004\u0002\u0008\u0010ôù´øÍÇÞÒÝ±¥¼´ÛÈ»\u009E\u0098%o|tOMLBT+%r.\u0001\u0014N\u0016\u0010ìùôü±", "\u009D&{J\u0081D"))
            {
               logFullException = false;
            }
        }
        
        if (baseException is SocketException socketException)
        {
            description += Decode("µ/¶Ãö¥á¶¤", "ï\u0091é]h¹æ") + $"{socketException.SocketErrorCode}" + Decode("'", "\u0083âZÒ4Í·]");

            if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
            {
                logFullException = false;
            }
        }

        var message = Decode("XtupRH\u0014I'8%2-\u0011L\u0016\u0002âíÿâôËÅ\u009C\u0099\u0094¾¾°æÃ", "h÷\u0001¨") + description + Decode("<7KW@\t\u001A", "5Ãè.¾¢(") + request._xx__xx_x__xx___xx___  + Decode("NI", "¹ÑãÒ×ç");
        if (logFullException)
        {
            message += Decode("éËÙ¤¸»¿²\u008AÑÒ", "¦³¶Ù´4HAè") + $"{exception}";
        }
        else
        {
            // When the wrapper and the innermost exception have different messages, both are kept.
            // For example, an HttpRequestException wrapping a SocketException contributes both of
            // their messages.
            var details = exception.Message;
            if (exception.Message != baseException.Message)
            {
                details += Decode("¡\u00A0", "Åë²­ö?áîý") +  baseException.Message + Decode("Ë", "Í£¤ÌSË Ø");
            }
            
            message +=  Decode("hI@I /*l}", "\u000C+(Å5Á-£\u0002tæF=") + details;
        }
        
       Logger
           .___x_____xx_x__x____xx__(
               LogMessage.___x__x_xxxxxx__xxx_xx_x(message));
    }

    /// <summary>
    /// A single static logger shared by all instances. Its name comes from Decode, which is static,
    /// so it is available during type initialization.
    /// </summary>
    private static readonly _x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger
        Logger
            = LogManager.GetLogger(
                Decode("_z|bUO\\Rm\t=1:\u0008\u0019Z)çäÿãûæÀÚß¯¼", "B6áÛô³\"\v"));

    /// <summary>
    /// Entries are compared whole and case-sensitively with Uri.AbsolutePath.
    /// </summary>
    private static readonly string[] SpecialNotFoundPaths =
    {
        Decode("W,ãÿâþÐåßÐ×¦ã\u0094¿\u0095»\u0096\u0098\u009E@`z}HJFZT02", "\u008E+b\\pÏÁ\u0095³"), 
        Decode("Ê", "´"),
    };
}
