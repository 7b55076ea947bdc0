// Gap: names the Windows desktop utilities (NativeDesktopUtilities.cs beside this file) call on their app state and main stage,
// which 015's unbuilt scrambled Design folder declares (___xx__x___x__xxx__xxx/_xx_____xx_xxxx_xx__xxx_*.cs, the app state) or
// nobody declares (the main stage _x_xxx____x_x_x_xxxx_xxx).
// - Joined: the app state is the built app facade WelreLio.App (015 _xx_x_xx___xxxx_xxxxxx_x/AppFacade*.cs), the main stage the
//   built main window (015 _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs; the class casts it to an Xwt window and tests
//   windows against it), see the class's using aliases. The app state's dark-theme flag __xxx_xxxx_xxxxxx__xxx__ (light glyphs
//   and logo, the dark window styles) is the facade's IsDarkTheme; its exit ____x_xxx_xx__xxx_x____ (five flags, then
//   Application.Exit) is the UI start's DesktopApp.Shutdown with the same five flags (as 006 UpdateManagerGaps.cs joins the update
//   logic's exit); the main stage in front __x_x_xxxxx_x____x_x__xx is the main window's current one.
// - Written from the Design file: the development-build check _x___x__xx___x__x____xx (the entry assembly's version is x.0.0.0),
//   and the custom title-bar flag __xx_x____x_xx__x_x____, false: its private setter is set by no file of the tree.
// - The clipboard type of the item package _x__xxxxx__x___x___x__xx: the package class's assembly-qualified name, as the Design
//   file declares it (_xx_____xx_xxxx_xx__xxx_.3.cs) and the macOS twin joins it (005 NativeDesktopUtilitiesGaps.cs); the package
//   here is the built Bundle.
// - Joined: the Design helpers' clipboard read GetClipboardData is the built DistribHelpers.GetClipboardData (the
//   readable copy, 006 Desktop/Wpf/WpfNativeDesktopUtilities.cs, calls DesktopHelpers.GetClipboardData at that step).
// - Written (declared nowhere under any name; the readable copy names them Imaging.FileIcons.GetIcon and
//   Imaging.BitmapConverter.ToBitmapSource): a file's icon as a bitmap (the shell's icon of the file) and a GDI bitmap as a
//   WPF bitmap source.
// - Joined: the updater's file name the class looks for beside the launch path (UpdaterSettings.UpdaterFiles
//   .UpdaterFileName; the readable copy's UpdaterSettings.Files.ExecutableName) is the built update logic's
//   WindowsUpdateLogic.UpdaterFileName (006 WinDesktop/Platform), which it copies from beside the entry assembly; and the readable
//   copy's typeof(App) at the window-icon step confirms the app state as the app facade.
// - Written: the path 006's Windows Main (SELREREX.WelreLioApp) launches the program by, which the class starts the updater
//   beside: the entry assembly, which that Main starts again on a restart (its other version, 013 SELREREX/WelreLioApp.cs,
//   holds it as ApplicationLaunchPath and points it at the launcher next to it). Declared here, as Main comes in with the class.
// - Joined: the Design helpers' colour adapter EnsureVisibleColor (the readable copy's DesktopHelpers.AdaptColor at the
//   same step) is the built DistribHelpers.EnsureVisibleColor (the same rule: too dark a colour in the dark theme, too light in
//   the light one, gives the contrast fallback); the layout helper's rectangle scaling XwtWidgetHelper.__xx_x__x_xx___xxx____x
//   is the built WidgetExtensions.Scale (as 015 MainWindowGaps.cs joins the main window's layout helper).
// - Written: the element-style helper ______xxxxx______xx____x, a private member of the class in its readable copy
//   (ApplyElementStyle), with its behaviour: the style of the given key, or else the first style of the theme dictionary
//   (ThemeStyleGaps.cs) made for the element's type name; a combo box's item style; the dictionary merged into the element's.
//   The Skia back-end kind SkiaBackendType, declared nowhere (the class answers CPU, its only member called).
//   The Skia test view SkiaTestView, declared nowhere under any name (every version makes one from the window, and
//   the contract's ISkiaTestView holds no member): a Skia WPF element.
// - Joined: the attachment web view the class makes is the built 006 view CefAttachmentWebView (on its built
//   placement kind WebViewPlacement, which the class's version names _xx__x_xxxxxxxxxx_xx_xx_; renamed in the class); its
//   static focus flag HasKeyboardFocus (the 013 readable copy's AttachmentWebView.HasFocus, set on the browser's focus
//   events) is whether keyboard focus is inside such a view. The web view's focus holder WebViewFocusHolder, called instead of
//   the app's paste and select-all while a web view has the focus, is declared nowhere and no file shows what it does: the
//   browser handles its own paste and select-all keys, so it does nothing.
// - Joined: the main stage's active brain _x_x__xxx_x_xx__xxxx____ (the readable copy's MainWindow.ActiveBrain) is the brain view
//   in front (the main window's ___x___xxxxxx_x_xxx_xx__), its brain canvas (BrainCanvas, whose Redraw the class calls) that
//   view's drawing, redrawn by the view's own Redraw; the branding's icon name Branding (Branding.IconName) is the
//   built edition settings' (015 __x_x__xxx_x_______xxx_/_xxxxx_x_xx_xxx_xxxxxx.cs, the same members in the same order as
//   015 PdfExportWindow.cs's DeviceProfile); the app state's settings _xxx__x_______x_x__xx_x_ (App.Settings) are the facade's
//   Settings, their smooth-animation flag its SmoothAnimations.
// - Written: the main stage's title-bar menu host MenuHost (MenuHost), which the class's own title bar sets, and
//   whether the title bar is built HasMenuHost (HasTitleBar: a menu host is set); the floating windows
//   OpenFloatingWindows (FloatingWindow.GetAll / RefreshAll): the open windows set up as 015 FloatingWindow.cs sets itself up
//   (undecorated, out of the taskbar), redrawn by redrawing their canvas.
// - Refusing: the native-services start WindowsNativeServices._____x_xx__xxxxxx__x___x (the readable copy's
//   NativeServices.Initialize), which no version of any file holds and nothing built calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace WelreLio._xx__xx__x___x__xx______.WpfDesktop
{
    internal static class DesktopImaging
    {
        internal static class FileIcons
        {
            public static System.Drawing.Bitmap _x___x__x_____x__xxxx(string path)
            {
                using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(path))
                    return icon?.ToBitmap();
            }
        }

        internal static class BitmapConverter
        {
            [System.Runtime.InteropServices.DllImport("gdi32.dll")]
            private static extern bool DeleteObject(IntPtr handle);

            public static System.Windows.Media.Imaging.BitmapSource _xx____x_x_x______x__x__(System.Drawing.Bitmap bitmap)
            {
                var handle = bitmap.GetHbitmap();
                try
                {
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(handle);
                }
            }
        }
    }

    internal static class UpdaterSettings
    {
        internal static class UpdaterFiles
        {
            public static string UpdaterFileName => WelreLio.WinDesktop.Platform.WindowsUpdateLogic.UpdaterFileName;
        }
    }

    internal static class AppStateNames
    {
        extension(WelreLio.App)
        {
            public static bool __xxx_xxxx_xxxxxx__xxx__ => WelreLio.App.IsDarkTheme;

            public static bool __xx_x____x_xx__x_x____ => false;

            public static bool _x___x__xx___x__x____xx
            {
                get
                {
                    var version = Assembly.GetEntryAssembly()!.GetName()!.Version!;
                    return version.Minor == 0 && version.Build == 0 && version.Revision == 0;
                }
            }

            public static string _x__xxxxx__x___x___x__xx => typeof(WelreLio.Core.Bundles.Bundle).AssemblyQualifiedName;

            public static bool ____x_xxx_xx__xxx_x____(bool resetState, bool isVisible, bool openStart, bool loadLicense, bool allowStartup) =>
                WelreLio.Desktop.DesktopApp.Shutdown(resetState, isVisible, openStart, loadLicense, allowStartup);
        }

        extension(SELREREX.WelreLioApp)
        {
            public static string ApplicationLaunchPath => Assembly.GetEntryAssembly().Location;
        }

        extension(WelreLio.___xx__x___x__xxx__xxx.___x_xx_xx_x__xx______xx)
        {
            public static object GetClipboardData(Xwt.TransferDataType dataType) =>
                WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetClipboardData(dataType);

            public static Xwt.Drawing.Color EnsureVisibleColor(Xwt.Drawing.Color color) =>
                WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.EnsureVisibleColor(color);
        }

        extension(WelreLio.WindowsFrontEnd.FrontEndPlatform.CefAttachmentWebView)
        {
            public static bool HasKeyboardFocus
            {
                get
                {
                    for (var element = System.Windows.Input.Keyboard.FocusedElement as System.Windows.DependencyObject; element != null;
                         element = System.Windows.Media.VisualTreeHelper.GetParent(element))
                    {
                        if (element is WelreLio.WindowsFrontEnd.FrontEndPlatform.CefAttachmentWebView)
                            return true;
                    }
                    return false;
                }
            }
        }

        extension(WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow)
        {
            public static WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow __x_x_xxxxx_x____x_x__xx =>
                WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;

            public static WelreLio.BrainView _x_x__xxx_x_xx__xxxx____ =>
                WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.___x___xxxxxx_x_xxx_xx__;
        }

        extension(WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow stage)
        {
            public object MenuHost
            {
                get => menuHosts.TryGetValue(stage, out var host) ? host : null;
                set => menuHosts.AddOrUpdate(stage, value);
            }

            public bool HasMenuHost => stage.MenuHost != null;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> menuHosts =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();

        extension(WelreLio.BrainView view)
        {
            public WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_.BrainCanvas __x__xxx_xx__x__xx_x____ =>
                new WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_.BrainCanvas(view);
        }

        extension(WelreLio.App)
        {
            public static WelreLio.Desktop.AppUserSettings _xxx__x_______x_x__xx_x_ => WelreLio.App.Settings;
        }

        extension(WelreLio.Desktop.AppUserSettings settings)
        {
            public bool __xxxxxxxx_xxxxxxx_x_x => settings.SmoothAnimations;
        }
    }

    internal sealed partial class NativeDesktopUtilities
    {
        private void ______xxxxx______xx____x(System.Windows.FrameworkElement element, string styleKey, string targetTypeName)
        {
            if (styleKey != null)
            {
                element.Style = (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[styleKey];
            }
            else
            {
                foreach (var resource in ThemeResources.__x_x_x___x_x__x_x_xx___.Values)
                {
                    if (resource is System.Windows.Style style && style.TargetType.IsAssignableFrom(element.GetType()) &&
                        style.TargetType.ToString() == targetTypeName)
                    {
                        element.Style = style;
                        break;
                    }
                }
            }
            if (element is System.Windows.Controls.ComboBox comboBox)
            {
                comboBox.ItemContainerStyle = (System.Windows.Style)ThemeResources.__x_x_x___x_x__x_x_xx___[Decode("", "F\u00b2\u001E\u00bd\u00a8\u00c4")];
            }
            element.Resources.MergedDictionaries.Add(ThemeResources.__x_x_x___x_x__x_x_xx___);
        }
    }

    internal static class WebViewFocusHolder
    {
        public static void _x__x__xxxx____xx_xx____()
        {
        }
    }

    internal static class WindowsNativeServices
    {
        public static void _____x_xx__xxxxxx__x___x() => throw new NotSupportedException();
    }

    internal sealed class SkiaTestView : SkiaSharp.Views.WPF.SKElement, WelreLio.Testing.ISkiaTestView
    {
        public SkiaTestView(Xwt.Window window)
        {
        }
    }
}

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public enum SkiaBackendType
    {
        CPU
    }

    internal static class OpenFloatingWindows
    {
        public static IEnumerable<Xwt.Window> GetFloatingWindows() =>
            Xwt.WindowFrame.OpenWindows.OfType<Xwt.Window>().Where(window => !window.Decorated && !window.ShowInTaskbar);

        public static void _x_x_x_xxx______x___x_xx()
        {
            foreach (var window in GetFloatingWindows())
                (window.Content as Xwt.Canvas)?.QueueDraw();
        }
    }

    internal static class Branding
    {
        public static string _x_xx__xx_xx_x______x__x => WelreLio.__x_x__xxx_x_______xxx_._xxxxx_x_xx_xxx_xxxxxx.___xx_xx__xxx__xxx_____x;
    }

    internal static class XwtWidgetHelper
    {
        public static Xwt.Rectangle __xx_x__x_xx___xxx____x(Xwt.Rectangle rectangle, double factor) => WelreLio.Ui.WidgetExtensions.Scale(rectangle, factor);
    }
}

namespace WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_
{
    public sealed class BrainCanvas
    {
        private readonly WelreLio.BrainView view;

        public BrainCanvas(WelreLio.BrainView view)
        {
            this.view = view;
        }

        public void __xx_____xxxx_x____xx__() => view.Redraw();
    }
}
