/*
 * Passes text between processes over a named pipe, with IsInstancePresent and
 * OpenInExistingInstance as the client side. SendMessage connects with a short timeout and writes
 * UTF-8 bytes. StartServer runs a background loop that accepts one client at a time, reads one
 * message and hands it to ShellCommands.HandleCommandLine on the UI thread once AppHost is
 * initialized. Client and server share pipeName, which switches once from the base name to a
 * per-user name after an access-denied error. stopRequested and cancellationSource let StopServer
 * end the loop.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.Desktop.Interop;

internal static class PipeFileOpener
{
    private static readonly ILogger log
        = LogFactory.GetLogger(Decode(
            "\u000E\t\r-\u0004\u001Cíå¼ÎÉÉÊÚË°ä\u0090¨¯È¤\u0084\u0098Ko}hzT", "4\u008EPGÀÖµO0"));
    /// <summary>
    /// 5 × 1024 = 5120 characters: the limit on outgoing messages and the length at which the
    /// server stops reading.
    /// </summary>
    private const int MAX_IpcMsgLength = 5 * 1024;

    /// <summary>
    /// On timeout the client stays unconnected and SendMessage returns false.
    /// </summary>
    private const int ConnectTimeoutMs = 250;
    private static readonly string BrainInstancePipeName = Decode(
        "p~G\u0018\u0003^\u000Er`lcQ_]CIäº¾£Ä\u0091Ì\u009B\u0085¥ýæ¼\u0082ÓØ\u0091Í69",
        "");
    /// <summary>
    /// Starts at the base name and changes only through SwitchToUserPipeName.
    /// </summary>
    private static string pipeName = BrainInstancePipeName;
    private static NamedPipeServerStream pipeServer = null;
    private static CancellationTokenSource cancellationSource = null;
    private static bool stopRequested;

    /// <summary>
    /// Returns true only when a connection was made and the whole message was written.
    /// </summary>
    private static bool SendMessage(string message)
    {
        using (var namedPipeClient = new NamedPipeClientStream(pipeName))
        {
            try
            {
                namedPipeClient.Connect(ConnectTimeoutMs);
            }
            catch (TimeoutException)
            {
            }
            catch (UnauthorizedAccessException)
            {
                // SwitchToUserPipeName succeeds only while the base name is in use, so the retry
                // happens at most once and a second denial returns false.
                if (SwitchToUserPipeName())
                    return SendMessage(message);
            }

            if (namedPipeClient.IsConnected)
            {
                var messageBytes = System.Text.Encoding.UTF8.GetBytes(message);
                namedPipeClient.Write(messageBytes, 0, messageBytes.Length);
                return true;
            }
        }

        return false;
    }

    private static bool SwitchToUserPipeName()
    {
        if (pipeName == BrainInstancePipeName)
        {
            // Appending the user name gives each user a separate pipe.
            pipeName = (BrainInstancePipeName + Decode("â", "·ÞdÂb}") +
                        Environment.UserName);
            log.Information(LogText.Format(Decode(
                    "", "Ký4R]{ß"))
            );
            return true;
        }

        return false;
    }

    public static bool IsInstancePresent()
    {
        // True means some server accepted a connection within 250 ms.
        return SendMessage(
            AppConstants.IpcMessagePrefix + "Present");
    }

    public static bool OpenInExistingInstance(string message)
    {
        // Longer messages are cut to the first 5120 characters, e.g. 6000 characters send 5120.
        return SendMessage(message.Substring(0, Math.Min(message.Length, MAX_IpcMsgLength)));
    }
        
    public static void StopServer()
    {
        // The flag is checked before each new pipe instance is created; cancelling interrupts a
        // wait already pending.
        stopRequested = true;
        if (pipeServer != null)
        {
            cancellationSource.Cancel();
        }
    }

    public static void StartServer()
    {
        ErrorReporting.EnableExceptionLogging(Task.Run(async () =>
        {
            while (!stopRequested)
                try
                {
                    // One instance at a time in message mode, so IsMessageComplete marks the end
                    // of each client write; disposal frees the name before the next iteration
                    // recreates the server.
                    using (pipeServer = new NamedPipeServerStream(pipeName,
                               PipeDirection.InOut,
                               1, PipeTransmissionMode.Message))
                    {
                        cancellationSource
                            = new CancellationTokenSource();
                        var connectedOrCanceled = pipeServer.WaitForConnectionAsync(cancellationSource.Token);

                        // Wait for a client to connect
                        await connectedOrCanceled;
                        if (connectedOrCanceled.IsCanceled)
                        {
                            break;
                        }

                        if (connectedOrCanceled.IsCompletedSuccessfully)
                        {
                            // Reads 1024-byte chunks until the message ends or at least 5120
                            // characters have been gathered.
                            var buffer = new byte[1024];
                            var messageBuilder = new System.Text.StringBuilder();

                            do
                            {
                                var bytesRead = pipeServer.Read(buffer, 0, 1024);
                                messageBuilder.Append(System.Text.Encoding.UTF8.GetString(buffer, 0, bytesRead));
                            } while (!pipeServer.IsMessageComplete &&
                                     messageBuilder.Length < MAX_IpcMsgLength);

                            var message = messageBuilder.ToString();
                            if (message != null)
                            {
                                // Polls on this background thread so that no command is handled
                                // before AppHost is initialized.
                                while (!AppHost.IsInitialized)
                                {
                                    Thread.Sleep(100);
                                }

                                // Application.Invoke moves handling onto the Xwt UI thread.
                                Application.Invoke(() => { ShellCommands.HandleCommandLine(message, false); }, true);
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // The loop then retries under the per-user name.
                    SwitchToUserPipeName();
                }
        }));
    }

    private static string Decode(string s, string key)
    {
        char k = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = s.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((k + (i * 7)) % 255));
        }

        return new string(chars);
    }
}
