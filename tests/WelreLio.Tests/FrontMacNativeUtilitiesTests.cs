using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the main loop and its timers are one shared store
    public class FrontMacNativeUtilitiesTests
    {
        // The macOS native utilities (005 MacNativeUtilities) as MacMain registers them for the core and client contracts.
        static LorroTo.MacNativeUtilities CreateUtilities() => new LorroTo.MacNativeUtilities(new WelreLio.Client.NullServerEventController());

        // The free space of the volume a folder stands on, read from the file manager's volume attributes.
        [Fact]
        public void FreeSpaceIsTheVolumesAvailableSpace()
        {
            string folder = Path.GetTempPath();
            long expected = new DriveInfo(folder).AvailableFreeSpace;

            long free = CreateUtilities().GetFreeSpace(folder);

            Assert.InRange(free, expected - 100_000_000, expected + 100_000_000);
        }

        // A file moved to the trash leaves its folder.
        [Fact]
        public void MoveToTrashTakesTheFileOutOfItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nat13-trash-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "trash me");
            string trashed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash", "files", Path.GetFileName(file));
            try
            {
                Assert.True(CreateUtilities().MoveToTrash(file));
                Assert.False(File.Exists(file));
            }
            finally
            {
                if (File.Exists(trashed))
                    File.Delete(trashed);
                Directory.Delete(folder, true);
            }
        }
            // The brain-folder watch: a file created in the watched folder reaches the file-system event processor as a
        // created file, on the main loop (run here by a modal session until the processor has it).
        [Fact]
        public void FolderWatchReportsCreatedFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nat13-watch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                AppKit.NSApplication.Init();
                var processor = new RecordingProcessor();
                WelreLio.Client.INativeClientUtilities utilities = new LorroTo.MacNativeUtilities(processor);
                utilities.InitializeBrainFileMonitor(folder);
                string file = Path.Combine(folder, "created.txt");
                File.WriteAllText(file, "new");
                using (new System.Threading.Timer(_ => AppKit.NSApplication.SharedApplication.StopModal(), null, 10000, System.Threading.Timeout.Infinite))
                    AppKit.NSApplication.SharedApplication.RunModalForWindow(new AppKit.NSWindow());

                Assert.Contains(processor.Events, e => e.FilePath == file && e.EventType == WelreLio.Client.FileSystemEventType.Created);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A file already in the watched folder whose contents are saved again reaches the processor as a modified file.
        [Fact]
        public void FolderWatchReportsModifiedFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nat13-watch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "edited.txt");
            File.WriteAllText(file, "old");
            var processor = new RecordingProcessor();
            try
            {
                AppKit.NSApplication.Init();
                WelreLio.Client.INativeClientUtilities utilities = new LorroTo.MacNativeUtilities(processor);
                utilities.InitializeBrainFileMonitor(folder);
                File.AppendAllText(file, " and new");
                using (new System.Threading.Timer(_ => AppKit.NSApplication.SharedApplication.StopModal(), null, 10000, System.Threading.Timeout.Infinite))
                    AppKit.NSApplication.SharedApplication.RunModalForWindow(new AppKit.NSWindow());

                Assert.Contains(processor.Events, e => e.FilePath == file && e.EventType == WelreLio.Client.FileSystemEventType.Modified);
            }
            finally
            {
                processor.Done = true;
                Directory.Delete(folder, true);
            }
        }

        // The desktop utilities (005 NativeDesktopUtilities) put items with no text on the pasteboard as a file list,
        // declared under the file-names type they are written to.
        [Fact]
        public void FileItemsGoOnThePasteboardAsFileList()
        {
            var type = typeof(LorroTo.MacNativeUtilities).Assembly.GetType("LorroTo.NativeDesktopUtilities");
            object desktop = Activator.CreateInstance(type);
            var fileKind = (WelreLio.Model.Clipboard.ClipboardItemKind)1; // any kind but text
            var items = new List<WelreLio.Bundles.BundleAttachment>
            {
                new WelreLio.Bundles.BundleAttachment { Kind = fileKind, Path = "/tmp/notes/plan.txt" },
                new WelreLio.Bundles.BundleAttachment { Kind = fileKind, Path = "/tmp/notes/list.txt" },
            };

            type.GetMethod("CopyItemsToClipboard").Invoke(desktop, new object[] { items });

            var pasteboard = AppKit.NSPasteboard.GeneralPasteboard;
            Assert.Equal(new[] { (string)AppKit.NSPasteboard.NSFilenamesType }, pasteboard.Types);
            var files = (Foundation.NSArray)pasteboard.GetPropertyListForType(AppKit.NSPasteboard.NSFilenamesType);
            Assert.Equal(2, (int)files.Count);
        }

        sealed class RecordingProcessor : WelreLio.Client.IFileSystemEventProcessor
        {
            public readonly List<WelreLio.Client.FileSystemEvent> Events = new List<WelreLio.Client.FileSystemEvent>();

            public bool Done;

            public IDisposable SetPending(Tuple<Guid, Guid> originClientInfoTokenAndID = null) => null;

            public void FileSystemEvent(WelreLio.Client.FileSystemEvent fileSystemEvent)
            {
                Events.Add(fileSystemEvent);
                if (Done) // the folder's removal after the test must not end a later test's run
                    return;
                Done = true;
                AppKit.NSApplication.SharedApplication.StopModal();
            }
        }
    }
}
