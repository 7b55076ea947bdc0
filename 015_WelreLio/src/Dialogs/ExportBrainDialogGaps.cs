// Gap: what the brain export dialog (Dialogs/ExportBrainDialog.cs) calls and no file declares.
// - BrainExporter.Export(brainId, path, option, null): the call of the export button, in the dialog's namespace (its twin
//   Presentation/ExportBrainWindow.cs, not built, names it Client.BrainExporter, where 010's sync classes mean the sync
//   exporter by that name). Export(brain, file, flag, null notification) is, under another name, the client's
//   UserImportExport.ExportBrainArchive (010 Client/UserImportExport.cs, not built: its sync exporter JsonExporter stands
//   nowhere): a sync export of the brain written into the job's container in the sync data store, which is then moved to the file (a file already there is
//   replaced, its folder made) and the job's sync folder deleted. The built sync export is the sync's DeltaEngine (010
//   Client/Sync/ClientSyncOrchestratorGaps.cs): it packs the brain's folder, every file one entry, into the job's container,
//   and reports a brain with no folder as invalid; an export of it fails. The flag is ExportBrainArchive's
//   enableToAnyUser (false writes the brain's access entries into the archive): the brain's folder holds no access
//   entries and the packer adds none, so the flag changes nothing here. The notification shows progress in the front
//   ends; none is shown for the dialog's null.
// - MainWindowHost.Current: the window the file dialog runs over, the main window (DesktopApp.MainWindow).
// - FileFormats.BrainArchive.Extension: the brain archive's extension, hidden text wherever it stands
//   (DataExchangeConstants.ArchiveExtension): left unset.
// - PathUtils.MakeSafeFileName(name, false, true): the brain's name made a file name, by the built
//   DistribHelpers.ToSafeFileName; its two flags stand in no file.
// - App.Storage.DatabasePath: the meta database's file, where SqliteClientDataConnectionManager keeps it (MetaDB/WelreLioMeta.db
//   under the application data folder of the registered CoreConfiguration).
// - DialogRadioButton: Xwt's RadioButton under the name the dialogs use (as DialogLabel, Dialogs/DialogControls.cs).
// - App.Preferences.LastExportFolder: the folder of the last export, kept with the client's other preferences in the meta
//   database (CoreSettings, 010 Client/CoreSettings.cs); its key, "preferences.lastexportfolder", is chosen here after the
//   others' form (the other versions keep it under hidden text); none stored reads as none.
using System;
using System.IO;

namespace WelreLio.Dialogs
{
    public class BrainExporter
    {
        readonly WelreLio.Client.Sync.DeltaEngine deltaEngine;

        readonly WelreLio.Core.DataStore.ISyncDataStore syncDataStore;

        public BrainExporter(WelreLio.Client.Sync.DeltaEngine deltaEngine, WelreLio.Core.DataStore.ISyncDataStore syncDataStore)
        {
            this.deltaEngine = deltaEngine;
            this.syncDataStore = syncDataStore;
        }

        public void Export(Guid brainId, string destinationFile, bool enableToAnyUser, WelreLio.Client.Notification notification)
        {
            var job = new WelreLio.Client.Sync.SyncJob { Id = Guid.NewGuid(), BrainId = brainId };
            if (deltaEngine.CreateLocalDelta(job).IsInvalid)
            {
                throw new DirectoryNotFoundException("No folder for brain " + brainId);
            }

            if (File.Exists(destinationFile))
            {
                File.Delete(destinationFile);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(destinationFile));
            File.Move(Path.Combine(syncDataStore.GetBrainFolderPath(job.Id), WelreLio.Client.Sync.PeerFileNames.ContainerFile), destinationFile);
            syncDataStore.DeleteBrain(job.Id);
        }
    }
}

namespace WelreLio.Client
{
    public partial class CoreSettings
    {
        private const string Preferences_LastExportFolder = "preferences.lastexportfolder";

        public string LastExportFolder
        {
            get { return IsValueSet<string>(Preferences_LastExportFolder, out var folder) ? folder : null; }
            set { UpdateValue(Preferences_LastExportFolder, value); }
        }
    }
}

namespace WelreLio.Dialogs
{
    static class MainWindowHost
    {
        public static Xwt.Window Current => WelreLio.Desktop.DesktopApp.MainWindow;
    }

    static class FileFormats
    {
        public static class BrainArchive
        {
            public static readonly string Extension;
        }
    }

    static class PathUtils
    {
        public static string MakeSafeFileName(string name, bool firstOption, bool secondOption) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.ToSafeFileName(name, name);
    }
}

namespace WelreLio
{
    public static partial class App
    {
        public static AppStorage Storage { get; } = new AppStorage();
    }

    public class AppStorage
    {
        public string DatabasePath => Path.Combine(App.Services.Resolve<WelreLio.Core.CoreConfiguration>().ApplicationDataDirectory, "MetaDB", "WelreLioMeta.db");
    }

    public class DialogRadioButton : Xwt.RadioButton
    {
        public DialogRadioButton(string label) : base(label)
        {
        }
    }
}
