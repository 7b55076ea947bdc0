using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using TinyIoC;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    // The meta database (MetaDB/WelreLioMeta.db) through the client's own connection classes. Its tables are
    // laid down here as an existing store has them: the schema helper's own SQL is hidden text.
    [Collection("Spelling languages")] // CoreSettings takes its default language from Ixlerio.SpellChecker.Dictionaries, which these tests fill once
    public class ClientMetaDatabaseTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-meta-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        string MetaDbPath => Path.Combine(directory, "MetaDB", "WelreLioMeta.db");

        SqliteClientDataConnectionManager CreateStore(string sql, params (string, object)[] values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(MetaDbPath));
            using (var sqlite = new SqliteConnection("Data Source=" + MetaDbPath))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText =
                    "CREATE TABLE Accounts (Id TEXT PRIMARY KEY, UserId TEXT, Username TEXT, FirstName TEXT, LastName TEXT, EmailAddress TEXT, OfflineAccessToken TEXT, EndpointId TEXT, AccountKey INTEGER, IsAuthenticated INTEGER, AuthenticationTokenId TEXT, SessionId TEXT, GroupIds TEXT);" +
                    "CREATE TABLE ClientBrains (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, AutoSync INTEGER, BrainKey INTEGER, LastSyncDate INTEGER, BrainStatus INTEGER, ConsecutiveSyncFailureCount INTEGER);" +
                    "CREATE UNIQUE INDEX IX_ClientBrains_BrainKey ON ClientBrains (BrainKey);" +
                    "CREATE TABLE Brains (Id TEXT PRIMARY KEY, BrainState INTEGER, BrainStateContext TEXT);" +
                    "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "CREATE TABLE AttachmentsToRevert (Id TEXT PRIMARY KEY, UserId TEXT, BrainId TEXT, AttachmentId TEXT);" +
                    "CREATE TABLE BrainActivations (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, Accessed INTEGER);" +
                    "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" + sql;
                foreach (var (name, value) in values)
                {
                    cmd.Parameters.AddWithValue(name, value);
                }
                cmd.ExecuteNonQuery();
            }
            return new SqliteClientDataConnectionManager(new CoreConfiguration { ApplicationDataDirectory = directory });
        }

        // A store from before version 12 left nulls that the newer columns cannot read; the pre-12 step fills them.
        [Fact]
        public void MetaDatabaseFromBeforeVersion12_IsMigrated()
        {
            var accountId = Guid.NewGuid();
            var clientBrainId = Guid.NewGuid();
            var manager = CreateStore(
                "INSERT INTO Accounts (Id, UserId, Username, EndpointId, AccountKey, IsAuthenticated) VALUES ($a, $a, 'old', $a, 1, 1);" +
                "INSERT INTO ClientBrains (Id, BrainId, UserId, AutoSync, BrainKey, LastSyncDate) VALUES ($b, $b, $a, 0, 1, 0);",
                ("$a", accountId.ToString()), ("$b", clientBrainId.ToString()));

            using (var conn = manager.GetConnection())
            {
                conn.MigrateFromPre12();
            }
            using (var conn = manager.GetConnection())
            {
                var account = conn.Get<Account>(accountId);
                Assert.Equal("old", account.Username);
                Assert.Equal(Guid.Empty, account.AuthenticationTokenId);
                var brain = conn.Get<ClientBrain>(clientBrainId);
                Assert.Equal(BrainStatus.Unknown, brain.BrainStatus);
                Assert.Equal(0, brain.ConsecutiveSyncFailureCount);
            }
        }

        // Settings are upserted by name: setting one again replaces its value.
        [Fact]
        public void MetaSetting_SetTwice_KeepsTheLastValue()
        {
            var manager = CreateStore("");
            using (var conn = manager.GetConnection())
            {
                conn.SetMetaSetting("preferences.notesindicator", "false");
                conn.SaveChanges();
            }
            using (var conn = manager.GetConnection())
            {
                conn.SetMetaSetting("preferences.notesindicator", "true");
                conn.SaveChanges();
            }
            using (var conn = manager.GetConnection())
            {
                Assert.Equal("true", conn.GetMetaSetting("preferences.notesindicator"));
                Assert.Null(conn.GetMetaSetting("preferences.unknown"));
            }
        }

        // A brain re-keyed in the meta database comes back as a local brain that never synced, under the new id only.
        [Fact]
        public void BrainGivenANewId_IsLocalAndNeverSynced()
        {
            var userId = Guid.NewGuid();
            var oldBrainId = Guid.NewGuid();
            var newBrainId = Guid.NewGuid();
            var manager = CreateStore("");
            using (var conn = manager.GetConnection())
            {
                var synced = ClientBrain.CreateNew(oldBrainId, userId);
                synced.BrainStatus = BrainStatus.Synced;
                synced.LastSyncDate = new DateTime(2026, 1, 1);
                conn.Insert(synced);
                conn.Insert(AttachmentToRevert.Create(userId, oldBrainId, Guid.NewGuid()));
                conn.SaveChanges();
            }
            using (var conn = manager.GetConnection())
            {
                conn.ChangeBrainGuidInMetaDatabase(oldBrainId, newBrainId);
                conn.SaveChanges();
            }
            using (var conn = manager.GetConnection())
            {
                var brain = conn.GetAll<ClientBrain>().Single();
                Assert.Equal(newBrainId, brain.BrainId);
                Assert.Equal(BrainStatus.Local, brain.BrainStatus);
                Assert.Equal(DateTime.MinValue, brain.LastSyncDate);
                Assert.Empty(conn.GetAttachmentsToRevert(userId, oldBrainId));
                Assert.Single(conn.GetAttachmentsToRevert(userId, newBrainId));
            }
        }

        // A new brain takes the next brain key the store accepts: a key already taken is refused by its unique index
        // and the refused row is not written later.
        [Fact]
        public void NewBrain_TakesTheFirstFreeBrainKey()
        {
            var userId = Guid.NewGuid();
            var manager = CreateStore("");
            using (var conn = manager.GetConnection())
            {
                var first = ClientBrain.CreateNew(Guid.NewGuid(), userId);
                first.BrainKeyInt = 1;
                Assert.True(conn.TryInsertWithConstraint(first));

                var second = ClientBrain.CreateNew(Guid.NewGuid(), userId);
                second.BrainKeyInt = 1;
                Assert.False(conn.TryInsertWithConstraint(second));
                second.BrainKeyInt = 2;
                Assert.True(conn.TryInsertWithConstraint(second));
                conn.SaveChanges();
            }
            using (var conn = manager.GetConnection())
            {
                Assert.Equal(new[] { "B01", "B02" }, conn.GetAll<ClientBrain>().Select(b => b.BrainKey).OrderBy(k => k));
            }
        }

        // The recent-brains list keeps one activation per brain and user; opening a brain again moves it to the front.
        [Fact]
        public void BrainOpenedAgain_KeepsOneActivation_AndBecomesTheLatest()
        {
            var userId = Guid.NewGuid();
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();
            var manager = CreateStore("");
            foreach (var brainId in new[] { first, second, first })
            {
                using (var conn = manager.GetConnection())
                {
                    conn.LogBrainActivation(brainId, userId);
                    conn.SaveChanges();
                }
            }
            using (var conn = manager.GetConnection())
            {
                var activations = conn.GetBrainActivations(userId);
                Assert.Equal(2, activations.Count);
                Assert.Equal(first, activations.OrderByDescending(a => a.Accessed).First().BrainId);
                Assert.Empty(conn.GetBrainActivations(Guid.NewGuid()));
            }
        }

        // The core settings live in the meta database under their names: what one start sets the next start reads, and
        // a stored value that cannot be read gives the default.
        [Fact]
        public void CoreSettings_SetOnce_AreReadByTheNextStart()
        {
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            var manager = CreateStore("");
            var settings = new CoreSettings(manager);
            Assert.Equal(ReportSortOrder.ByNameAscending, settings.TodoSortOrder);
            settings.TodoSortOrder = ReportSortOrder.DescendingBy;
            settings.SchemaVersion = 41;
            using (var conn = manager.GetConnection())
            {
                conn.SetMetaSetting("application.schemaversion", "{not a number");
                conn.SaveChanges();
            }

            var next = new CoreSettings(manager);
            Assert.Equal(ReportSortOrder.DescendingBy, next.TodoSortOrder);
            Assert.Equal(0, next.SchemaVersion);
        }

        // With a proxy set in the core settings, the client's HTTP requests go to that proxy (a listener on this machine
        // here), which answers for the service.
        [Fact]
        public void ServiceRequests_GoThroughTheProxySetInTheSettings()
        {
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var requestLine = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = proxy.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    var read = stream.Read(buffer, 0, buffer.Length);
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                    return Encoding.ASCII.GetString(buffer, 0, read).Split("\r\n")[0];
                }
            });

            var settings = new CoreSettings(CreateStore(""));
            settings.UseProxy = true;
            settings.ProxyAddress = "http://127.0.0.1";
            settings.ProxyPort = ((IPEndPoint)proxy.LocalEndpoint).Port.ToString();
            using (var http = new StandardHttpClientFactory(settings).CreateClient())
            {
                Assert.Equal("ok", http.GetStringAsync("http://brains.service.test/status").Result);
                Assert.Equal(TimeSpan.FromMinutes(2), http.Timeout);
            }
            Assert.Equal("GET http://brains.service.test/status HTTP/1.1", requestLine.Result);
            proxy.Stop();
        }

        // The proxy's user and password in the core settings are for the proxy alone: a server asking the client to
        // sign in (401 with a Basic challenge, answered here by the proxy listener) is not handed them.
        [Fact]
        public void ServiceRequests_KeepTheProxyAccountFromAServerAskingForSignIn()
        {
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var requests = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var serving = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        using (var client = proxy.AcceptTcpClient())
                        using (var stream = client.GetStream())
                        {
                            var buffer = new byte[4096];
                            requests.Enqueue(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                            var reply = Encoding.ASCII.GetBytes("HTTP/1.1 401 Unauthorized\r\nWWW-Authenticate: Basic realm=\"x\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            });

            var settings = new CoreSettings(CreateStore(""));
            settings.UseProxy = true;
            settings.ProxyAddress = "http://127.0.0.1";
            settings.ProxyPort = ((IPEndPoint)proxy.LocalEndpoint).Port.ToString();
            settings.ProxyUsername = "proxyuser";
            settings.ProxyPassword = "proxysecret";
            using (var http = new StandardHttpClientFactory(settings).CreateClient())
            {
                Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync("http://brains.service.test/status").Result.StatusCode);
            }
            proxy.Stop();
            serving.Wait();
            Assert.NotEmpty(requests);
            Assert.DoesNotContain(requests, request => request.Contains("\r\nAuthorization:"));
        }
            // The start's brain list (ClientLogic.LoadBrains, the client logic's RefreshBrains) holds the client brains the meta
        // database lists, each under the account owning it.
        [Fact]
        public void ClientLogic_LoadBrains_ListsTheMetaDatabasesBrainsByOwner()
        {
            var accountId = Guid.NewGuid();
            var brainId = Guid.NewGuid();
            var manager = CreateStore(
                "CREATE TABLE ClientSyncJobs (Id TEXT PRIMARY KEY, Data TEXT);" +
                "INSERT INTO ClientBrains (Id, BrainId, UserId, AutoSync, BrainKey, LastSyncDate, BrainStatus, ConsecutiveSyncFailureCount) VALUES ($c, $b, $a, 0, 1, 0, 0, 0);",
                ("$a", accountId.ToString()), ("$b", brainId.ToString()), ("$c", Guid.NewGuid().ToString()));
            var logic = CreateClientLogic(manager);

            Assert.False(logic.ContainsBrain(brainId, accountId));
            logic.LoadBrains();

            Assert.True(logic.ContainsBrain(brainId, accountId));
            Assert.False(logic.ContainsBrain(brainId, Guid.NewGuid()));
        }

        // A brain's sync mode (ClientLogic.SetSyncMode) is kept in its one auto-sync record: set to sync for an account, then
        // to ignore, which clears the account.
        [Fact]
        public void ClientLogic_SetSyncMode_KeepsOneRecordPerBrain()
        {
            var accountId = Guid.NewGuid();
            var brainId = Guid.NewGuid();
            var manager = CreateStore("CREATE TABLE BrainAutoSync (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, AutoSync INTEGER);");
            var logic = CreateClientLogic(manager);

            logic.SetSyncMode(brainId, accountId, WelreLio.Shared.Sync.BrainSyncTypes.SyncMode.Sync);
            using (var conn = manager.GetConnection())
            {
                var setting = Assert.Single(conn.GetAll<BrainAutoSync>());
                Assert.Equal((brainId, accountId, true), (setting.BrainId, setting.UserId, setting.AutoSync));
            }

            logic.SetSyncMode(brainId, accountId, WelreLio.Shared.Sync.BrainSyncTypes.SyncMode.Ignore);
            using (var conn = manager.GetConnection())
            {
                var setting = Assert.Single(conn.GetAll<BrainAutoSync>());
                Assert.Equal((brainId, Guid.Empty, false), (setting.BrainId, setting.UserId, setting.AutoSync));
            }
        }

        // The server connector factory that the client registration names (Client/Connectors/RemoteServerLogicConnectorFactory.cs),
        // resolved as the registration registers it: with nobody signed in, its connector works against the meta database's
        // default cloud endpoint (here a loopback server, which answers the availability check); a sign-in comes back failed,
        // nobody signed in, and no request reaches the server (each signed request stops on the request signature's hidden key).
        [Fact]
        public async Task ServerConnectorWithNoUser_UsesTheStoredEndpoint_AndTheSignInIsRefused()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var paths = new System.Collections.Concurrent.ConcurrentQueue<string>();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    paths.Enqueue(context.Request.Url.AbsolutePath);
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                }
            });
            var manager = CreateStore(
                "CREATE TABLE Endpoints (Id TEXT PRIMARY KEY, Name TEXT, Value TEXT);" +
                "INSERT INTO Endpoints (Id, Name, Value) VALUES ($e, 'cloud', $v);",
                ("$e", WelreLio.Client.Model.Endpoint.ENDPOINT_DEAULT_CLOUD.ToString()), ("$v", $"http://127.0.0.1:{port}/"));
            var container = new TinyIoCContainer();
            container.Register<IClientDataConnectionManager>(manager);
            container.Register(CreateClientLogic(manager));
            container.Register(new CoreSettings(manager));
            container.Register(new NotificationManager(null));
            container.Register(new WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x());
            container.Register<IHttpClientFactory>(new HttpClientFactory(new ProxySettings()));
            container.Register<IDependencyResolver>(new TinyIoCDependencyResolver(container));
            container.Register<IServerLogicConnectorFactory, RemoteServerLogicConnectorFactory>();

            var connector = container.Resolve<IServerLogicConnectorFactory>().GetConnectorWithNoUser();

            Assert.True(connector.IsServerAvailable());
            var reply = await connector.AuthenticateAsync("someone", "secret");
            Assert.True(reply.Failed);
            Assert.False(reply.IsSuccess());
            Assert.Equal(new[] { "/ServerLogic/IsAvailable" }, paths.ToArray());
        }

        // The client's brain folders (Client/ClientBrainFilePathResolverFactory.cs): a brain lies under the brain data folder,
        // in its account's folder, in the folder of the key the meta database gave it (read again when the brain list does
        // not hold it yet); each thought has its folder inside; a folder registered for a brain wins; a brain with no key is
        // refused.
        [Fact]
        public void BrainFolder_IsTheAccountsFolderAndTheBrainKey_RegisteredFolderWins_UnknownBrainRefused()
        {
            var accountId = Guid.NewGuid();
            var brainId = Guid.NewGuid();
            var thoughtId = Guid.NewGuid();
            var manager = CreateStore(
                "INSERT INTO ClientBrains (Id, BrainId, UserId, AutoSync, BrainKey, LastSyncDate, BrainStatus, ConsecutiveSyncFailureCount) VALUES ($c, $b, $a, 0, 3, 0, 0, 0);",
                ("$a", accountId.ToString()), ("$b", brainId.ToString()), ("$c", Guid.NewGuid().ToString()));
            var container = new TinyIoCContainer();
            container.Register(CreateClientLogic(manager));
            container.Register(new CoreSettings(manager));
            var brainsRoot = Path.Combine(directory, "Brains");
            var factory = new ClientBrainFilePathResolverFactory(new TinyIoCDependencyResolver(container), new CoreConfiguration { BrainDataDirectory = brainsRoot });
            var context = new WelreLio.Core.Model.AccessContext(accountId, "A01", brainId, "B03", WelreLio.Core.Model.AccessType.Write, false);

            Assert.Equal(Path.Combine(brainsRoot, "A01", "B03"), factory.ResolveBrainDirectory(context));
            Assert.Equal(Path.Combine(brainsRoot, "A01", "B03", thoughtId.ToString()), factory.CreateWithAccessContext(context).GetSourceFolderPath(thoughtId));

            var unknown = new WelreLio.Core.Model.AccessContext(accountId, "A01", Guid.NewGuid(), "B04", WelreLio.Core.Model.AccessType.Write, false);
            Assert.Throws<Exception>(() => { factory.ResolveBrainDirectory(unknown); });

            var elsewhere = Path.Combine(directory, "Elsewhere");
            factory.RegisterSpecialBrainDirectory(unknown.BrainId, elsewhere);
            Assert.Equal(elsewhere, factory.ResolveBrainDirectory(unknown));
        }

        // The account-status poll (Client/AccountStatusUpdater.cs) asks the server logic of each account in use, through the
        // client logic's connector for that account. Nobody is signed in here (the client logic holds no account), so the
        // poll finds no connector and fails, and the account is not taken for one over its licence limit.
        [Fact]
        public void AccountStatusPoll_ForAnAccountNotSignedIn_FailsAndChangesNoStatus()
        {
            var logic = CreateClientLogic(CreateStore(""));
            var account = new Account { UserId = Guid.NewGuid(), EmailAddress = "someone@example.test" };
            var updater = new AccountStatusUpdater(logic);
            var changes = 0;
            updater.AccountStatusChanged += (sender, args) => changes++;
            updater.Initialize(() => new System.Collections.Generic.List<Account> { account });

            Assert.Throws<InvalidOperationException>(() => updater.UpdateNow());
            updater.Shutdown();

            Assert.False(updater.IsExceedingLicense(account.UserId));
            Assert.Equal(0, changes);
        }

        ClientLogic CreateClientLogic(SqliteClientDataConnectionManager manager)
        {
            var folders = new WelreLio.Core.IO.BrainFilePathResolverFactory(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = Path.Combine(directory, "Brains") });
            return new ClientLogic(
                new WelreLio.Client.Connections.DataConnectionManager(),
                new WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager(new WelreLio.Data.Sqlite.BrainDataSettings(), folders),
                new WelreLio.Client.Connections.FolderResolver(new CoreConfiguration { ApplicationDataDirectory = directory }),
                folders,
                WelreLio.Desktop.MessageService.Default,
                null,
                manager,
                null,
                null,
                new WelreLio.Client.Connections.ApplicationFolderResolver());
        }
    }
}
