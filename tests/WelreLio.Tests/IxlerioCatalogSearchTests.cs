using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ixlerio.Catalogs;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Loopback server")]
    public class IxlerioCatalogSearchTests
    {
        // A catalog not loaded yet is downloaded from the server the settings name (here a listener on
        // this machine), split in lines; only the lines that hold the filter (any case) are results.
        [Fact]
        public async Task SearchAsync_LoadsTheCatalogFromTheServerAndKeepsTheLinesThatMatch()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task serve = Task.Run(async () =>
            {
                HttpListenerContext context = await listener.GetContextAsync();
                byte[] body = Encoding.UTF8.GetBytes("alpha\nBeta\ngamma\nalphabet");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            ServerSettings.BaseUrl = "http://127.0.0.1:" + port + "/";

            CatalogSearch.SearchPage page = await CatalogSearch.SearchAsync(CatalogKind.Set4, "ALPHA", false, null, "", 0);
            await serve;

            Assert.Equal(new[] { "alpha", "alphabet" }, page.Items);
            Assert.Equal(2, page.TotalCount);
            Assert.Equal("alphabet", page.GetItemForIndex(3));
            Assert.Null(page.GetItemForIndex(6));
        }
    }
}
