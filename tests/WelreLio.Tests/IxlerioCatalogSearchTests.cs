using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ixlerio.Catalogs;
using Ixlerio.Features;
using Ixlerio.Tables;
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

        // A negative border index takes a column's border out; with no colour and no border left the
        // styling is empty.
        [Fact]
        public void TableStyling_NegativeBorderRemovesTheColumnsBorder()
        {
            var styling = new TableStyling();
            styling.SetColumnBorder(2, 3);
            Assert.False(styling.IsEmpty);
            Assert.Equal(3, styling.GetColumnBorder(2));

            styling.SetColumnBorder(2, -1);

            Assert.Equal(-1, styling.GetColumnBorder(2));
            Assert.True(styling.IsEmpty);
        }

        // The table colours keep a value per column the same way: a negative value removes it.
        [Fact]
        public void TableColors_NegativeValueRemovesTheColumnsValue()
        {
            var colors = new TableColors();
            colors.SetColumnValue(0, 1);
            colors.SetColumnValue(0, -5);

            Assert.Equal(-1, colors.GetColumnValue(0));
            Assert.True(colors.IsEmpty);
        }
    
        // The table format reads a column value it does not hold as -1.
        [Fact]
        public void TableFormat_ReadsAMissingColumnValueAsMinusOne()
        {
            var format = new TableFormat();
            format.SetColumnValue(3, 0);

            Assert.Equal(0, format.GetColumnValue(3));
            Assert.Equal(-1, format.GetColumnValue(4));
        }
    }
}
