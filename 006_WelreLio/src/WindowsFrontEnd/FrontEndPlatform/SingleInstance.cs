/*
 * Lets a second launch pass its arguments to the instance already running, over a named pipe whose
 * name, _pipeName, both sides share. SendMessage is the client side: it connects within 250 ms,
 * writes the text as UTF-8, and returns false when no server answered. StartListening runs the
 * server loop on a background task, serving one client at a time, and passes each message to
 * LaunchUrl on the UI thread once startup has finished. After an access denial, either side
 * switches once to a per-user pipe name. Stop ends the loop.
 */
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using Xwt;
using LogText = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform;
internal static class SingleInstance
{
	private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger("Q^\u0084w'5ñ`\u0089T");

	private static readonly string BasePipeName = Decode("uuz\u0017\u001EU\u000BuewnnRFFNá±£¬ù\u009AÉ\u009C\u0080Þðù±¹Öß\u0094ÆÌ4", "*¿q´\u0080jM0\\Ð");
	private static string _pipeName = BasePipeName;

	private static NamedPipeServerStream _pipeServer = null;
	private static CancellationTokenSource _cancellation = null;

	private const int MaxMessageLength = 5120;
	private const int ConnectTimeout = 250;

	private static bool _stopRequested;

	private static bool SendMessage(string message)
	{
		using NamedPipeClientStream namedPipeClientStream = new NamedPipeClientStream(_pipeName);
		try
		{
			// A timeout means nothing is listening. The stream stays unconnected, so false is
			// returned below.
			namedPipeClientStream.Connect(ConnectTimeout);
		}
		catch (TimeoutException)
		{
		}
		catch (UnauthorizedAccessException)
		{
			// Retries at most once, because UseUserPipeName returns false after its first switch.
			// A second denial falls through to the unconnected result.
			if (UseUserPipeName())
			{
				return SendMessage(message);
			}
		}

		if (namedPipeClientStream.IsConnected)
		{
			var bytes = Encoding.UTF8.GetBytes(message);
			namedPipeClientStream.Write(bytes, 0, bytes.Length);
			return true;
		}

		return false;
	}

	private static bool UseUserPipeName()
	{
		if (_pipeName == BasePipeName)
		{
			_pipeName = BasePipeName + Decode("-", "»\u007F.\t5\u000C¢\u0086^Ü\u0095¼»¯Ò") + System.Environment.UserName;
			Logger._____x_x___x_xxxxx_x_x_x(LogText.__x_xx_xx_xxx_x_xxxx_x_x("", Array.Empty<object>()), 80);
			return true;
		}

		return false;
	}

	public static bool NotifyRunningInstance()
	{
		return SendMessage(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.BrainCommandScheme + "Present");
	}

	public static bool SendArguments(string arguments)
	{
		// Truncates to 5120 characters to match the server's read limit, although the UTF-8 byte
		// count can still be larger.
		return SendMessage(arguments.Substring(0, Math.Min(arguments.Length, MaxMessageLength)));
	}

	public static void Stop()
	{
		_stopRequested = true;
		if (_pipeServer != null)
		{
			_cancellation.Cancel();
		}
	}

	public static void StartListening()
	{
		WelreLio.TaskLogging.EnableExceptionLogging(Task.Run(async delegate
		{
			while (!_stopRequested)
			{
				try
				{
					// Only one server instance is allowed, and it is disposed after each message.
					// Clients are therefore served one after another, and each pass of the loop
					// recreates the pipe.
					using (_pipeServer = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Message))
					{
						_cancellation = new CancellationTokenSource();
						var task = _pipeServer.WaitForConnectionAsync(_cancellation.Token);
						await task;
						if (task.IsCanceled)
						{
							break;
						}

						if (task.Status == TaskStatus.RanToCompletion)
						{
							byte[] buffer = new byte[1024];
							var messageBuilder = new StringBuilder();
							do
							{
								// In message mode, IsMessageComplete marks the end of one client
								// write. Reading stops there or once 5120 characters have been
								// collected.
								var bytesRead = _pipeServer.Read(buffer, 0, 1024);
								messageBuilder.Append(Encoding.UTF8.GetString(buffer, 0, bytesRead));
							} while (!_pipeServer.IsMessageComplete && messageBuilder.Length < MaxMessageLength);

							string message = messageBuilder.ToString();
							if (message != null)
							{
								// A message that arrives during startup is held here, polling
								// every 100 ms on the background thread, until the application is
								// ready.
								while (!WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.StartupFinished)
								{
									Thread.Sleep(100);
								}

								Xwt.Application.Invoke(() => { WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.LaunchUrl(message, false); }, true);
							}
						}
					}
				}
				catch (UnauthorizedAccessException)
				{
					UseUserPipeName();
				}
			}
		}));
	}

	private static string Decode(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
