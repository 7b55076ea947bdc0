/*
 * Sends API requests to the configured server for one client user, wrapping each call in session
 * handling and turning transport and HTTP failures into typed response objects instead of
 * exceptions. Send and SendAsync go through SendWithSessionAsync. That method requires a data
 * connection, reuses a stored session id, and falls back to LoginAndSendAsync when there is none
 * or it has expired. SendDirect and SendDirectAsync call ExecuteAsync at once. ExecuteAsync reads
 * the session id from the matching user in the client logic's list, so StoreSessionId must update
 * that user before a retry; session and data-connection changes go to both that user and a fresh
 * ClientStore.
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
using WelreLio.Client.DataConnections;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Enums;
using WelreLio.Core.Messages;
using WelreLio.Sys;
using WelreLio.Sys.Logging;


#nullable disable
namespace WelreLio.Client
{
  public class HttpService
  {
    private static readonly ILogger Logger = LogManager.GetLogger(DecodeString(".éíÍäüÍÅ\u009Cú¬®«»¨Í¸\u0094\u0095oskVpJO_L", ""));
    /// <summary>
    /// Request paths, compared with the absolute path of the request URL, that make a Forbidden
    /// response get the first of two localized error texts in ExecuteAsync.
    /// </summary>
    private static readonly string[] QuietPaths = new string[2]
    {
      DecodeString("-Zueh@^\u007FU&!,y\u001A\u0001\u001F!\0îäËùõÄÃÓÑÓ¯¹\u00AD", "$aa\u001B\u0011\r±Orce\u001C¿Y"),
      DecodeString("py", "L}\u0083øZ@>")
    };
    private readonly HttpClient _httpClient;
    private readonly RequestSecurity _security;
    private readonly ClientConfiguration _configuration;
    /// <summary>
    /// Set once from the constructor's user, or Guid.Empty when none is given; every lookup in the
    /// user list matches on it.
    /// </summary>
    private readonly Guid _userId;
    private readonly IClientLogic _clientLogic;
    private readonly IClientDataConnectionManager _dataConnectionManager;
    /// <summary>
    /// Last result of IsOnline, starting false; while false, the next IsOnline call also does a DNS
    /// lookup of the server host first.
    /// </summary>
    private bool _isOnline;
    /// <summary>
    /// Static, so a handler hears it from every HttpService instance; raised with the affected user
    /// when no data connection is set or login comes back Unauthorized.
    /// </summary>
    public static event EventHandler<DataConnectionSelectedEventArgs> DataConnectionRequired;

    public HttpService(
      HttpClient httpClient,
      RequestSecurity security,
      ClientConfiguration configuration,
      IClientLogic clientLogic,
      IClientDataConnectionManager dataConnectionManager,
      ClientUser currentUser)
    {
      this._httpClient = httpClient;
      this._security = security;
      this._configuration = configuration;
      this._clientLogic = clientLogic;
      this._dataConnectionManager = dataConnectionManager;
      this._userId = currentUser?.Id ?? Guid.Empty;
    }

    public T Send<T>(ApiRequest request) where T : ResponseBase<T>, new()
    {
      // Blocks on Result and passes false so the inner awaits do not need to resume on the
      // caller's captured context.
      return this.SendWithSessionAsync<T>(request, false).Result;
    }

    public Task<T> SendAsync<T>(ApiRequest request) where T : ResponseBase<T>, new()
    {
      return this.SendWithSessionAsync<T>(request, true);
    }

    public T SendDirect<T>(ApiRequest request) where T : ResponseBase<T>, new()
    {
      // Skips the data-connection check and login, though ExecuteAsync still attaches whatever
      // session id the user already has.
      return this.ExecuteAsync<T>(request, false).Result;
    }

    public Task<T> SendDirectAsync<T>(ApiRequest request) where T : ResponseBase<T>, new()
    {
      return this.ExecuteAsync<T>(request, true);
    }

    /// <summary>
    /// Returns NoDataConnection without contacting the server when the user has no data connection.
    /// With a stored session it sends once and, only on SessionExpired, clears the session and logs
    /// in again; an expiry after that fresh login is returned as is, not retried.
    /// </summary>
    private async Task<T> SendWithSessionAsync<T>(
      ApiRequest request,
      bool continueOnCapturedContext)
      where T : ResponseBase<T>, new()
    {
      // SingleOrDefault throws if more than one user in the list has the current id.
      ClientUser user = System.Linq.Enumerable.SingleOrDefault(this._clientLogic.Users, this.IsCurrentUser<T>);
      if (user.DataConnectionId == Guid.Empty)
      {
        T noConnectionResponse = new T();
        noConnectionResponse.Status = ResponseStatus.NoDataConnection;
        noConnectionResponse.Errors.Add(DecodeString("Øò\u0084ÊÇÍ¨¢\u00A0¡µ\u0080\u008B\u0085\u0091oi.asHO_", "¾ú\u0008Ôf\u0099"));
        DataConnectionRequired?.Invoke(this, new DataConnectionSelectedEventArgs(user));
        return noConnectionResponse;
      }
      Guid? sessionId = user.SessionId;
      if (sessionId.HasValue)
      {
        T response = await this.ExecuteAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        if (response.Status == ResponseStatus.SessionExpired)
        {
          // Clearing the stored id before logging in means a failed login leaves no expired id
          // behind for the next call.
          sessionId = new Guid?();
          this.StoreSessionId(sessionId);
          return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
        }
        return response;
      }
      return await this.LoginAndSendAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
    }

    /// <summary>
    /// Logs in for the user's data connection and, on success, stores the new session and sends the
    /// original request. An Unauthorized login clears the data connection in memory and in the
    /// store and raises DataConnectionRequired; any other failure is returned through ConvertTo.
    /// </summary>
    private async Task<T> LoginAndSendAsync<T>(
      ApiRequest request,
      bool continueOnCapturedContext)
      where T : ResponseBase<T>, new()
    {
      ClientUser user = System.Linq.Enumerable.SingleOrDefault(this._clientLogic.Users, this.IsCurrentUserForLogin<T>);
      // The login goes straight to ExecuteAsync, not SendWithSessionAsync, so it cannot trigger
      // another login.
      ApiRequest loginRequest = this.CreateRequest(DecodeString("", "«ÆÅÐÃ¼ÔºÂ¼¼¦¯´¨º©«¢¼º¸¿¤¤«¼±º¿­´«½¹¸°º¾ÄÌÇÏÊõùúö÷ú")).AddParameter(DecodeString("Øµ³¦°²\u0097\u0083\u0092\u0099tna{HLATVv\"", "ÛÎÏÜÑ°©¤£¸\u0081\u0089\u0081\u0083GKAOI\u0002\u0017\u000F\u0015"), (object) user.DataConnectionId);
      LoginResponse loginResponse = await this.ExecuteAsync<LoginResponse>(loginRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
      if (loginResponse.IsSuccess())
      {
        // Must come before ExecuteAsync, which replaces request.SessionId with the id read from
        // the user list; the next line's value is then overwritten by that same id.
        this.StoreSessionId(new Guid?(loginResponse.SessionId));
        request.SessionId = loginResponse.SessionId;
        return await this.ExecuteAsync<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
      }
      if (loginResponse.Status == ResponseStatus.Unauthorized)
      {
        // Resetting both copies makes the next send stop at the NoDataConnection check instead of
        // logging in again.
        user.DataConnectionId = Guid.Empty;
        user.HasDataConnection = false;
        using (ClientStore store = this._dataConnectionManager.CreateStore())
        {
          ClientUser storedUser = store.Find<ClientUser>(user.Id);
          storedUser.DataConnectionId = Guid.Empty;
          storedUser.HasDataConnection = false;
          store.Update<ClientUser>(storedUser);
          store.SaveChanges();
        }
        DataConnectionRequired?.Invoke(this, new DataConnectionSelectedEventArgs(user));
        T unauthorizedResponse = new T();
        unauthorizedResponse.Status = ResponseStatus.Unauthorized;
        return unauthorizedResponse;
      }
      return loginResponse.ConvertTo<T>();
    }

    /// <summary>
    /// Writes the id, or null to clear it, to the in-memory user and to the stored user with the
    /// same Id, saving before the store is disposed.
    /// </summary>
    private void StoreSessionId(Guid? sessionId)
    {
      ClientUser user = System.Linq.Enumerable.SingleOrDefault(this._clientLogic.Users, (ClientUser candidate) => {
        return candidate.Id == this._userId;
      });
      user.SessionId = sessionId;
      using (ClientStore store = this._dataConnectionManager.CreateStore())
      {
        ClientUser storedUser = store.Find<ClientUser>(user.Id);
        storedUser.SessionId = sessionId;
        store.Update<ClientUser>(storedUser);
        store.SaveChanges();
      }
    }

    /// <summary>
    /// Only 200 OK counts as online; any other code, or any exception from the DNS lookup or the
    /// HTTP call, gives false, and exceptions are logged as warnings.
    /// </summary>
    public bool IsOnline()
    {
      bool isOnline = false;
      try
      {
        // The lookup only runs while the last result was offline; once online, a failure shows up
        // through the HTTP call instead.
        if (!this._isOnline)
          Dns.GetHostEntry(UrlHelper.GetHost(this._configuration.ServerUrl));
        ApiRequest request = this.CreateRequest(DecodeString("xWK6\"<\u00193\u0004\u0003\u0012W6õÌâúËÅÑÕÒ\u00A0", "î\u000E_ÎÝ\u0007]í\u0002ªüÆx"));
        // CreateRequest builds a POST, but only its Url is used here, with a plain GET awaited
        // through Result.
        isOnline = this._httpClient.GetAsync(request.Url).Result.StatusCode == HttpStatusCode.OK;
      }
      catch (Exception ex)
      {
        ILogger logger = Logger;
        string message = DecodeString("\u0084»\u0097\u009A\u0096\u0088\"|~vhDE_[#$*v9\u0011\u000ER\rï§ëíÿÆÚÅÑÐ¨í", "ô¿ë´÷»ú·");
        string details;
        if (ex == null)
          details = null;
        else
          details = ex.ToString();
        logger.Warn(LogMessage.Format(message + details));
      }
      this._isOnline = isOnline;
      return isOnline;
    }

    /// <summary>
    /// Attaches the user's session id, or Guid.Empty if the user or id is missing, sends the
    /// request and maps the outcome to T. A thrown exception becomes a communication error naming
    /// the host, a non-success status a communication error with the code, and a success is read as
    /// JSON or as a stream. Then it logs by status and, for Forbidden, replaces the errors.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(
      ApiRequest request,
      bool continueOnCapturedContext)
      where T : ResponseBase<T>, new()
    {
      ClientUser user = System.Linq.Enumerable.SingleOrDefault(this._clientLogic.Users, this.IsCurrentUserForRequest<T>);
      ApiRequest sessionRequest = request;
      Guid? sessionId = user?.SessionId;
      // sessionRequest is the same object as request, so any session id the caller set is
      // overwritten.
      sessionRequest.SessionId = sessionId.HasValue ? sessionId.GetValueOrDefault() : Guid.Empty;
      HttpResponseMessage httpResponse = null;
      try
      {
        // GET sends only the URL and bypasses CreateMessageAsync, so RequestSecurity is applied
        // only to other methods.
        if (request.Method == RequestMethod.Get)
          httpResponse = await this._httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
        else
          httpResponse = await this._httpClient.SendAsync(await request.CreateMessageAsync(this._security, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext)).ConfigureAwait(continueOnCapturedContext);
      }
      catch (Exception ex)
      {
        // The exception is logged and swallowed; httpResponse stays null and is handled just
        // below.
        this.LogException(request, ex);
      }
      if (httpResponse == null)
      {
        Uri failedUri = new Uri(request.Url);
        T failedResponse = new T();
        // The localized text takes the request's host as its single argument.
        failedResponse.Errors.Add(Localizer.GetText(DecodeString("R+a\u001D$ù²Í¼\u00AA¤\u00AC\u00B4¿Ý¹A\b 5Ed \t]\u000F}, ¯¥£§¢S", "q \u008B0/"), new string[] { failedUri.Host }));
        failedResponse.IsCommunicationError = true;
        return failedResponse;
      }
      T response;
      if (httpResponse.IsSuccessStatusCode)
      {
        // Downloads and FileResponse results take the body as a stream, unless its media type
        // equals the one compared below, in which case it is parsed as a serialized T.
        if (request.Method == RequestMethod.Download || typeof (T) == typeof (FileResponse))
        {
          if (httpResponse.Content.Headers.ContentType?.MediaType == DecodeString("xPWB\\_\">871I\u0007\u0007\u0014ì", ""))
          {
            response = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
          }
          else
          {
            response = new T();
            Stream content = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
            // The stream is handed to the response without being read or disposed here.
            response.SetContent((object) content);
          }
        }
        else
        {
          string json = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
          response = JsonConvert.DeserializeObject<T>(json);
        }
      }
      else
      {
        response = new T();
        // Only response types deriving from FailureResponse record the HttpError kind; others just
        // get the error text.
        FailureResponse failure = response as FailureResponse;
        if (failure != null)
          failure.FailureReason = FailureKind.HttpError;
        // The status is formatted twice, as number and enum name, e.g. 404 and NotFound.
        response.Errors.Add(string.Format(DecodeString("ŸŉɋđH[Yem\u001Cno{\"\u0010v1ÃìëͲëçÎÖйµÝù£Å¯¨¶·¹@:»»6à¦áçÞÍÜÅÉÔÏå¥\u0096½ðú\u008F£Ý¡8738<0¢æÛü", ""), (object) (int) httpResponse.StatusCode, (object) httpResponse.StatusCode));
        response.IsCommunicationError = true;
      }
      Uri uri = new Uri(request.Url);
      if (response.Status == ResponseStatus.SessionExpired)
      {
        Logger.Warn(LogMessage.Format(DecodeString("'>8?ÝÄË\u00AA·¹®¾·§¯¸¨²±\u0091ðâçú\n\vò²³¿ï§modhnTU\\BßÏäæÏÖÕÎüý", "®ì¡¯H¡·g\u001D") + LogFormat.Quote(user.UserName) + DecodeString("\u000B", "\u008A\u00A8ÊºÚÄò£\u009E«¢¢Íä")));
      }
      else if (response.Status == ResponseStatus.Unauthorized)
      {
        // Unauthorized is logged for every path except the single one compared here.
        if (uri.AbsolutePath != DecodeString("6sB\\CY1\u0006>?6\u0005B5\u000Eöá", "Ik(<\u008F}"))
          Logger.Warn(LogMessage.Format(DecodeString(" #\u0098/U¾£¦º¶²¬¥®´®<:|}\u0080ë\u00A0¾äòèþ%Z×ÞéLV07½ê® ¦®¤¨¡·°°5ɺýýÜéùúí\u00B9¦µÇUVX[\\4­ûîd`\u001E\u001C--===", "0E\n`\u0001") + LogFormat.Quote(user.UserName) + DecodeString("\\", "²\u0093èF\u0014Xv.[¼+èþ")));
      }
      else if (response.Status == ResponseStatus.Forbidden)
      {
        Logger.Warn(LogMessage.Format(DecodeString("×¶£¯¨¬}:;9ÊÁ¿ÀÆßÏÚ¾§¡Ý¿\u0095º¿\u0096¤ò¨°¿ÞÆÁ¤¥¼¹À¾éÛºñéËõÖÎ\u008DÂÁ¼®£\u0083øõðóðîæìëêîûâ\u009C\u009A¬®¡¾ÊÈç£ÝìÒ¿í±¼ÇÇÛÖâÞ©¿½ÃÐ \u009Aå¾¦¥¼žÉÌÚ", "ÚÁG´\u0096¬\u001E")));
        // Either branch discards server-sent errors and leaves exactly one localized entry.
        if (QuietPaths.Contains<string>(uri.AbsolutePath))
          response.Errors = new List<string>() { Localizer.GetText(DecodeString("È»­¢@*$úÔ.õß9K¸Ìõ£\t\u0002G!", "ñq²6\u0095"), 0, false) };
        else
          response.Errors = new List<string>() { Localizer.GetText(DecodeString("^muA\u0007uEL*>}\u000E\u0008\u0005\n2\u0014âí÷ëÅÉÍÐï«¥£¬", "\u00AD\u0092\u009C0ï+¯°¹"), 0, false) };
      }
      else if (response.HasErrors())
      {
        // Remaining errors are logged at Info level, joined with a fixed separator.
        Logger.Info(LogMessage.Format(DecodeString("\u0094Þñ±ÚÏ\u0098í¼º@)#\u009B·É\u0094C#\"abc\u008C\u008Eû¨\u0085Ç®°Õ´Ï¸ØÓº\\.\u000E\u000E\u000E}²×Wxu5ëñÛÉ\u0006\u0006\u0006\u0004$%*02ComC%$ý÷øÇÏÄß¿îãà\u00B0Ý", "\u0014èÎª>'GÆCRY\u0088\"Õ;\u009F") + string.Join(DecodeString("ÈÀ", ""), (IEnumerable<string>) response.Errors)));
      }
      return response;
    }

    /// <summary>
    /// This and the next two predicates are identical, each matching a user whose Id equals
    /// _userId.
    /// </summary>
    private bool IsCurrentUser<T>(ClientUser candidate) where T : ResponseBase<T>, new() => candidate.Id == this._userId;

    private bool IsCurrentUserForLogin<T>(ClientUser candidate) where T : ResponseBase<T>, new() => candidate.Id == this._userId;

    private bool IsCurrentUserForRequest<T>(ClientUser candidate) where T : ResponseBase<T>, new() => candidate.Id == this._userId;

    /// <summary>
    /// Restores a stored literal: the first four characters of key are summed into a 16-bit seed,
    /// and each character of value is XORed with (seed + 7 × index) mod 255. For a seed of 300,
    /// index 0 uses mask 45 and index 1 uses 52; because XOR undoes itself, the same key both
    /// encodes and decodes.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
      char seed = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = value.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) seed + (uint) (index * 7)) % (uint) byte.MaxValue);
      return new string(charArray);
    }

    /// <summary>
    /// Defaults to POST against the configured server URL.
    /// </summary>
    public ApiRequest CreateRequest(
      string path)
    {
      return new ApiRequest(this._configuration.ServerUrl, path, RequestMethod.Post);
    }

    public ApiRequest CreateRequest(
      string path,
      RequestMethod method)
    {
      return new ApiRequest(this._configuration.ServerUrl, path, method);
    }

    /// <summary>
    /// Logs a swallowed send failure at Error level with the exception type, request URL and either
    /// the full exception text or, for listed network failures, only the messages.
    /// </summary>
    private void LogException(
      ApiRequest request,
      Exception exception)
    {
      // GetBaseException walks to the innermost exception, so the type checks below see the root
      // cause rather than a wrapper.
      Exception baseException = exception.GetBaseException();
      bool logDetails = true;
      string description = exception.GetType().Name;
      if (baseException is WebException webException)
      {
        description = description + DecodeString("ED$\u001FãÍ÷õøÔßÛÖ®ýî", "/-Î:") + $"{webException.Status}" + DecodeString("\n", "©ã°äüv'ñØñ");
        // For these three statuses only the messages are logged, not the full exception text.
        if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
          logDetails = false;
      }
      if (baseException is IOException ioException)
      {
        description += DecodeString("º³¹¶³·©ð¨é»ªÃß°°±·´ê··½«éªµµ¨±ÒÚßÜó°·¾²·né", "Gä·i+'üå\u000F");
        // Only this one exact message drops the details; any other IOException still logs in full.
        if (ioException.Message == DecodeString("(êêðõÅ\u0087ÚÚ\u009C±¯°¼ÿ\u0082\u008C\u0080\u009A#lcwr\u0006Y\\^b=\"60\u0016\u001C\u001C\u0008õ¨ìùóÊÎÑÍ©¨\u00A0ïü·\u0082\u0094Øch`{y@^XWQf:5(B\n\u001C\u0018\ràè½", "¦¸¬¬\u00B5Þ÷¤¿¸¹Ó¹º½"))
          logDetails = false;
      }
      if (baseException is SocketException socketException)
      {
        description = description + DecodeString("æ³¬¸¿¬À¬", "íÈÃÉÚúüè±") + $"{socketException.SocketErrorCode}" + DecodeString("@", "\u0084 ¼\u0008zi");
        // Aborted, reset and unreachable socket errors likewise log without the full exception
        // text.
        if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
          logDetails = false;
      }
      string message = DecodeString("üÐÑ¬¾´ø\u00AD\u0083\u009C\u0081\u009Ep~1}gEHDO+&>y~1\u0015\u0003\u001F»¨", "ç\u009Fª|3/") + description + DecodeString("\u008E\u0089åÅÒÿì", "ÊxØ\u0086\u0089") + request.Url + DecodeString("àó", "ù¹z\u009Eixú");
      if (logDetails)
      {
        // Interpolating the exception uses ToString, which includes inner exceptions and stack
        // traces.
        message = message + DecodeString("ÍÒÜ²ÝÏ©àç¿\u0092Ý\u0091ÑÜ<", "[$\u000F?KjÕ\u0092Ç") + $"{exception}";
      }
      else
      {
        string text = exception.Message;
        // When the outer and base messages differ, the base message is appended after the outer
        // one.
        if (exception.Message != baseException.Message)
          text = text + DecodeString("ÊÙ", "«÷ÑÓ¬â_°±Ó") + baseException.Message + DecodeString("z", "ßO¡\u0082");
        message = message + DecodeString("÷¤»¼·º\u0081ÑÒ", "ü°²Z¼L]\u009E\u008A\t") + text;
      }
      Logger.Error(LogMessage.Format(message));
    }
  }
}
