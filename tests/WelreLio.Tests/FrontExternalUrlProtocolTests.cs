using System;
using System.Collections.Generic;
using System.IO;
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

        // The app's own scheme (005 ResourceUrlProtocol): a request is answered from the embedded-resource server
        // (015 Desktop/EmbeddedResources.2.cs) or the load fails with no response handed on. The server's scheme is
        // hidden text (empty as given), so no address is served here and the failure is what a load gives.
        [Fact]
        public void ResourceRequestTheAppCannotServeFailsTheLoad()
        {
            var protocol = (LorroTo.ResourceUrlProtocol)Activator.CreateInstance(typeof(LorroTo.ResourceUrlProtocol), new object[] { (nint)0 });
            var client = new RecordingProtocolClient();
            var missing = new Uri(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid() + ".html"));
            typeof(Foundation.NSUrlProtocol).GetProperty("Request").SetValue(protocol, new Foundation.NSUrlRequest(new Foundation.NSUrl(missing.AbsoluteUri)));
            typeof(Foundation.NSUrlProtocol).GetProperty("Client").SetValue(protocol, client);

            protocol.StartLoading();

            Assert.Equal(new[] { "FailedWithError" }, client.Calls);
        }

        sealed class RecordingProtocolClient : Foundation.NSObject, Foundation.INSUrlProtocolClient
        {
            public List<string> Calls { get; } = new List<string>();

            public void ReceivedResponse(Foundation.NSUrlProtocol protocol, Foundation.NSUrlResponse response, Foundation.NSUrlCacheStoragePolicy policy) => Calls.Add("ReceivedResponse");
            public void DataLoaded(Foundation.NSUrlProtocol protocol, Foundation.NSData data) => Calls.Add("DataLoaded");
            public void FinishedLoading(Foundation.NSUrlProtocol protocol) => Calls.Add("FinishedLoading");
            public void FailedWithError(Foundation.NSUrlProtocol protocol, Foundation.NSError error) => Calls.Add("FailedWithError");
        }
    }
}
