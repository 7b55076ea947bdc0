// Gaps: the members of the app facade (WelreLio.App; the scrambled _x__x_x_xx____x____xx_xx is aliased to it) that
// DistribHelpers.cs and this folder's ImageLoader.cs call, and the types
// they hand out; they stand nowhere in the tree (the readable twin Desktop/DesktopUtil.cs names them App.MainWindow,
// App.Images, App.Folders, App.CrashReporter, App.IconCache, App.ServerManager ...). Written from those callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SkiaSharp;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;

namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The main window's side of the desktop: theme, images, opening links and files, modal dialogs.</summary>
        public static AppMainWindow MainWindow { get; } = new AppMainWindow();

        public static ImageLoader Images { get; } = new ImageLoader();

        /// <summary>The dark theme is forced whatever the system's appearance.</summary>
        public static bool ForceDarkTheme { get; set; }

        /// <summary>The program's folders (crash reports need them): the UI start's paths (DesktopApp.Paths, which App.Paths
        /// also names), none until the start sets them.</summary>
        public static AppFolders Folders { get => folders ?? (WelreLio.Desktop.DesktopApp.Paths is { } paths ? new AppFolders(paths.DataFolder) : null); set => folders = value; }

        static AppFolders folders;

        public static CrashReporter CrashReporter { get; } = new CrashReporter();

        /// <summary>This installation's id, sent with crash reports.</summary>
        public static Guid ClientId { get; set; }

        public static IconCache IconCache { get; } = new IconCache();

        public static ServerManager ServerManager { get; } = new ServerManager();

        /// <summary>Shows the main window and brings it to the front.</summary>
        public static void ShowMainWindow(bool activate, bool maximize, bool restoreLayout, bool focus, bool fullScreen)
        {
            var window = MainWindow.Window;
            if (window == null)
                return;
            window.Show();
            if (activate || focus)
                window.Present();
        }
    }

    public class AppMainWindow
    {
        /// <summary>The program's main window, once the start has made it.</summary>
        public Xwt.Window Window { get; set; }

        /// <summary>The system's appearance is dark (the desktop's theme flag).</summary>
        public bool IsDarkTheme() => PlatformServices.UiPlatform.IsDarkTheme;

        public bool IsShown(bool activate)
        {
            if (Window == null || !Window.Visible)
                return false;
            if (activate)
                Window.Present();
            return true;
        }

        /// <summary>The image with its colours inverted (for the dark theme).</summary>
        public Xwt.Drawing.Image InvertImage(Xwt.Drawing.Image image)
        {
            var bitmap = image.ToBitmap();
            for (int x = 0; x < bitmap.PixelWidth; x++)
            {
                for (int y = 0; y < bitmap.PixelHeight; y++)
                {
                    var color = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, new Xwt.Drawing.Color(1 - color.Red, 1 - color.Green, 1 - color.Blue, color.Alpha));
                }
            }
            return bitmap.WithSize(image.Size);
        }

        public Xwt.Drawing.Image ImageFromBitmap(SKBitmap bitmap)
        {
            using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = new MemoryStream(data.ToArray()))
                return Xwt.Drawing.Image.FromStream(stream);
        }

        /// <summary>The system's icon for a file: the host shows none here.</summary>
        public Xwt.Drawing.Image GetFileIcon(string path, int? size) => null;

        public ExternalLauncherType GetLauncherTypeForUrl(string url) => Launch(url);

        public ExternalLauncherType GetLauncherTypeForFile(string path) => File.Exists(path) ? Launch(path) : ExternalLauncherType.___xxx___xx_x_xxx_;

        // Opens the link or file in the application the system has for it.
        static ExternalLauncherType Launch(string target)
        {
            try
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true })?.Dispose();
                return default;
            }
            catch (UnauthorizedAccessException)
            {
                return ExternalLauncherType.__xxx____x_xx__x_xx_x_x;
            }
            catch (Win32Exception)
            {
                return ExternalLauncherType._x_x_x__xx_xx_xxxx_x;
            }
        }
    }

    public class AppFolders
    {
        readonly string root;

        public AppFolders(string root) => this.root = root;

        /// <summary>The program's folders, as the macOS file-type accessor reads them (005 MacFileTypeAccessor.2.cs): App.Folders.</summary>
        public static AppFolders Current => App.Folders;

        /// <summary>The file templates (App.Paths / DesktopApp.Folders.GetTemplatesFolder callers); "Templates" under the data
        /// folder, as the client's path resolver names it (010 Client/ApplicationFilePathResolver.cs).</summary>
        public string GetTemplatesFolder() => Path.Combine(root, "Templates");

        public string GetLogFolder() => Path.Combine(root, "Logs");

        public string GetIconCacheFolder() => Path.Combine(root, "IconCache");

        /// <summary>The system's temporary folder (App.Paths.GetTempFolder, AiGenerateDialog, ThoughtChatWindow ...).</summary>
        public string GetTempFolder() => Path.GetTempPath();

        public string GetTempFile(string name) => Path.Combine(GetTempFolder(), name);
    }

    /// <summary>Where the file-type icons taken from the system are kept.</summary>
    public class IconCache
    {
        public string GetIconPath(string extension) => Path.Combine(App.Folders?.GetIconCacheFolder() ?? Path.GetTempPath(), extension.TrimStart('.') + ".png");
    }

    /// <summary>The sync servers the client knows.</summary>
    public class ServerManager
    {
        public List<___xx__xxx____xxx__xx__> Servers { get; } = new List<___xx__xxx____xxx__xx__>();

        public ___xx__xxx____xxx__xx__ FindServer(Guid id) => Servers.FirstOrDefault(server => server.Id == id);
    }

    /// <summary>Sends a crash report to the crash-report service, asking the user for details first.</summary>
    public class CrashReporter
    {
        /// <summary>The crash-report service; none is set here, so a report fails and the caller shows its notice.</summary>
        public Uri Endpoint { get; set; }

        public void Report(Exception exception, WelreLio.Core.Model.ClientPlatform platform, string userId, Guid clientId, string context, bool isFatal,
            Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> askForDetails, Action afterReport)
        {
            if (Endpoint == null)
                throw new InvalidOperationException("No crash-report service is set.");
            var reportId = Guid.NewGuid();
            var details = askForDetails(Tuple.Create(isFatal, reportId));
            if (!details.Item3)
                return;
            var text = string.Join(Environment.NewLine, reportId, platform, details.Item1 ? userId : "", clientId, context, isFatal, details.Item2, exception);
            using (var client = new System.Net.Http.HttpClient())
                client.PostAsync(Endpoint, new System.Net.Http.StringContent(text)).Result.EnsureSuccessStatusCode();
            afterReport();
        }
    }
}
