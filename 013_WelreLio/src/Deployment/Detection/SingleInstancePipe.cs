/*
 * Lets instances of the program pass messages to one listening instance over a named pipe.
 * StartListening runs a background loop that serves one connection at a time. It reads a message
 * of up to about 5120 characters and passes it to PlayerCoordinator on the UI thread once an
 * AppEnvironment flag becomes true. TryNotifyPresent and TrySendPath write to the same pipe as a
 * client and report whether a listener connected. Both sides share the static pipe name, which
 * switches once to a per-user name when access is denied, and Shutdown ends the loop.
 */
using System;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.____xxxxx_x_xxx___x__x_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Xwt;

namespace WelreLio.Deployment.Detection {
	static class SingleInstancePipe {
		static readonly ILogger logger = LogManager.GetLogger(
			Decode(
				"TokWnBC_\u0016h/#04\u0015\u001A^6\u000Eõ¢ÚêÂàÊÚÍ¡¹", "\u0012Ìã=l\u0015Î"));

		static readonly string defaultPipeName = Decode(
			"AIV\u000Br!\u007Faq[RBNR²ºõ\u00AD\u008F\u0090Õ\u008EÝèô²ìÕ\u008D\u008DÂËa=!(", "$lc0:\u008Ao\n\u009A");

		/// <summary>
		/// Shared by client and server; only UseUserPipeName changes it, from the default to a
		/// per-user name.
		/// </summary>
		static string pipeName = defaultPipeName;

		/// <summary>
		/// Replaced for every connection so that Shutdown can cancel the wait in progress.
		/// </summary>
		static NamedPipeServerStream server = null;
		static CancellationTokenSource cancellation = null;

		static bool stopRequested = false;

		/// <summary>
		/// Upper bound in characters for a sent path and for the server's read loop.
		/// </summary>
		const int maxMessageLength = 5120;
		/// <summary>
		/// Milliseconds the client waits to connect before giving up.
		/// </summary>
		const int connectTimeout = 250;
		
		/// <summary>
		/// Returns false when no listener connects within connectTimeout. On denied access it
		/// switches to the per-user name and retries; the retry cannot recurse again because
		/// UseUserPipeName returns true only the first time.
		/// </summary>
		static bool Send(string message) {
			using (var client = new NamedPipeClientStream(pipeName)) {
				try {
					client.Connect(connectTimeout);
				}
				catch (TimeoutException) {
				}
				catch (UnauthorizedAccessException) {
					// System service will probably create a pipe with same address and no write permissions,
					// So shut it off and recreate
					if (UseUserPipeName()) {
						return Send(message);
					}
				}

				if (client.IsConnected) {
					// The whole message goes out in one UTF-8 write, which the message-mode server
					// reads as one message.
					var bytes = Encoding.UTF8.GetBytes(message);
					client.Write(bytes, 0, bytes.Length);

					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Appends a separator and the current user name only while the default name is in use;
		/// later calls return false and change nothing.
		/// </summary>
		static bool UseUserPipeName() {
			if (pipeName == defaultPipeName) {
				pipeName = defaultPipeName + Decode("L", ".ír\u0084\u0018Ý<") +
				           Environment.UserName;
				logger._x__xxx_xx_______x_xxxx_(MessageFormatter.FormatMessage(
					Decode("ûÆÕ\u00AD\u00ADñ¹³\u0092\u0088\u0086\u0095b~t8oO]Q\u001B,(=2p", "")), 70);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if able to send to pipe correctly.
		/// </summary>
		public static bool TryNotifyPresent() {
			return Send(PipeNames.__x_____x_x_xx____x____ + "Present");
		}
		
		public static bool TrySendPath(string path) {
			// Cut to at most 5120 characters; its UTF-8 form can be longer in bytes.
			return Send(path.Substring(0, Math.Min(path.Length, maxMessageLength)));
		}

		public static void Shutdown() {
			// The flag ends the loop before its next connection; cancelling stops a wait that has
			// already started.
			stopRequested = true;

			if (server != null) {
				cancellation.Cancel();
			}
		}

		public static void StartListening() {
			_xx_x_xx_xx_______xxx.EnableExceptionLogging(
				Task.Run(async () => {//async thread
					// Each pass creates a fresh single-instance message-mode server, serves one
					// client and disposes the server.
					while (!stopRequested) {
						try {
							using (server =
								new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1,
									PipeTransmissionMode.Message)) {
								cancellation = new CancellationTokenSource();

								var connection = server.WaitForConnectionAsync(cancellation.Token);
								await connection;

								if (connection.IsCanceled) {
									break;
								}

								if (connection.IsCompletedSuccessfully) {
									var buffer = new byte[1024];
									var builder = new StringBuilder();
									// Reads 1024-byte chunks until the message is complete or the
									// text reaches maxMessageLength, so a longer message is cut
									// short.
									do {
										int read = server.Read(buffer, 0, 1024);
										builder.Append(Encoding.UTF8.GetString(buffer, 0, read));
									} while (!server.IsMessageComplete &&
									         builder.Length < maxMessageLength);

									var message = builder.ToString();

									if (message != null) {
										// Polls every 100 ms on this background thread, then
										// marshals the call to the UI thread through
										// Application.Invoke.
										while (!AppEnvironment.___x_________x_xxx_xxxx_) {
											Thread.Sleep(100);
										}

										Application.Invoke(
											() => {
												PlayerCoordinator.__xx___x_xxxx_x______x__(message, false);
											}, true);
									}
									
								}
							}
						}
						catch (UnauthorizedAccessException) {
							// System service will probably create a pipe with same address and no write permissions,
							// So shut it off and recreate
							UseUserPipeName();
						}
					}
				})
			);
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, and character i is XORed with
		/// (seed + 7i) % 255.
		/// </summary>
		static string Decode(string text, string key) {
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
