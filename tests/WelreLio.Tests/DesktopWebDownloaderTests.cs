using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Loopback server")]
    public class DesktopWebDownloaderTests
    {
        // 015 Desktop/Web/WebDownloader: a file is copied from the response in chunks while the whole percent reached is
        // reported each time it changes (a server that sends its length); served here on loopback.
        [Fact]
        public async Task DownloadFileAsync_WritesTheBodyAndReportsEachNewPercent()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/file/";
            byte[] body = new byte[81920];
            new Random(7).NextBytes(body);
            using var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var serve = Task.Run(() =>
            {
                var context = listener.GetContext();
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            string path = Path.Combine(Path.GetTempPath(), "desk8-download-" + Guid.NewGuid().ToString("N"));
            var percents = new List<int>();
            try
            {
                await WelreLio.Desktop.Web.WebDownloader.DownloadFileAsync(url, path, percent => percents.Add(percent));
                await serve;

                Assert.Equal(body, File.ReadAllBytes(path));
                Assert.NotEmpty(percents);
                Assert.Equal(100, percents[percents.Count - 1]);
                for (int i = 1; i < percents.Count; i++)
                    Assert.True(percents[i] > percents[i - 1]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
