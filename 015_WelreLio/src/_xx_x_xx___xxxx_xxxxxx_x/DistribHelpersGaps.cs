// Gaps: the names DistribHelpers.cs and this folder's ImageLoader.cs use that stand nowhere in the tree, written from
// those callers (the readable twin Desktop/DesktopUtil.cs names them ExternalLauncherType, AppActions,
// CrashReportDialog, FileNames.GetExtension), with only the members they call; the crash report dialog is the built
// ErrorReportDialog. ______xxxxx__x____xxxxxx is the main window
// the menu conditions of this folder take (BrainVisible, LinkFocused: its shown brain, the WelreLioContext brain the
// twin folders' MainWindowGap.cs and ValviDex/Keyboard conditions read).
global using CrashReportDialog = WelreLio.Dialogs.ErrorReportDialog;
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    /// <summary>How opening a link or file outside the program ended; the default value: it opened.</summary>
    public enum ExternalLauncherType
    {
        /// <summary>The file is not there.</summary>
        ___xxx___xx_x_xxx_ = 1,
        /// <summary>No application opens it.</summary>
        _x_x_x__xx_xx_xxxx_x,
        /// <summary>The system refused access.</summary>
        __xxx____x_xx__x_xx_x_x,
        /// <summary>A file type the program does not open as a file.</summary>
        _x__x_x_x_x_x__xxxxx___,
    }

    /// <summary>The application's actions that DistribHelpers hands links and arguments to.</summary>
    public partial class ______xxxxx__x____xxxxxx
    {
        /// <summary>The window dialogs open above: the main window.</summary>
        public static Window MainWindow => App.MainWindow.Window;

        /// <summary>Opens a brain command link: the built main window's brain link handler (TryOpenBrainLink), which the
        /// twin dispatch 006 BrowserRequestHandler.OnBeforeBrowse hands the same links to; it hands a link to
        /// UrlCommandHandler only past its check against the brain link prefix, a hidden string.</summary>
        public static void OpenBrainLink(string url) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.__x_xx___x_xx_xx__x____(url);

        /// <summary>Opens a shared item's link: the built main window's program-link handler, which 006
        /// BrowserRequestHandler hands the same links to.</summary>
        public static void _xx_x_xxxx_x_x_x__xxx_x_(string url) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.HandleLink(url);

        /// <summary>Opens the files handed to the program: the built main window's file handler (OpenFiles), which
        /// 006 BrowserRequestHandler hands an open-file link's path to.</summary>
        public static void OpenFiles(string[] arguments) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.OpenFiles(arguments);

        /// <summary>Saves what is open; the brains save as they change, so nothing is waiting here.</summary>
        public static void _xxx_x__x_______x__x___x(bool askFirst)
        {
        }
    }

    /// <summary>The crash report dialog DistribHelpers opens is the built Dialogs/ErrorReportDialog.cs (its twin
    /// Desktop/DesktopUtil.cs: CrashReportDialog(isFatal, reportId)): its send flag and comment under the names it reads.</summary>
    internal static class CrashReportDialogNames
    {
        extension(WelreLio.Dialogs.ErrorReportDialog dialog)
        {
            internal bool _____x______xx______xxx_ => dialog.SendReport;

            internal string ___x____x_x_x____x__x_xx => dialog.Comment;
        }
    }
}

namespace WelreLio._xxxxxx__xx__xx_xxxxxx
{
    public static class __x__xxx_xxxxxx_x__xx__x
    {
        /// <summary>The file name's extension, with its dot.</summary>
        public static string __x____xx_xxxx___xxx_x(string fileName) => Path.GetExtension(fileName);
    }
}

namespace WelreLio.___x___x_x__xxx_x_xx_xx
{
    public static class ScaledImageDecoder
    {
        /// <summary>Decodes an image file, scaled to the size asked for (-1: as it is).</summary>
        public static SKBitmap _xx_x___xx_x__xx_xx_xx_(string path, int width, int height)
        {
            var bitmap = SKBitmap.Decode(path);
            if (bitmap == null || width == -1 || height == -1)
                return bitmap;
            var resized = bitmap.Resize(new SKImageInfo(width, height), SKFilterQuality.High);
            bitmap.Dispose();
            return resized;
        }
    }
}
