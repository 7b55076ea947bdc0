// Gap: what the Windows platform registration (PlatformRegistration.cs, the Windows twin of 005 MacMain.RegisterServices)
// names and no file declares under that name.
// Joined (one thing under another name):
// - ClientMode: what the start hands the registration second and the registration hands the client registration, in the
//   place where MacMain.RegisterServices takes the client's dependencies interface (IClientDependencies, which the
//   start's services object implements; the Windows start hands that object, 006 SELREREX/WelreLioApp.cs).
// - IPlatformSettings and PlatformSettingsFactory.Create: the description of the system that the registration puts in
//   the container, read from the registry: the built reader 013 Desktop/Platform/PlatformInfoProvider.cs
//   (GetPlatformInfo, WelreLio.Core.PlatformInfo); the scrambled copies of the registration (PlatformSpecificTypes.cs,
//   ___xxx_xx_______xx___.cs) make the same object with copies of that reader, listed as copies in part.props.
// - WindowsPlatformServices: the platform services (WelreLio.Core.IPlatformServices: the data folders and the services
//   the container resolves), which the start's services object is (014 CoreStartNames.cs DependencyContainer).
// - INativeDesktopUtilities: the desktop utilities' contract, 015 Design's, which 013's NativeDesktopUtilities implements
//   under another name.
// Written: NativeUtilities, the Windows native core and client utilities that no file of the tree holds under any name
// (the scrambled copies of the registration name them ___xx_x_____x_x__x_____x and _x___x_xx_xx____x__x____, declared
// nowhere): the Windows twin of 005 MacNativeUtilities (with MacNativeUtilitiesGaps.cs), with the same members and
// Windows behaviour: a folder opened in the shell, the WPF clipboard, the brains folder watched with a FileSystemWatcher,
// a network path as a UNC path or one on a network drive, a cloud-synced folder as one under OneDrive.
global using ClientMode = WelreLio.___xxxx____x___x___xx_x_.IClientDependencies;
global using IPlatformSettings = WelreLio.Core.PlatformInfo;
global using PlatformSettingsFactory = WelreLio.Desktop.Platform.PlatformInfoProvider;
global using WindowsPlatformServices = WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer;
global using INativeDesktopUtilities = WelreLio.Design.INativeDesktopUtilities;

namespace WelreLio.WinDesktop.Platform
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using WelreLio.Client;
    using WelreLio.Core;

    internal static class PlatformSettingsFactoryNames
    {
        extension(PlatformSettingsFactory)
        {
            public static IPlatformSettings Create() => PlatformSettingsFactory.GetPlatformInfo();
        }
    }

    public class NativeUtilities : INativeCoreUtilities, INativeClientUtilities
    {
        static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("NativeUtilities");

        readonly IFileSystemEventProcessor fileChangeDispatcher;
        FileSystemWatcher brainFileWatcher;

        public NativeUtilities(IFileSystemEventProcessor dispatcher)
        {
            fileChangeDispatcher = dispatcher;
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void SetReadOnly(string path, bool readOnly)
        {
            new FileInfo(path).IsReadOnly = readOnly;
        }

        public long GetFileSize(string path)
        {
            return new FileInfo(path).Length;
        }

        public long GetFreeSpace(string path)
        {
            try
            {
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).AvailableFreeSpace;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to read the free space of " + path + ": " + ex.Message);
                return long.MaxValue;
            }
        }

        public void OpenFolder(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        public void CopyToClipboard(string text)
        {
            System.Windows.Clipboard.SetText(text);
        }

        public string GetClipboardText()
        {
            return System.Windows.Clipboard.ContainsText() ? System.Windows.Clipboard.GetText() : null;
        }

        public string FormatByteCount(long byteCount)
        {
            return BrainUtils.FormatByteSize(byteCount);
        }

        public string GetByteSizeString(long numberOfBytes)
        {
            return FormatByteCount(numberOfBytes);
        }

        public bool IsWellFormedPath(string path)
        {
            return !string.IsNullOrEmpty(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }

        // The brains folder's files as they are created, deleted, changed and renamed (a renamed file leaves under its old
        // name and arrives under its new one), handed to the client's file-system event processor.
        public void InitializeBrainFileMonitor(string brainsDirectory)
        {
            brainFileWatcher?.Dispose();
            brainFileWatcher = new FileSystemWatcher(brainsDirectory) { IncludeSubdirectories = true };
            brainFileWatcher.Created += (sender, e) => Dispatch(FileSystemEventType.Created, e.FullPath);
            brainFileWatcher.Deleted += (sender, e) => Dispatch(FileSystemEventType.Deleted, e.FullPath);
            brainFileWatcher.Changed += (sender, e) => Dispatch(FileSystemEventType.Modified, e.FullPath);
            brainFileWatcher.Renamed += (sender, e) =>
            {
                Dispatch(FileSystemEventType.Deleted, e.OldFullPath);
                Dispatch(FileSystemEventType.Created, e.FullPath);
            };
            brainFileWatcher.EnableRaisingEvents = true;
        }

        void Dispatch(FileSystemEventType eventType, string path)
        {
            fileChangeDispatcher.FileSystemEvent(new FileSystemEvent { EventType = eventType, FilePath = path });
        }

        public bool IsNetworkPath(string path)
        {
            if (path.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return true;
            }
            string root = Path.GetPathRoot(Path.GetFullPath(path));
            return !string.IsNullOrEmpty(root) && new DriveInfo(root).DriveType == DriveType.Network;
        }

        public bool IsRemotePath(string path)
        {
            return IsNetworkPath(path);
        }

        // OneDrive names its folders in these environment variables (personal and work accounts).
        public bool IsCloudSyncedFolder(string folder)
        {
            string fullPath = Path.GetFullPath(folder);
            return new[] { "OneDrive", "OneDriveConsumer", "OneDriveCommercial" }
                .Select(Environment.GetEnvironmentVariable)
                .Where(root => !string.IsNullOrEmpty(root))
                .Any(root => fullPath.Equals(root, StringComparison.OrdinalIgnoreCase) || fullPath.StartsWith(root.TrimEnd('\\') + @"\", StringComparison.OrdinalIgnoreCase));
        }

        // The start hands the data folder here once the brains are loaded; no file of the tree says what Windows does with it.
        public void RegisterDataFolder(string folder)
        {
        }

        public List<string> FileSearch(string searchPath, string query, bool searchInternal, bool searchExternal)
        {
            throw new NotImplementedException("FileSearch: no built caller");
        }

        public string GetDefaultFont()
        {
            throw new NotImplementedException("GetDefaultFont: no built caller");
        }

        public List<string> GetFileFormFields(string filePath, string fieldName, bool includeFileData, bool includePreview)
        {
            throw new NotImplementedException("GetFileFormFields: nothing calls it");
        }
    }
}
