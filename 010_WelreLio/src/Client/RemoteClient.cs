/*
 * Sends requests to the server for one account and turns each HTTP result into a typed Response
 * object. The public entry points either go through session handling or bypass it and call
 * ProcessRequestInternal directly. Session handling checks the authentication token, starts a
 * session when none is stored, and retries when the server replies InvalidSession. The account is
 * looked up again in clientLogic.Accounts at each step. Session and token changes are written both
 * to that in-memory account and to the local database, so later calls see them.
 */
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using Endpoint = WelreLio.Client.Model.Endpoint;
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
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public class RemoteClient
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.RemoteClient");

		/// <summary>
		/// Number of new-session attempts after the first InvalidSession reply; counting the first
		/// send, the target request goes out at most five times.
		/// </summary>
		private const int RETRY_ATTEMPTS = 4;

		/// <summary>
		/// Static, so a handler attached once hears from every RemoteClient; raised with the
		/// affected account when no token is stored or the server rejects it.
		/// </summary>
		public static event EventHandler<LoginRequiredEventArgs> LoginRequired;

		private readonly HttpClient httpClient;
		private readonly PlatformInfo platformInfo;
		private readonly Endpoint endpoint;
		/// <summary>
		/// Guid.Empty when the constructor got no account; every step finds its account by this id
		/// instead of holding the object.
		/// </summary>
		private readonly Guid accountId;
		private readonly ClientLogic clientLogic;
		private readonly IClientDataConnectionManager clientDataConnectionManager;
		/// <summary>
		/// Result of the previous IsServerAvailable call; while it is true the DNS lookup is
		/// skipped.
		/// </summary>
		private bool lastServerAvailable;

		public RemoteClient(HttpClient httpClient, PlatformInfo platformInfo, Endpoint endpoint, ClientLogic clientLogic, IClientDataConnectionManager clientDataConnectionManager, Account account)
		{
			this.httpClient = httpClient;
			this.platformInfo = platformInfo;
			this.endpoint = endpoint;
			this.clientLogic = clientLogic;
			this.clientDataConnectionManager = clientDataConnectionManager;
			accountId = account == null ? Guid.Empty : account.Id;
		}

		public T ProcessRequest<T>(RemoteRequest request) where T : Response<T>, new()
		{
			// Blocks on the task; passing false stops the awaits inside from resuming on the
			// caller's captured context, which the blocked caller could not serve.
			return ProcessRequestWithSessionRetryAsync<T>(request, false).Result;
		}

		public Task<T> ProcessRequestAsync<T>(RemoteRequest request) where T : Response<T>, new()
		{
			return ProcessRequestWithSessionRetryAsync<T>(request, true);
		}

		/// <summary>
		/// Skips the token check and session retry, sending with whatever session id the account
		/// holds at the time.
		/// </summary>
		public T ProcessRequestWithSessionBypass<T>(RemoteRequest request) where T : Response<T>, new()
		{
			return ProcessRequestInternal<T>(request, false).Result;
		}

		public Task<T> ProcessRequestWithSessionBypassAsync<T>(RemoteRequest request) where T : Response<T>, new()
		{
			return ProcessRequestInternal<T>(request, true);
		}
		
		private async Task<T> ProcessRequestWithSessionRetryAsync<T>(RemoteRequest request, bool continueOnCapturedContext) where T : Response<T>, new()
		{
			var account = clientLogic.Accounts.SingleOrDefault(a => a.Id == accountId);

			// Without a token no session can be started, so the call fails locally and asks for a
			// login without contacting the server.
			if (account.AuthenticationTokenId == Guid.Empty)
			{
				var authResponse = new T();
				authResponse.Status = ResponseStatus.Failure;
				authResponse.Errors.Add("No authentication token");
				LoginRequired?.Invoke(this, new LoginRequiredEventArgs(account));
				return authResponse;
			}

			if (account.SessionId != null)
			{

				var response = await ProcessRequestInternal<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
				// Each pass that still sees InvalidSession clears the session and starts a new
				// one. Example: if the first send and the first retry reply InvalidSession and the
				// second retry succeeds, the loop breaks at tries 3 and returns that success; if
				// all replies are InvalidSession, the fourth retry's reply is returned as is.
				for (int tries = 1; tries <= RETRY_ATTEMPTS; tries++)
				{
					if (response.Status != ResponseStatus.InvalidSession)
					{
						break;
					}

					// Clearing first means that a failed session start leaves no rejected id
					// stored on the account.
					SetSessionId(null);
					logger.Info(LogMessage.Create($"Attempt {tries} of {RETRY_ATTEMPTS} to establish new session ({account.UserId.ToShortGuid()})"));
					response = await GetNewSessionThenProcessRequest<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
				}
				return response;
			}

			return await GetNewSessionThenProcessRequest<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
		}

		private async Task<T> GetNewSessionThenProcessRequest<T>(RemoteRequest request, bool continueOnCapturedContext) where T : Response<T>, new()
		{
			var account = clientLogic.Accounts.SingleOrDefault(a => a.Id == accountId);
			// ProcessRequestInternal attaches the account's current session id; on both paths into
			// this method it is null, so Guid.Empty is sent.
			var sessionRequest = CreateRequest("ServerLogic/StartNewSession").WithParameter("authenticationTokenId", account.AuthenticationTokenId);
			var sessionResponse = await ProcessRequestInternal<NewSessionResponse>(sessionRequest, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);

			if (sessionResponse.IsSuccess())
			{
				// Saved before the retry because ProcessRequestInternal takes the session id from
				// the account and overwrites request.SessionId.
				SetSessionId(sessionResponse.SessionId);
				request.SessionId = sessionResponse.SessionId;
				return await ProcessRequestInternal<T>(request, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
			}

			// A rejected token is wiped from memory and storage, so later calls stop at the token
			// check instead of reaching the server.
			if (sessionResponse.Status == ResponseStatus.InvalidAuthenticationToken)
			{
				account.AuthenticationTokenId = Guid.Empty;
				account.IsAuthenticated = false;
				using (var connection = clientDataConnectionManager.GetConnection())
				{
					var dbAccount = connection.Get<Account>(account.Id);
					dbAccount.AuthenticationTokenId = Guid.Empty;
					dbAccount.IsAuthenticated = false;
					connection.Update(dbAccount);
					connection.SaveChanges();
				}

				LoginRequired?.Invoke(this, new LoginRequiredEventArgs(account));

				var invalidTokenResponse = new T();
				invalidTokenResponse.Status = ResponseStatus.InvalidAuthenticationToken;
				return invalidTokenResponse;
			}

			// Any other failure of the session request is passed on as the caller's response type.
			return sessionResponse.ConvertTo<T>();
		}

		private void SetSessionId(Guid? sessionId)
		{
			var account = clientLogic.Accounts.SingleOrDefault(a => a.Id == accountId);
			account.SessionId = sessionId;
			using (var connection = clientDataConnectionManager.GetConnection())
			{
				var dbAccount = connection.Get<Account>(account.Id);
				dbAccount.SessionId = sessionId;
				connection.Update(dbAccount);
				connection.SaveChanges();
			}
		}

		/// <summary>
		/// True only when IsAvailable answers HTTP 200; any exception, including a failed DNS
		/// lookup, is logged and gives false.
		/// </summary>
		public bool IsServerAvailable()
		{
			var serverAvailable = false;
			try
			{
				if (lastServerAvailable == false)
				{
					//be sure that we can find the server using DNS
					Dns.GetHostEntry(WelreLio.Core.Utils.GetDomain(endpoint.Value));
				}

				//now see if we can make a basic Get request successfully
				var checkRequest = CreateRequest("ServerLogic/IsAvailable");
				// Only the URL of the built request is used, so this GET carries no signed header
				// or body.
				serverAvailable = httpClient.GetAsync(checkRequest.Url).Result.StatusCode == HttpStatusCode.OK;
			}
			catch (Exception e)
			{
				logger.Info(LogMessage.Create("Server unavailable due to exception " + e));
			}

			lastServerAvailable = serverAvailable;
			return serverAvailable;
		}

		/// <summary>
		/// Compared with the URL's AbsolutePath, hence the leading slash; these paths get the
		/// longer time-difference message and all others get the short one.
		/// </summary>
		private static readonly string[] VERBOSE_TIME_ERROR_PATHS =
		{
			"/ServerLogic/GetSyncEligibility",
			"/ServerLogic/GetBrainAccess"
		};

		/// <summary>
		/// Sends once with no retry and returns a response object in every case. Exceptions,
		/// non-success status codes and server-reported statuses all become fields of T.
		/// </summary>
		private async Task<T> ProcessRequestInternal<T>(RemoteRequest request, bool continueOnCapturedContext) where T : Response<T>, new()
		{
			var account = clientLogic.Accounts.SingleOrDefault(a => a.Id == accountId);

			// The account's session id always replaces what the caller set; Guid.Empty when there
			// is no account or no session.
			request.SessionId = account?.SessionId ?? Guid.Empty;

			HttpResponseMessage httpResponse = null;
			try
			{
				// Downloads are plain GETs with parameters in the query string; every other type
				// is a signed POST built by RemoteRequest.
				if (request.RequestType == RemoteRequestType.Download)
				{
					httpResponse = await httpClient.GetAsync(request.Url).ConfigureAwait(continueOnCapturedContext);
				}
				else
				{
					var httpRequest = await request.GetHttpRequestMessageAsync(platformInfo, continueOnCapturedContext).ConfigureAwait(continueOnCapturedContext);
					httpResponse = await httpClient.SendAsync(httpRequest).ConfigureAwait(continueOnCapturedContext);
				}
			}
			catch (Exception e)
			{
				LogRequestException(request, e);
			}

			// Null only when the send threw (already logged); the caller gets a Failed response
			// naming the host.
			if (httpResponse is null)
			{
				var uri = new Uri(request.Url);
				var errorResponse = new T();
				errorResponse.Errors.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Message.CouldNotConnect", uri.Host));
				errorResponse.Failed = true;
				return errorResponse;
			}

			T responseObject;
			if (httpResponse.IsSuccessStatusCode)
			{
				// For downloads and blob reads, a JSON content type means a response object was
				// sent; otherwise the raw body stream is handed to AddData.
				if (request.RequestType == RemoteRequestType.Download || typeof(T) == typeof(BlobReadResponse))
				{
					if (httpResponse.Content.Headers.ContentType?.MediaType == "application/json")
					{
						responseObject = JsonConvert.DeserializeObject<T>(await httpResponse.Content.ReadAsStringAsync());
					}
					else
					{
						responseObject = new T();
						var stream = await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
						responseObject.AddData(stream);
					}
				}
				else
				{
					var responseString = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext);
					responseObject = JsonConvert.DeserializeObject<T>(responseString);
				}
			}
			else
			{
				// Example: a 503 reply becomes a Failed response with the error "HTTP Response -
				// 503 - ServiceUnavailable"; authentication responses also get CouldNotConnect.
				responseObject = new T();
				if (responseObject is AuthenticationResponse authenticationResponse)
				{
					authenticationResponse.FailureReason = LoginFailureReason.CouldNotConnect;
				}

				responseObject.Errors.Add($"HTTP Response - {(int) httpResponse.StatusCode} - {httpResponse.StatusCode}");
				responseObject.Failed = true;
			}

			var uriRequestUrl = new Uri(request.Url);
			if (responseObject.Status == ResponseStatus.InvalidSession)
			{
				logger.Info(LogMessage.Create("New session required (" + account.UserId.ToShortGuid() + ")"));
			}
			else if (responseObject.Status == ResponseStatus.InvalidAuthenticationToken)
			{
				if (uriRequestUrl.AbsolutePath != "/ServerLogic/Auth")
				{
					logger.Info(LogMessage.Create("Invalid authentication token (" + account.UserId.ToShortGuid() + ")"));
				}
			}
			else if (responseObject.Status == ResponseStatus.TimeDifferenceTooGreat)
			{
				logger.Info(LogMessage.Create("Time too different"));
				// The server's errors are replaced, not extended, by one localized message.
				if (VERBOSE_TIME_ERROR_PATHS.Contains(uriRequestUrl.AbsolutePath))
				{
					responseObject.Errors = new List<string> {global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Sync.Error.TimeDifference")};
				}
				else
				{
					responseObject.Errors = new List<string> {global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Sync.Error.TimeDifferenceShort")};
				}
			}
			else if (responseObject.HasErrors())
			{
				logger.Error(LogMessage.Create("Errors returned from HTTP RunRequest:\n\t" + string.Join("\n\t", responseObject.Errors)));
			}

			return responseObject;
		}

		public RemoteRequest CreateRequest(string resource)
		{
			return new RemoteRequest(endpoint.Value, resource, RemoteRequestType.Post);
		}

		public RemoteRequest CreateRequest(string resource, RemoteRequestType requestType)
		{
			return new RemoteRequest(endpoint.Value, resource, requestType);
		}

		/// <summary>
		/// Logs at Warn level. Transient network failures are logged by message only:
		/// name-resolution, connect or receive failures, a closed transport connection, and
		/// aborted, reset or unreachable sockets. Any other exception is logged in full.
		/// </summary>
		private void LogRequestException(RemoteRequest request, Exception exception)
		{
			// Classification uses the innermost exception, so errors wrapped by HttpClient are
			// judged by their underlying cause.
			var innerException = exception.GetBaseException();

			var terminalError = true;
			var errorType = exception.GetType().Name;
			if (innerException is WebException webException)
			{
				errorType += $" (WebException: {webException.Status})";
				if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.ReceiveFailure)
				{
					terminalError = false;
				}
			}

			if (innerException is IOException ioException)
			{
				errorType += " (IOException)";
				if (ioException.Message == "Unable to read data from the transport connection: The connection was closed.")
				{
					terminalError = false;
				}
			}

			if (innerException is SocketException socketException)
			{
				errorType += $" (SocketException: {socketException.SocketErrorCode})";
				if (socketException.SocketErrorCode == SocketError.ConnectionAborted || socketException.SocketErrorCode == SocketError.ConnectionReset || socketException.SocketErrorCode == SocketError.NetworkUnreachable)
				{
					terminalError = false;
				}
			}

			var message = "Remote request exception. Type: " + errorType + ", Url: " + request.Url + ", ";
			if (terminalError)
			{
				message += $"Exception: {exception}";
			}
			else
			{
				var description = exception.Message;
				// The inner message is added only when it differs from the outer one.
				if (exception.Message != innerException.Message)
				{
					description += $" ({innerException.Message})";
				}

				message += "Message: " + description;
			}

			logger.Warn(LogMessage.Create(message));
		}
	}
}
