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
    [Collection("Chosen brain and desktop")] // App.Services and AppCommand.ActiveSession are shared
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
                cmd.CommandText = "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);";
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
            WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
            WelreLio.App.Services = services;
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        // Brain.BackupToBrainArchive opens the export dialog on the brain in front; its export button writes the brain's
        // files into one archive in the folder of the last export, each file an entry under its place in the brain.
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
            var brain = new WelreLio.Model.Brain { Id = brainId, Name = "Plans" };
            brain.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(brain, null, false);
            WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;

            Xwt.Application.Invoke(() =>
            {
                var dialog = Xwt.WindowFrame.OpenWindows.Single(window => window.GetType().Name == "BackupToArchiveDialog");
                ((Xwt.Button)typeof(WelreLio.Dialogs.BaseDialog).Assembly.GetType("WelreLio.Dialogs.ExportBrainDialog")
                    .GetField("exportButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Click();
            });
            Assert.True(WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.BackupToBrainArchiveCommand>().Run(new CommandContext()));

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

        // The brain list's Brain.BackupToBrainArchive offers the export only for a brain kept on this machine that can be
        // edited: a cloud brain is refused, a local one gets the export dialog.
        [Fact]
        public void BrainMenuBackup_OpensTheExportDialogForALocalEditableBrainOnly()
        {
            var brain = new WelreLio.Model.Brain { Id = Guid.NewGuid(), Name = "Plans" };
            brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Cloud;
            WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = brain;
            try
            {
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.BrainCommands.BackupBrainCommand>();
                Assert.False(command.Run(new CommandContext()));

                brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Local;
                string shown = null;
                Xwt.Application.Invoke(() => shown = Xwt.WindowFrame.OpenWindows.Select(window => window.GetType().Name).SingleOrDefault(name => name == "BackupDialog"));
                Assert.True(command.Run(new CommandContext()));
                Assert.Equal("BackupDialog", shown);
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

        public class NotCalled : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => throw new InvalidOperationException(targetMethod.Name);
        }
    }
}
