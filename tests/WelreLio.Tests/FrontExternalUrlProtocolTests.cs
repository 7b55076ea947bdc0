using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Loopback server")]
    public class FrontExternalUrlProtocolTests
    {
        // The macOS front end's proxy for external pages (005 ExternalUrlProtocol): the page is requested
        // (OpenResponse) and handed on in chunks (ReadChunk) until the response is exhausted. Served here on loopback.
        [Fact]
        public void ExternalPageIsReadInChunksUntilExhausted()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/page/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var serve = Task.Run(() =>
            {
                var context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes("<html>external</html>");
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            var protocol = (LorroTo.ExternalUrlProtocol)Activator.CreateInstance(typeof(LorroTo.ExternalUrlProtocol), new object[] { IntPtr.Zero });
            typeof(LorroTo.ExternalUrlProtocol).GetMethod("OpenResponse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(protocol, new object[] { url });
            serve.Wait(TimeSpan.FromSeconds(10));

            var builder = new StringBuilder();
            byte[] chunk;
            while ((chunk = protocol.ReadChunk()) != null)
                builder.Append(Encoding.UTF8.GetString(chunk));

            Assert.Equal("<html>external</html>", builder.ToString());
        }
    }
}
