using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ixlerio.Typography;
using Ixlerio._xx_x_xx____x_xxxx___x_;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Loopback server")]
    public class IxlerioTypographyFontsTests
    {
        // A family that is neither installed nor downloading is fetched as an archive from the fonts
        // address (here a listener on this machine), unpacked into its folder under the fonts folder,
        // the archive deleted, and FontsChanged raised for a family (not a fallback).
        [Fact]
        public async Task EnsureFont_DownloadsAndUnpacksTheFamilysArchive()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var archive = new MemoryStream();
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
            {
                using var writer = new StreamWriter(zip.CreateEntry("readme.txt").Open());
                writer.Write("font");
            }
            Task serve = Task.Run(async () =>
            {
                HttpListenerContext context = await listener.GetContextAsync();
                context.Response.OutputStream.Write(archive.ToArray());
                context.Response.Close();
            });
            string fontsFolder = Path.Combine(Path.GetTempPath(), "fonts-" + Guid.NewGuid().ToString("N"));
            AppPaths.FontsFolder = fontsFolder;
            AppPaths.FontsUrl = "http://127.0.0.1:" + port + "/";
            var downloaded = new TaskCompletionSource<BooleanEventArgs>();
            FontLibrary.Instance.FontsChanged += (sender, e) => downloaded.TrySetResult(e);

            FontLibrary.EnsureFontFamily("Test Family 7");

            Assert.True(FontLibrary.IsAvailableOrPending("Test Family 7"));
            BooleanEventArgs args = await downloaded.Task.WaitAsync(TimeSpan.FromSeconds(20));
            await serve;
            Assert.False(args.Value);
            string familyFolder = Path.Combine(fontsFolder, "Test_Family_7");
            Assert.Equal("font", File.ReadAllText(Path.Combine(familyFolder, "readme.txt")));
            Assert.Single(Directory.GetFiles(familyFolder));
            Assert.False(FontLibrary.IsAvailableOrPending("Test Family 7"));
            Directory.Delete(fontsFolder, true);
        }
    }
}
