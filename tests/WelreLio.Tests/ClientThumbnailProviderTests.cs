using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using TinyIoC;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Thumbnails;
using WelreLio.Data.Sqlite;
using Xunit;

namespace WelreLio.Tests
{
    // The thumbnail provider (010 Client/ThumbnailProvider.cs) as the client's registration registers it, on the services the
    // core and client registrations register, with a brain database and the client meta database in a temp folder: a web
    // attachment's request handed to the registered core queue gets the title of the page served on loopback as the
    // attachment's name; its favicon addresses are hidden text (no scheme as given), so no icon is found and the host is
    // marked as having none.
    [Collection("Spelling languages")] // CoreSettings takes its default language from Ixlerio.SpellChecker.Dictionaries
    public class ClientThumbnailProviderTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-thumbnails-").FullName;
        readonly Guid brainId = Guid.NewGuid(), userId = Guid.NewGuid(), thoughtId = Guid.NewGuid();
        readonly TinyIoCContainer container = new TinyIoCContainer();
        readonly HttpListener listener = new HttpListener();
        readonly string url;

        public ClientThumbnailProviderTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/page/";

            Directory.CreateDirectory(Path.Combine(directory, "MetaDB"));
            using (var sqlite = new SqliteConnection("Data Source=" + Path.Combine(directory, "MetaDB", "WelreLioMeta.db")))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText =
                    "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" +
                    "INSERT INTO BrainAccessEntries VALUES ($e, $u, $b, 3);";
                cmd.Parameters.AddWithValue("$e", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$b", brainId.ToString());
                cmd.Parameters.AddWithValue("$u", userId.ToString());
                cmd.ExecuteNonQuery();
            }
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }

            CoreRegistration.RegisterServices(container, new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = directory, ShortRootFolder = Path.Combine(directory, "short") });
            container.Register(WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.Create("app", new Version(1, 0),
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.Macos,
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Gui, new Version(14, 0), "macOS", false));
            container.Register(new CoreConfiguration { ApplicationDataDirectory = directory, BrainDataDirectory = Path.Combine(directory, "Brains") });
            // as the client registration (015 DesktopServiceRegistrar.cs) registers them
            container.Register<WelreLio.Core.Services.ICoreBlobStore, WelreLio.Core.Storage.Local.CoreBlobStore>().AsSingleton();
            container.Register<WelreLio.Core.IO.IBrainFilePathResolverFactory, WelreLio.Core.IO.BrainFilePathResolverFactory>().AsSingleton();
            container.Register<WelreLio.Client.Data.IClientDataConnectionManager, WelreLio.Client.Data.SqliteClientDataConnectionManager>().AsSingleton();
            container.Register<WelreLio.Core.Data.IBrainDataConnectionManager, SqliteBrainDataConnectionManager>().AsSingleton();
            container.Register<IBrainAccessEntryProvider, BrainAccessEntryProvider>().AsSingleton();
            // as the client's own registration (010 BrainClientRegistration.cs) registers it
            container.Register<ThumbnailProvider>().AsSingleton();

            ((SqliteBrainDataConnectionManager)container.Resolve<WelreLio.Core.Data.IBrainDataConnectionManager>()).CreateDatabase(new BrainDescriptor { Id = brainId });
            listener.Prefixes.Add(url);
            listener.Start();
        }

        public void Dispose()
        {
            listener.Close();
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        void Serve(string page)
        {
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    var body = Encoding.UTF8.GetBytes(page);
                    context.Response.ContentType = "text/html; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        Attachment AddWebAttachment()
        {
            var attachment = new Attachment(brainId, thoughtId, Attachment.SourceKind.Thought, url, url, 0, null, AttachmentType.WebLink);
            using var context = container.Resolve<WelreLio.Core.Data.IBrainDataConnectionManager>().CreateContext(new BrainDescriptor { Id = brainId });
            context.Add(attachment);
            context.SaveChanges();
            return attachment;
        }

        Attachment Find(Guid id)
        {
            using var context = container.Resolve<WelreLio.Core.Data.IBrainDataConnectionManager>().CreateContext(new BrainDescriptor { Id = brainId });
            return context.Set<Attachment>().AsNoTracking().Single(attachment => attachment.Id == id);
        }

        string Request(Attachment attachment)
        {
            container.Resolve<ThumbnailProvider>();
            var brain = new ExtendedBrainInfo(new WelreLio.Core.Brains.BrainHeader { Id = brainId, Name = "brain" }, userId, null, null,
                new AccessContext(userId, "A01", brainId, "B01", AccessType.Admin, false), null, default, true, null, null);
            container.Resolve<WelreLio.Synchronization.Interfaces.ICoreQueue>().Enqueue(new ThumbnailRequest(brain, url, attachment.Id, ThumbnailKind.UrlAttachment), false);
            var missingMark = ((WelreLio.Core.Paths.IBrainPathResolver)container.Resolve<WelreLio.Core.Paths.IBrainPathResolver>()).GetFileCachePath("127.0.0.1");
            for (int i = 0; i < 100 && !File.Exists(missingMark); i++)
            {
                Thread.Sleep(100);
            }
            // the provider commits the brain once more after marking the host (the name, no longer the address); the folder goes in Dispose
            for (int i = 0; i < 100 && Find(attachment.Id).Name == url; i++)
            {
                Thread.Sleep(100);
            }
            return missingMark;
        }

        [Fact]
        public void WebAttachment_GetsThePageTitle_AndItsHostIsMarkedWithoutIcon()
        {
            Serve("<html><head><title>Loopback &amp; page</title></head><body>text</body></html>");
            var attachment = AddWebAttachment();

            var missingMark = Request(attachment);

            Assert.True(File.Exists(missingMark));
            Assert.False(File.Exists(container.Resolve<WelreLio.Core.Paths.IBrainPathResolver>().GetImageCachePath("127.0.0.1")));
            Assert.Equal("Loopback & page", Find(attachment.Id).Name);
            Assert.Equal(url, Find(attachment.Id).Location);
        }

        // A page with no title: the attachment is named after its host.
        [Fact]
        public void WebAttachment_OfAPageWithoutTitle_IsNamedAfterItsHost()
        {
            Serve("<html><head></head><body>text</body></html>");
            var attachment = AddWebAttachment();

            Request(attachment);

            Assert.Equal("127.0.0.1", Find(attachment.Id).Name);
        }
    }
}
