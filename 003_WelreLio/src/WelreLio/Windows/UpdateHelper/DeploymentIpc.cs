/*
 * Carries a single "done" signal between update-helper processes over a named pipe whose fixed
 * name both sides share. StartListening runs a one-shot server on a background task and calls back
 * when the message arrives. NotifyHelperDone is the client that sends it, and does nothing if no
 * server is waiting.
 */
using System;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio.Windows.UpdateHelper
{
    internal sealed class DeploymentIpc
    {
        private const string PIPE_NAME = "A4675950-6502-457B-B612-6DEDC8F02397";

        public static void NotifyHelperDone()
        {
            using (var pipe = new NamedPipeClientStream(PIPE_NAME))
            {
                bool timedOut = false;

                try
                {
                    // Waits at most 500 ms for a server; a timeout counts as nobody listening, so
                    // the message is dropped instead of blocking.
                    pipe.Connect(500);
                }
                catch (TimeoutException)
                {
                    // no app is listening
                    timedOut = true;
                }

                if (!timedOut)
                {
                    var message = Encoding.UTF8.GetBytes("done");
                    pipe.Write(message, 0, message.Length);
                }
            }
        }

        public static void StartListening(Action completed)
        {
            Task.Run(() =>
            {
                using (var namedPipeServer = new NamedPipeServerStream(PIPE_NAME, PipeDirection.InOut, 1, PipeTransmissionMode.Message))
                {
                    // Only one client is accepted; after one message the stream is disposed, and
                    // later signals find no listener.
                    namedPipeServer.WaitForConnection();

                    int bytesRead;
                    var buffer = new byte[1024];
                    StringBuilder fullMessage = new StringBuilder();

                    do
                    {
                        bytesRead = namedPipeServer.Read(buffer, 0, 1024);
                        fullMessage.Append(Encoding.UTF8.GetString(buffer, 0, bytesRead));
                    } while (!namedPipeServer.IsMessageComplete);

                    if (fullMessage.ToString() == "done")
                    {
                        // The callback runs on this background task, not on the UI thread.
                        completed();
                    }
                }
            });
        }
    }
}
