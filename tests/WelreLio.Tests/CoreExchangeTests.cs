using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace WelreLio.Tests
{
    // A brain written into a brain archive and read back into a brain, as the program's dialogs and commands do it: the
    // client's settings in a meta database and the sync data store on a brains folder of a temporary folder, registered in
    // the app's container as the start registers them; the container the app had comes back afterwards.
    [Collection("Chosen brain and desktop")] // App.Services and the brain list's chosen brain are shared
    public class CoreExchangeTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("exchange-").FullName;
        readonly TinyIoC.TinyIoCContainer services = WelreLio.App.Services;
        readonly string brains;

        public CoreExchangeTests()
        {
            var metaDb = Path.Combine(directory, "MetaDB");
            Directory.CreateDirectory(metaDb);
            using (var sqlite = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(metaDb, "WelreLioMeta.db")))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" +
                    "CREATE TABLE ClientBrains (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, AutoSync INTEGER, BrainKey INTEGER, LastSyncDate INTEGER, BrainStatus INTEGER, ConsecutiveSyncFailureCount INTEGER);" +
                    "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "CREATE TABLE ClientSyncJobs (Id TEXT PRIMARY KEY, Data TEXT);" +
                    "CREATE TABLE Brains (Id TEXT PRIMARY KEY, BrainState INTEGER, BrainStateContext TEXT);";
                cmd.ExecuteNonQuery();
            }
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            brains = Path.Combine(directory, "Brains");
            var configuration = new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory, BrainDataDirectory = brains, ApplicationName = "WelreLioTests" };
            var container = new TinyIoC.TinyIoCContainer();
            container.Register(configuration);
            container.Register(new WelreLio.Client.CoreSettings(new WelreLio.Client.Data.SqliteClientDataConnectionManager(configuration)));
            container.Register(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = brains, ShortRootFolderPath = Path.Combine(directory, "short") });
            container.Register<WelreLio.Core.DataStore.ISyncDataStore, WelreLio.Core.Storage.FileSyncDataStore>().AsSingleton();
            container.Register<WelreLio.Core.INativeCoreUtilities>(DispatchProxy.Create<WelreLio.Core.INativeCoreUtilities, NotCalled>());
            WelreLio.App.Services = container;
        }

        public void Dispose()
        {
            WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = null;
            WelreLio.App.Services = services;
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        // Brain.BackupToBrainArchive opens the export dialog on the brain chosen in the brain list; its export button writes
        // the brain's files into one archive in the folder of the last export, each file an entry under its place in the brain.
        [Fact]
        public void BackupToBrainArchive_ExportButton_WritesTheBrainIntoAnArchive()
        {
            var brainId = Guid.NewGuid();
            var thoughtId = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(brains, brainId.ToString(), thoughtId.ToString()));
            File.WriteAllText(Path.Combine(brains, brainId.ToString(), "brain.db"), "thoughts");
            File.WriteAllText(Path.Combine(brains, brainId.ToString(), thoughtId.ToString(), "plan.txt"), "first step");
            var exports = Path.Combine(directory, "Exports");
            WelreLio.App.Preferences.LastExportFolder = exports;
            WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = new WelreLio.Model.Brain { Id = brainId, Name = "Plans" };

            Xwt.Application.Invoke(() =>
            {
                var dialog = Xwt.WindowFrame.OpenWindows.Single(window => window.GetType().Name == "BackupDialog");
                ((Xwt.Button)typeof(WelreLio.Dialogs.DialogBase).Assembly.GetType("WelreLio.Dialogs.ExportBrainDialog")
                    .GetField("exportButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Click();
            });
            Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.BackupToBrainArchive", new CommandContext()));

            string archive = null;
            for (var waited = 0; archive == null && waited < 100; waited++)
            {
                archive = Directory.Exists(exports) ? Directory.EnumerateFiles(exports, "*", SearchOption.AllDirectories).SingleOrDefault() : null;
                if (archive == null)
                    Thread.Sleep(100);
            }
            Assert.NotNull(archive);
            Assert.StartsWith(Path.Combine(exports, "Plans"), archive);
            using (var zip = ZipFile.OpenRead(archive))
            {
                Assert.Equal(2, zip.Entries.Count);
                Assert.Equal("thoughts", new StreamReader(zip.GetEntry("brain.db").Open()).ReadToEnd());
                Assert.Equal("first step", new StreamReader(zip.GetEntry(thoughtId + "/plan.txt").Open()).ReadToEnd());
            }
            Assert.Equal(new[] { brainId.ToString() }, Directory.GetDirectories(brains).Select(Path.GetFileName));
        }

        // Brain.BackupToBrainArchive offers the export only for a brain kept on this machine that can be edited: a cloud
        // brain and a read-only brain are refused.
        [Fact]
        public void BackupToBrainArchive_RefusesACloudOrReadOnlyBrain()
        {
            var brain = new WelreLio.Model.Brain { Id = Guid.NewGuid(), Name = "Plans" };
            brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Cloud;
            WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = brain;
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.BackupToBrainArchive", new CommandContext()));

                brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Local;
                brain.IsReadOnly = true;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.BackupToBrainArchive", new CommandContext()));
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = null;
            }
        }

        // A brain with no folder on this machine is not exported: the export fails, no archive is written and no sync
        // folder is left behind.
        [Fact]
        public void ExportOfABrainWithNoFolder_FailsAndWritesNothing()
        {
            var archive = Path.Combine(directory, "Exports", "missing.archive");

            Assert.Throws<DirectoryNotFoundException>(() => WelreLio.App.Services.Resolve<WelreLio.Dialogs.BrainExporter>().Export(Guid.NewGuid(), archive, false, null));

            Assert.False(File.Exists(archive));
            Assert.False(Directory.Exists(brains) && Directory.EnumerateFileSystemEntries(brains).Any());
        }

        // A brain written into an archive by the export dialog's exporter is read back by the client's import
        // (UserImportExport.VerifyAndImport) into a new brain: the archive, lying where the import job's data lies, is
        // checked and unpacked into the new brain's folder, the brain gets its client record, ready, and the job's folder goes.
        [Fact]
        public void ImportOfAnExportedArchive_BringsTheBrainIntoANewBrain()
        {
            var brainId = Guid.NewGuid();
            var thoughtId = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(brains, brainId.ToString(), thoughtId.ToString()));
            File.WriteAllText(Path.Combine(brains, brainId.ToString(), "brain.db"), "thoughts");
            File.WriteAllText(Path.Combine(brains, brainId.ToString(), thoughtId.ToString(), "plan.txt"), "first step");
            var archive = Path.Combine(directory, "Exports", "Plans.archive");
            WelreLio.App.Services.Resolve<WelreLio.Dialogs.BrainExporter>().Export(brainId, archive, false, null);
            var newBrainId = Guid.NewGuid();
            var jobId = Guid.NewGuid();
            var import = CreateImport(out var paths);
            Directory.CreateDirectory(paths.GetSyncImportDir(jobId));
            File.Copy(archive, Path.Combine(paths.GetSyncImportDir(jobId), WelreLio.Core.Brains.SyncFileNames.IncomingArchive));

            var result = Import(import, jobId, newBrainId);

            Assert.True(result.IsSuccess());
            Assert.Empty(result.Item);
            Assert.Equal("thoughts", File.ReadAllText(Path.Combine(brains, newBrainId.ToString(), "brain.db")));
            Assert.Equal("first step", File.ReadAllText(Path.Combine(brains, newBrainId.ToString(), thoughtId.ToString(), "plan.txt")));
            Assert.False(Directory.Exists(paths.GetSyncDir(jobId)));
            Assert.Equal(1L, MetaValue("SELECT COUNT(*) FROM ClientBrains"));
            Assert.Equal((long)WelreLio.Core.Enums.BrainState.Ready, MetaValue("SELECT BrainState FROM Brains"));
        }

        // An archive damaged inside an entry's data fails the import before anything is written: no brain folder, no
        // client record, and the job's folder is removed all the same.
        [Fact]
        public void ImportOfADamagedArchive_FailsBeforeAnythingIsWritten()
        {
            var brainId = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(brains, brainId.ToString()));
            File.WriteAllText(Path.Combine(brains, brainId.ToString(), "brain.db"), "thoughts of a brain that goes into an archive");
            var archive = Path.Combine(directory, "Exports", "Plans.archive");
            WelreLio.App.Services.Resolve<WelreLio.Dialogs.BrainExporter>().Export(brainId, archive, false, null);
            var bytes = File.ReadAllBytes(archive);
            var dataStart = 30 + BitConverter.ToUInt16(bytes, 26) + BitConverter.ToUInt16(bytes, 28);
            bytes[dataStart + 2] ^= 0xFF;
            var newBrainId = Guid.NewGuid();
            var jobId = Guid.NewGuid();
            var import = CreateImport(out var paths);
            Directory.CreateDirectory(paths.GetSyncImportDir(jobId));
            File.WriteAllBytes(Path.Combine(paths.GetSyncImportDir(jobId), WelreLio.Core.Brains.SyncFileNames.IncomingArchive), bytes);

            var result = Import(import, jobId, newBrainId);

            Assert.False(result.IsSuccess());
            Assert.False(Directory.Exists(Path.Combine(brains, newBrainId.ToString())));
            Assert.False(Directory.Exists(paths.GetSyncDir(jobId)));
            Assert.Equal(0L, MetaValue("SELECT COUNT(*) FROM ClientBrains"));
        }

        WelreLio.Client.UserImportExport CreateImport(out WelreLio.Core.FileSystem.CoreFilePathResolver paths)
        {
            var configuration = WelreLio.App.Services.Resolve<WelreLio.Core.CoreConfiguration>();
            var brainData = new WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager(new WelreLio.Data.Sqlite.BrainDataSettings(), new WelreLio.Core.IO.BrainFilePathResolverFactory(WelreLio.App.Services.Resolve<WelreLio.Core.IO.BrainStorageSettings>()));
            var meta = new WelreLio.Client.Data.SqliteClientDataConnectionManager(configuration);
            var resolver = new WelreLio.Core.TinyIoCDependencyResolver(WelreLio.App.Services);
            var clientLogic = new WelreLio.Client.ClientLogic(new WelreLio.Client.Connections.DataConnectionManager(), brainData,
                new WelreLio.Client.Connections.FolderResolver(configuration), new WelreLio.Core.IO.BrainFilePathResolverFactory(WelreLio.App.Services.Resolve<WelreLio.Core.IO.BrainStorageSettings>()),
                WelreLio.Desktop.MessageService.Default, resolver, meta, null, new Unlicensed(), new WelreLio.Client.Connections.ApplicationFolderResolver());
            clientLogic.LoadBrains();
            var deltaEngine = WelreLio.App.Services.Resolve<WelreLio.Client.Sync.DeltaEngine>();
            paths = new WelreLio.Core.FileSystem.CoreFilePathResolver(configuration, WelreLio.App.Services.Resolve<WelreLio.Core.DataStore.ISyncDataStore>());
            return new WelreLio.Client.UserImportExport(paths, new WelreLio.Client.ClientBrainFilePathResolverFactory(resolver, configuration),
                new WelreLio.Client.FileSystemEventProcessor(resolver, clientLogic), new WelreLio.Client.NotificationManager(new Notifier()),
                new WelreLio.Client.JsonImporter(deltaEngine), new WelreLio.Client.JsonExporter(deltaEngine), new WelreLio.Client.ImportPreProcessor(paths),
                meta, clientLogic, new WelreLio.Client.BrainLogic(brainData),
                new WelreLio.Client.BrainTransactionProvider(new WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x(), null, new WelreLio.Core.Undo.UndoRedoManager(), brainData),
                new WelreLio.Core.DataExchange.DataExchangeLoggerProvider());
        }

        static WelreLio.Core.Response.GenericResponse<System.Collections.Generic.List<WelreLio.Core.Model.SyncEntityBase>> Import(WelreLio.Client.UserImportExport import, Guid jobId, Guid newBrainId)
        {
            var userId = Guid.NewGuid();
            var owner = new WelreLio.Client.CoreBrainAccessEntry { BrainId = newBrainId, AccessorId = userId, AccessType = WelreLio.Core.Model.AccessType.Owner };
            return import.VerifyAndImport(jobId, newBrainId, userId, "A01", null, new[] { owner }, false, 0, null, (message, progress) => { });
        }

        object MetaValue(string query)
        {
            using var sqlite = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(directory, "MetaDB", "WelreLioMeta.db"));
            sqlite.Open();
            var cmd = sqlite.CreateCommand();
            cmd.CommandText = query;
            return cmd.ExecuteScalar();
        }

        sealed class Notifier : WelreLio.Client.IUserNotifier
        {
            public void ShowMessage(string title, string message) { }
            public void ShowWarning(string title, string message) { }
        }

        sealed class Unlicensed : WelreLio.Core.IAllowProProvider
        {
            public bool IsProAllowed(Guid brainId) => false;
            public bool IsEditingAllowed(Guid brainId) => false;
            public DateTime GetExpirationDate(Guid brainId) => DateTime.MinValue;
        }

        public class NotCalled : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => throw new InvalidOperationException(targetMethod.Name);
        }
    }
}
