/*
 * Adapts the app's platform-neutral desktop interface to Windows and WPF. Most members take an Xwt
 * window or widget, get its WPF backend through Toolkit.CurrentEngine.GetNativeWindow or
 * GetNativeWidget, and then work on the WPF element, its Win32 handle or a GDI device context.
 * Theme members read styles from the shared ThemeResources dictionary, and BuildCustomTitleBar
 * builds a replacement caption row from the nested CaptionButton control. Other members start
 * external processes, move data through the WPF clipboard in the app's own package format, and
 * convert images between Skia, GDI, WPF and Xwt. Many literal strings are produced at runtime by
 * Unscramble, and several interface members are empty or return fixed values here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection; // for Assembly
using System.Runtime.InteropServices; // for DllImport
using IWshRuntimeLibrary; // for IWshShortcut
using System.Security.Principal;
using WelreLio.Core;
using WelreLio.Exchange;
using WelreLio.SkiaCommon;
using WelreLio.Stage;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.WPFBackend;

namespace WelreLio.Desktop.Wpf
{
    internal sealed partial class WpfNativeDesktopUtilities : INativeDesktopUtilities
    {
        /// <summary>
        /// Lazily built cache behind PreviewableExtensions; it stays null until that getter first
        /// runs and is then reused for the object's lifetime.
        /// </summary>
        private List<string> previewableExtensions;
        /// <summary>
        /// GDI query for one capability of a device context; the index values used here come from
        /// the DeviceCap enum at the end of the class.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);
        /// <summary>
        /// Win32 window placement; SetWindowBounds passes flag 4 (SWP_NOZORDER), so the
        /// hWndInsertAfter argument of 0 is ignored and the z-order is left alone.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int flags);
        /// <summary>
        /// Fills the outer window rectangle in screen pixels, including the non-client frame.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hWnd, out WpfNative.Rect rect);
        /// <summary>
        /// Standard Win32 show command, used as nShow when the shell opens the properties sheet.
        /// </summary>
        const int SW_SHOW = 5;
        /// <summary>
        /// Tells ShellExecuteEx to resolve the verb through the item's ID list, which
        /// ShowFileProperties needs for its verb to be found.
        /// </summary>
        const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;

        /// <summary>
        /// CharSet.Auto must match the CharSet on ShellExecuteInfo so that the string fields
        /// marshal in the same encoding the chosen entry point expects.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShellExecuteEx(ref ShellExecuteInfo info);

        /// <summary>
        /// Created once per process from a name that Unscramble builds when the class is first
        /// initialized.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", "\u00ADx´d±\u001A\u0097I"));

        /// <summary>
        /// Returns a new bitmap in which every pixel that is not fully transparent has been passed
        /// through DesktopHelpers.AdaptColor; fully transparent pixels keep their value.
        /// </summary>
        public Xwt.Drawing.Image AdaptImageToTheme(Xwt.Drawing.Image image)
        {
            // Rasterizes at scale 1 on screens at or below 100% and at scale 2 for anything
            // higher, so a 150% primary screen also gets a 2x bitmap.
            Xwt.Drawing.BitmapImage bitmap = image.ToBitmap(Xwt.Desktop.PrimaryScreen.ScaleFactor <= 1d ? 1 : 2, Xwt.Drawing.ImageFormat.Other);
            for (int x = 0; x < bitmap.PixelWidth; x++)
            {
                for (int y = 0; y < bitmap.PixelHeight; y++)
                {
                    // Skipping alpha 0 keeps transparent areas from being recoloured, which would
                    // otherwise alter their stored color values.
                    if (bitmap.GetPixel(x, y).Alpha != 0d)
                    {
                        bitmap.SetPixel(x, y, DesktopHelpers.AdaptColor(bitmap.GetPixel(x, y)));
                    }
                }
            }
            return bitmap;
        }

        public bool IsMac()
        {
            return false;
        }

        public bool IsLinux()
        {
            return false;
        }

        /// <summary>
        /// Classifies the theme by brightness: the sum of the menu bar color's R, G and B (0 to
        /// 765) must be below 380, about half of full white. For example, 240,240,240 sums to 720
        /// and counts as light, while 43,43,43 sums to 129 and counts as dark.
        /// </summary>
        public bool IsSystemDarkTheme()
        {
            return System.Windows.SystemColors.MenuBarColor.R + System.Windows.SystemColors.MenuBarColor.G + System.Windows.SystemColors.MenuBarColor.B < 380;
        }

        /// <summary>
        /// True only when the current Windows identity's token is in the built-in Administrators
        /// role.
        /// </summary>
        public bool IsRunningAsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Returns true once the updater process has started and a full shutdown has been queued on
        /// the application thread, so the caller should expect the app to exit soon after. Returns
        /// false, with the app left running, when the updater is missing or fails to start.
        /// </summary>
        public bool StartUpdaterAndExit(bool restart)
        {
            if (TryLaunchUpdater())
            {
                Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                {
                    App.Shutdown(true, restart, true, true, false);
                }), true);
                return true;
            }
            return false;
        }

        public void InitializeServices()
        {
            NativeServices.Initialize();
        }

        /// <summary>
        /// Looks for the updater executable next to the entry assembly and starts it with a
        /// formatted argument string built from the current process id and the entry assembly path.
        /// </summary>
        private bool TryLaunchUpdater()
        {
            string entryPath = Assembly.GetEntryAssembly().Location;
            string updaterPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(entryPath), UpdaterSettings.Files.ExecutableName);
            // A missing updater file skips the try block and goes straight to the error log below.
            if (System.IO.File.Exists(updaterPath))
            {
                try
                {
                    new System.Diagnostics.Process
                    {
                        StartInfo =
                        {
                            FileName = updaterPath,
                            Arguments = string.Format(Unscramble("", "+\u0089\u00804"), System.Diagnostics.Process.GetCurrentProcess().Id, entryPath)
                        }
                    }.Start();
                    return true;
                }
                catch (Exception)
                {
                }
            }
            // Logged both when the updater file does not exist and when Process.Start threw.
            Logger.Error(LogText.Format(Unscramble("¡\u009Fq}qej\u0005CC_3);?2\nK\u0014\u0018éëëñ²", "ø£Æ\u0090&IÕþT"), Array.Empty<object>()), 110);
            return false;
        }

        /// <summary>
        /// Transforms each character by XOR with ((seed + 7·i) mod 255). The seed is the sum of the
        /// key's first four characters, so the key needs at least four characters and only those
        /// four affect the result. The output has the same length as the input, and running it
        /// again with the same key restores the input because XOR undoes itself. For example, a
        /// seed of 100 gives masks 100, 107, 114 for positions 0, 1 and 2.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The char additions are done as int, and the cast back to char keeps only the low 16
            // bits of the sum.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + i*7) % 255; it lies in 0 to 254
                // and can only change the low 8 bits of each character.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reports whether the main window's display uses a scale other than exactly 100% or 200%,
        /// first from GDI's logical DPI and then from the ratio of physical to logical resolution.
        /// Without a main window it answers false.
        /// </summary>
        public bool HasUnsupportedDpiScaling()
        {
            System.Drawing.Graphics graphics = GetMainWindowGraphics();
            if (graphics == null)
            {
                return false;
            }
            float dpiX = graphics.DpiX;
            float dpiY = graphics.DpiY;
            // 96 DPI is the 100% baseline: 144 DPI gives 1.5 and returns true at once, while 192
            // DPI gives 2 and moves on to the device check.
            float scaleX = dpiX / 96f;
            float scaleY = dpiY / 96f;
            if (!((scaleX == 1f || scaleX == 2f) && (scaleY == 1f || scaleY == 2f)))
            {
                return true;
            }
            // Even when logical DPI looks fine, a device scale other than 1 or 2 (for example 1.25
            // from 1350/1080) still counts as unsupported.
            float deviceScale = GetDeviceScaleFactor();
            return !(deviceScale == 1f || deviceScale == 2f);
        }

        /// <summary>
        /// Returns the WPF horizontal DPI scale of the window's monitor, for example 1.5 at 144
        /// DPI. It falls back to 1 when the backend is not a WindowFrameBackend or when any step
        /// throws; exceptions are logged together with the window and the exception text.
        /// </summary>
        public double GetWindowScaleFactor(Window window)
        {
            try
            {
                WindowFrameBackend backend = Toolkit.CurrentEngine.GetNativeWindow(window) as WindowFrameBackend;
                if (backend == null)
                {
                    return 1d;
                }
                System.Windows.DpiScale dpi = System.Windows.Media.VisualTreeHelper.GetDpi(backend.Window);
                return dpi.DpiScaleX;
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble("1\u0016õëêµòÌÞ\u0091ÊÚ²¿½¾\u0094\u008CÐ\u0084\u009Dga}uE\tVV]1#!z\u0007\u0007\u001DV", "") + string.Format("{0}", window) + Unscramble("^K", "w¦Lù\u008EÍÁkØ(") + string.Format("{0}", ex), Array.Empty<object>()), 163);
                return 1d;
            }
        }

        /// <summary>
        /// Changes WPF's always-on-top flag directly; the backend cast assumes the window has a
        /// WindowFrameBackend.
        /// </summary>
        public void SetTopmost(Window window, bool topmost)
        {
            (Toolkit.CurrentEngine.GetNativeWindow(window) as WindowFrameBackend).Window.Topmost = topmost;
        }

        /// <summary>
        /// Creates a new GDI Graphics for the main window's Win32 handle on every call, so each
        /// caller holds its own object. Returns null when there is no main window or its backend is
        /// not a WindowFrameBackend.
        /// </summary>
        public System.Drawing.Graphics GetMainWindowGraphics()
        {
            if (MainWindow.Instance == null)
            {
                return null;
            }
            WindowFrameBackend backend = Toolkit.CurrentEngine.GetNativeWindow((Window)MainWindow.Instance) as WindowFrameBackend;
            if (backend == null)
            {
                return null;
            }
            return System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(backend.Window).Handle);
        }

        /// <summary>
        /// Divides the physical vertical resolution (DESKTOPVERTRES) by the logical one (VERTRES)
        /// of the main window's device context. For example, 2160 physical over 1080 logical gives
        /// 2. Without a main window the result is 1.
        /// </summary>
        public float GetDeviceScaleFactor()
        {
            System.Drawing.Graphics graphics = GetMainWindowGraphics();
            if (graphics == null)
            {
                return 1f;
            }
            IntPtr hdc = graphics.GetHdc();
            int logicalHeight = GetDeviceCaps(hdc, (int)DeviceCap.VERTRES);
            return (float)GetDeviceCaps(hdc, (int)DeviceCap.DESKTOPVERTRES) / logicalHeight;
        }

        /// <summary>
        /// Supported preview extensions minus one excluded entry, built once on first read; later
        /// reads return the same list and do not pick up changes to the source set.
        /// </summary>
        public IReadOnlyCollection<string> PreviewableExtensions
        {
            get
            {
                if (previewableExtensions == null)
                {
                    previewableExtensions = new List<string>();
                    previewableExtensions.AddRange(WpfNative.InteractiveFilePreview.SupportedExtensions);
                    // List.Remove drops only the first matching entry and does nothing if the
                    // value is absent.
                    previewableExtensions.Remove(Unscramble("", "×C¼\u0007ä\u0016t]Ú¿"));
                }
                return previewableExtensions;
            }
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE. A missing key, a non-string value (the cast
        /// throws) or any registry error gives an empty string, while a missing value name gives
        /// null, because GetValue returns null and the cast passes it through.
        /// </summary>
        private string ReadLocalMachineValue(string keyPath, string valueName)
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                if (key == null)
                {
                    return "";
                }
                return (string)key.GetValue(valueName);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Runs a WMI query and returns one property of the first object returned; the loop stops
        /// after one item. With no results or on any WMI error (logged), the initial empty name is
        /// returned.
        /// </summary>
        public string GetOperatingSystemName()
        {
            string name = string.Empty;
            try
            {
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(Unscramble("\u0017\u000E\u001E\u001C#3N6\u001Dóþø÷ñ\u0086ëæô\u008Fé\u0087¾°ÖÞ¬µrlbvjLBTi8;;30", "zõQ\u0082\u001B\u0080N"));
                foreach (System.Management.ManagementObject item in searcher.Get())
                {
                    name = item[Unscramble("ÊñçêÌÃÝ", "y\u0014q\u008AÊµÜÈË?")].ToString();
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble("\u000B'.\u000C\u0018Q\u001F\u001AòùýõÅ\u0089ÿä\u009E«\u00AD¾¿ÛÈ", "") + string.Format("{0}", ex), Array.Empty<object>()), 239);
            }
            return name;
        }

        /// <summary>
        /// Hard cast: a widget whose native form is not a WPF FrameworkElement throws here, and
        /// every widget-based helper below goes through this method.
        /// </summary>
        private System.Windows.FrameworkElement GetNativeElement(Widget widget)
        {
            return (System.Windows.FrameworkElement)Toolkit.CurrentEngine.GetNativeWidget(widget);
        }

        /// <summary>
        /// Checks floating windows first and the main window last, so a handle matches when any
        /// window this app created owns it; with no main window, only floating windows are checked.
        /// </summary>
        public bool IsOwnWindowHandle(IntPtr handle)
        {
            foreach (FloatingWindow floatingWindow in FloatingWindow.GetAll())
            {
                if (GetWindowHandle(floatingWindow) == handle)
                {
                    return true;
                }
            }
            if (MainWindow.Instance == null)
            {
                return false;
            }
            return GetWindowHandle(MainWindow.Instance) == handle;
        }

        /// <summary>
        /// Maps the element's top-left corner into its immediate logical parent's coordinates; this
        /// requires that parent to also be a visual ancestor, or TransformToAncestor throws.
        /// </summary>
        public Point GetPositionInParent(Widget widget)
        {
            System.Windows.FrameworkElement element = GetNativeElement(widget);
            System.Windows.Point position = element.TransformToAncestor((System.Windows.Media.Visual)element.Parent).Transform(new System.Windows.Point(0d, 0d));
            return new Point(position.X, position.Y);
        }

        public Rectangle GetBoundsInParent(Widget widget)
        {
            Point position = GetPositionInParent(widget);
            // A widget that reports zero size falls back to WPF's measured DesiredSize, so the
            // rectangle still has extent.
            if (widget.Size == Size.Zero)
            {
                System.Windows.FrameworkElement element = GetNativeElement(widget);
                return new Rectangle(position.X, position.Y, element.DesiredSize.Width, element.DesiredSize.Height);
            }
            return new Rectangle(position.X, position.Y, widget.Size.Width, widget.Size.Height);
        }

        public bool IsWidgetLoaded(Widget widget)
        {
            return GetNativeElement(widget).IsLoaded;
        }

        /// <summary>
        /// PointToScreen yields device pixels, and dividing by the DPI scale converts them back to
        /// device-independent units. For example, at 150% a screen point of (300, 150) becomes
        /// (200, 100). The horizontal scale is applied to both axes.
        /// </summary>
        public Point GetScreenPosition(Widget widget)
        {
            System.Windows.FrameworkElement element = GetNativeElement(widget);
            System.Windows.Point position = element.PointToScreen(new System.Windows.Point(0d, 0d));
            System.Windows.DpiScale dpi = System.Windows.Media.VisualTreeHelper.GetDpi(element);
            double scale = dpi.DpiScaleX;
            return new Point(position.X / scale, position.Y / scale);
        }

        /// <summary>
        /// Combines the DPI-corrected screen origin with the Xwt widget size, so both parts are in
        /// device-independent units.
        /// </summary>
        public Rectangle GetScreenBounds(Widget widget)
        {
            Point position = GetScreenPosition(widget);
            return new Rectangle(position.X, position.Y, widget.Size.Width, widget.Size.Height);
        }

        /// <summary>
        /// On this platform points pass through unchanged; the widget argument is ignored.
        /// </summary>
        public Point TranslatePoint(Widget widget, Point point)
        {
            return point;
        }

        public Point ConvertToDevicePoint(Point point)
        {
            return point;
        }

        /// <summary>
        /// Routes all later mouse input to this element until ReleaseMouseCapture is called with
        /// the same widget.
        /// </summary>
        public void CaptureMouse(Widget widget)
        {
            GetNativeElement(widget).CaptureMouse();
        }

        public void ReleaseMouseCapture(Widget widget)
        {
            GetNativeElement(widget).ReleaseMouseCapture();
        }

        public void InvalidateWidget(Widget widget)
        {
        }

        public void OnWindowCreating(Window window)
        {
        }

        /// <summary>
        /// WPF accepts AllowsTransparency only before the window is first shown and throws
        /// afterwards, so this must run on a window that has not been displayed yet.
        /// </summary>
        public void MakeWindowTransparent(Window window)
        {
            WindowBackend backend = (WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window);
            backend.Window.AllowsTransparency = true;
            backend.Window.Background = System.Windows.Media.Brushes.Transparent;
        }

        public void ApplyStyle(Widget widget, string styleKey, string targetTypeName)
        {
            System.Windows.FrameworkElement element = GetNativeElement(widget);
            ApplyElementStyle(element, styleKey, targetTypeName);
        }

        /// <summary>
        /// With a key, applies that style directly; an unknown key gives a null style and clears
        /// any explicit one. Without a key, takes the first dictionary Style whose TargetType is
        /// assignable from the element's type and whose type name equals targetTypeName exactly. A
        /// ComboBox also receives a fixed item-container style. Finally the theme dictionary is
        /// merged into the element's resources so that resource lookups inside it resolve.
        /// </summary>
        private void ApplyElementStyle(System.Windows.FrameworkElement element, string styleKey, string targetTypeName)
        {
            if (styleKey != null)
            {
                element.Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
            }
            else
            {
                foreach (object resource in ThemeResources.Dictionary.Values)
                {
                    System.Windows.Style style = resource as System.Windows.Style;
                    if (style != null)
                    {
                        // Both tests must pass: assignability alone could match a base-type style
                        // first, and name equality alone could match an unrelated type with the
                        // same name.
                        if (style.TargetType.IsAssignableFrom(element.GetType()) && style.TargetType.ToString() == targetTypeName)
                        {
                            element.Style = style;
                            break;
                        }
                    }
                }
            }
            if (element is System.Windows.Controls.ComboBox)
            {
                ((System.Windows.Controls.ComboBox)element).ItemContainerStyle = (System.Windows.Style)ThemeResources.Dictionary[Unscramble("", "F²\u001E½¨Ä")];
            }
            // This adds the dictionary again on every call for the same element, so repeated
            // styling adds further merged entries.
            element.Resources.MergedDictionaries.Add(ThemeResources.Dictionary);
        }

        public void SetWindowStyle(Window window, string styleKey)
        {
            ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
        }

        /// <summary>
        /// Moves and resizes the native window in screen pixels, truncating the rectangle's double
        /// values to int. The identical SetWindowPos call is issued twice in a row.
        /// </summary>
        public void SetWindowBounds(Window window, Rectangle bounds)
        {
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(GetWpfWindow(window));
            IntPtr handle = helper.Handle;
            SetWindowPos(handle, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 4);
            SetWindowPos(handle, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 4);
        }

        /// <summary>
        /// Returns the native outer bounds in screen pixels, converted from the Win32
        /// left/top/right/bottom form to position plus width and height.
        /// </summary>
        [UmbraPreserve]
        public Rectangle GetWindowRect(Window window)
        {
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(GetWpfWindow(window));
            WpfNative.Rect rect;
            GetWindowRect(helper.Handle, out rect);
            return new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// Chooses the styling target in fixed order: the parent window's main menu bar, then a
        /// context menu, and otherwise the parent menu item's element. Only the first applicable
        /// target is styled.
        /// </summary>
        public void SetMenuStyle(Menu menu, string styleKey)
        {
            MenuBackend backend = (MenuBackend)menu.Backend;
            if (backend.ParentWindow != null)
            {
                backend.ParentWindow.mainMenu.Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
                return;
            }
            if (backend.ContextMenu != null)
            {
                backend.ContextMenu.Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
                return;
            }
            (backend.ParentItem.Item as System.Windows.FrameworkElement).Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
        }

        public void SetMenuItemStyle(MenuItem menuItem, string styleKey)
        {
            (((MenuItemBackend)menuItem.MenuItemBackend).Item as System.Windows.FrameworkElement).Style = (System.Windows.Style)ThemeResources.Dictionary[styleKey];
        }

        /// <summary>
        /// In dark theme the main window gets one of two styles depending on whether the custom
        /// title bar is on, and every other window gets a third. In light theme only a main window
        /// with the custom title bar gets a style, and other windows keep their current one.
        /// Afterwards, if branding names an icon, the window icon is loaded from an embedded PNG.
        /// </summary>
        public void ApplyWindowTheme(Window window)
        {
            WindowBackend backend = (WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window);
            if (App.IsDarkTheme)
            {
                if (window is MainWindow)
                {
                    if (App.UseCustomTitleBar)
                    {
                        SetWindowStyle(window, Unscramble("\u0095¹\u00AD\u008D\u00A0\u009B\u009FfGpqqqDZ_->", "Â\u0093©Ñ"));
                    }
                    else
                    {
                        SetWindowStyle(window, Unscramble("3\u001F÷çÞõÅÍøßÓ\u00A0¤¥", "E\u0011²n\u00AD"));
                    }
                }
                else
                {
                    SetWindowStyle(window, Unscramble("", "\u0006Gñb,\u001BÄ\u001CË\u0093oSd"));
                }
            }
            else if (window is MainWindow && App.UseCustomTitleBar)
            {
                SetWindowStyle(window, Unscramble("", ""));
            }
            if (!string.IsNullOrEmpty(Branding.IconName))
            {
                // Resource name is a fixed prefix, the branding icon name and a fixed suffix; a
                // name with no matching resource gives a null stream, and the decoder then throws.
                using (System.IO.Stream stream = Assembly.GetAssembly(typeof(App)).GetManifestResourceStream(Unscramble("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0rE]^.?\u000652\nE", "Ýê\u0001²À\u0082âÏ") + Branding.IconName + Unscramble("\u008CÙÞÐ", "ÔÏË2v\u0018Ù|kzL¥ºä")))
                {
                    System.Windows.Media.Imaging.PngBitmapDecoder decoder = new System.Windows.Media.Imaging.PngBitmapDecoder(stream, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);
                    // Uses the first decoded frame as the window icon.
                    backend.Window.Icon = decoder.Frames[0];
                }
            }
        }

        /// <summary>
        /// Opens the Windows system menu at the screen position of the window content's top-left
        /// corner.
        /// </summary>
        public void ShowSystemMenu(Window window)
        {
            WindowBackend backend = (WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window);
            Point position = GetScreenPosition(window.Content);
            System.Windows.SystemCommands.ShowSystemMenu(backend.Window, new System.Windows.Point(position.X, position.Y));
        }

        /// <summary>
        /// Assumes the window content is a Grid whose first row holds the title bar: Auto height
        /// shows it, and a zero height collapses it without removing its children.
        /// </summary>
        public void SetTitleBarVisible(Window window, bool visible)
        {
            System.Windows.Controls.Grid grid = ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Content as System.Windows.Controls.Grid;
            grid.RowDefinitions[0].Height = visible ? System.Windows.GridLength.Auto : new System.Windows.GridLength(0d);
        }

        /// <summary>
        /// Does nothing unless the custom title bar is enabled. The first build, when the window
        /// has no title bar yet, creates a left panel (icon and menu host) and a right panel
        /// (caption buttons), both in grid row 0 and column 0 and kept apart by left and right
        /// alignment. Later calls only move the main menu into the existing host. Setting
        /// mainWindow.MenuHost is what sends later calls down the first path.
        /// </summary>
        public void BuildCustomTitleBar(MainWindow mainWindow)
        {
            if (!App.UseCustomTitleBar)
            {
                return;
            }
            WindowBackend backend = (WindowBackend)Toolkit.CurrentEngine.GetNativeWindow((Window)mainWindow);
            System.Windows.Controls.Grid grid = backend.Window.Content as System.Windows.Controls.Grid;
            // The menu bar is taken out of the root grid first, since a WPF element can have only
            // one parent and is about to be placed in a StackPanel.
            if (backend.mainMenu != null)
            {
                grid.Children.Remove(backend.mainMenu);
            }
            if (mainWindow.HasTitleBar)
            {
                System.Windows.Controls.StackPanel existingMenuHost = mainWindow.MenuHost as System.Windows.Controls.StackPanel;
                // The existing host holds at most the previously placed menu, so its first child
                // is removed before the current menu is added.
                if (existingMenuHost.Children.Count > 0)
                {
                    existingMenuHost.Children.Remove(existingMenuHost.Children[0]);
                }
                if (backend.mainMenu != null)
                {
                    existingMenuHost.Children.Add(backend.mainMenu);
                }
            }
            else
            {
                System.Windows.Controls.StackPanel leftPanel = new System.Windows.Controls.StackPanel
                {
                    Height = 25d,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                // Under WindowChrome the caption row swallows mouse input, and this flag lets the
                // icon and menu inside the panel receive clicks.
                leftPanel.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
                System.Windows.Controls.Image icon = new System.Windows.Controls.Image { Margin = new System.Windows.Thickness(3d, 3d, 0d, 3d) };
                System.Windows.Media.Imaging.BitmapImage iconSource = new System.Windows.Media.Imaging.BitmapImage();
                // Dark theme picks one embedded icon resource and light theme another.
                string iconResource = App.IsDarkTheme ? Unscramble("", "µÜtS²6> {òæ¤\u0082") : Unscramble("}XR|7-:4O,\n\u0005\u0016ðäâ·éÊÏÒÙ°ä\u0086±±\u0082\u0082\u0083¹v~ewqU\u0003cR,-? -&\u0003\u0001\u0014äúÃùúË\u0085Â×§", "");
                using (System.IO.Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(iconResource))
                {
                    iconSource.BeginInit();
                    iconSource.StreamSource = stream;
                    // The stream is disposed as soon as the using block ends, which works because
                    // BitmapImage reads StreamSource during EndInit when the default OnDemand
                    // cache option is not in effect. A change of CacheOption here could leave the
                    // image unreadable.
                    iconSource.EndInit();
                }
                // Shared by the three handlers below: it prevents a second single-click press from
                // reopening the system menu until the mouse is released or leaves the icon.
                bool iconPressed = false;
                icon.Source = iconSource;
                icon.MouseDown += (sender, args) =>
                {
                    // ClickCount distinguishes the presses of a double-click: press one opens the
                    // system menu, and a left-button second press closes the window.
                    if (args.ClickCount == 1 && !iconPressed)
                    {
                        iconPressed = true;
                        ShowSystemMenu(mainWindow);
                        return;
                    }
                    if (args.ClickCount == 2 && args.ChangedButton == System.Windows.Input.MouseButton.Left)
                    {
                        System.Windows.SystemCommands.CloseWindow(backend.Window);
                    }
                };
                icon.MouseLeave += (sender, args) =>
                {
                    iconPressed = false;
                };
                icon.MouseUp += (sender, args) =>
                {
                    iconPressed = false;
                };
                System.Windows.Controls.StackPanel menuHost = new System.Windows.Controls.StackPanel
                {
                    VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                    Margin = new System.Windows.Thickness(5d, 0d, 0d, 2d)
                };
                if (backend.mainMenu != null)
                {
                    menuHost.Children.Add(backend.mainMenu);
                }
                leftPanel.Children.Add(icon);
                leftPanel.Children.Add(menuHost);
                System.Windows.Controls.Grid.SetColumn(leftPanel, 0);
                System.Windows.Controls.Grid.SetRow(leftPanel, 0);
                grid.Children.Add(leftPanel);
                System.Windows.Controls.StackPanel rightPanel = new System.Windows.Controls.StackPanel
                {
                    Height = 25d,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                rightPanel.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
                // The 3-unit top margins, and the extra right margin on the close button, match
                // the overflow that CaptionButton.OnRender paints when hovered.
                CaptionButton minimizeButton = new CaptionButton(CaptionButton.CaptionButtonKind.Minimize, backend.Window) { Margin = new System.Windows.Thickness(0d, 3d, 0d, 0d), Width = 44d, Height = 22d };
                CaptionButton maximizeButton = new CaptionButton(CaptionButton.CaptionButtonKind.Maximize, backend.Window) { Margin = new System.Windows.Thickness(0d, 3d, 0d, 0d), Width = 44d, Height = 22d };
                CaptionButton closeButton = new CaptionButton(CaptionButton.CaptionButtonKind.Close, backend.Window) { Margin = new System.Windows.Thickness(0d, 3d, 3d, 0d), Width = 41d, Height = 22d };
                rightPanel.Children.Add(minimizeButton);
                rightPanel.Children.Add(maximizeButton);
                rightPanel.Children.Add(closeButton);
                System.Windows.Controls.Grid.SetColumn(rightPanel, 0);
                System.Windows.Controls.Grid.SetRow(rightPanel, 0);
                grid.Children.Add(rightPanel);
                mainWindow.MenuHost = menuHost;
                // The Xwt content is also marked hit-testable, so controls under the chrome's
                // caption area can still be clicked.
                GetNativeElement(((Window)mainWindow).Content).SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
            }
        }

        /// <summary>
        /// Runs nothing on this platform: the command, port and timeout are ignored, and the
        /// returned task is already completed.
        /// </summary>
        public System.Threading.Tasks.Task<string> RunCommandAsync(string command, int port, long timeout)
        {
            return System.Threading.Tasks.Task.FromResult("");
        }

        public IInteractiveFilePreview CreateFilePreview(Window window)
        {
            // Preview control bound to the window's WPF window; the cast requires a WindowBackend.
            return new WpfNative.InteractiveFilePreview(((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window);
        }

        public void SetFullScreen(Window window, bool fullScreen)
        {
        }

        public void OnTrayShowing(Window window)
        {
        }

        public void SetTextEntryCaretColor(TextEntry textEntry, Xwt.Drawing.Color color)
        {
        }

        public void SetSpellCheck(Widget widget, bool value)
        {
        }

        public void SetAutoCorrect(Widget widget, bool value)
        {
        }

        public void SetOpacity(Widget widget, float value)
        {
        }

        /// <summary>
        /// An empty Canvas stands in for the title bar placeholder on this platform.
        /// </summary>
        public Widget CreateTitleBarPlaceholder(Window window)
        {
            return new Canvas();
        }

        public bool IsWindowActive(Window window)
        {
            return ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.IsActive;
        }

        public bool IsWindows()
        {
            return true;
        }

        /// <summary>
        /// Redraws the active brain canvas and then all floating windows; with no active brain
        /// neither happens.
        /// </summary>
        public void RefreshAllViews()
        {
            if (MainWindow.ActiveBrain != null)
            {
                ((WelreLio.Core.Views.BrainCanvas)MainWindow.ActiveBrain.View).Redraw();
                FloatingWindow.RefreshAll();
            }
        }

        /// <summary>
        /// Returns NotFound when the path is neither an existing file nor an existing directory,
        /// Success when the shell start call returns, NoApplication for a Win32 error with the
        /// filtered code, and Failed (logged) for any other exception.
        /// </summary>
        public OpenResult OpenPath(string path)
        {
            if (!System.IO.File.Exists(path) && !System.IO.Directory.Exists(path))
            {
                return OpenResult.NotFound;
            }
            try
            {
                System.Diagnostics.Process.Start(new System.IO.FileInfo(path).FullName);
                return OpenResult.Success;
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.ErrorCode == -2147467259)
            {
                Logger.Error(LogText.Format(Unscramble("", "\u001A\n\u0008©ÇGTa") + path + Unscramble("¦©", "Z*·`;") + string.Format("{0}", ex), Array.Empty<object>()), 772);
                return OpenResult.NoApplication;
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble("", "µ\r?E+Õ\u0005±£kÐ\u0007Ì") + path + Unscramble("qX", "") + string.Format("{0}", ex), Array.Empty<object>()), 775);
                return OpenResult.Failed;
            }
        }

        /// <summary>
        /// Starts a fixed program with an argument built from a fixed prefix, the file's full path
        /// and a fixed suffix; FileInfo resolves a relative path against the current directory
        /// first.
        /// </summary>
        public void ShowInExplorer(string path)
        {
            System.Diagnostics.Process.Start(Unscramble("seTG]K%5`0$\u0006", "«{C«\u001CïÏ\u001B\u0015\u0094B´kkU"), Unscramble("\u001FD[))0.MHM", "") + new System.IO.FileInfo(path).FullName + Unscramble("Â", "\u0019\u001AkBÁ\"*b\u0085ÈJc\r1^"));
        }

        /// <summary>
        /// Strings without any of three fixed prefixes go straight to Process.Start. The rest are
        /// quoted and sent to the default handler's command, which is found from a ProgId read
        /// under a per-user registry key and looked up first under HKEY_LOCAL_MACHINE and then
        /// under HKEY_CURRENT_USER. If that executable is not on disk, the quoted URL is handed to
        /// Process.Start instead. Any non-Win32 failure is logged, retried once with Process.Start,
        /// and reported as Failed whether or not the retry works.
        /// </summary>
        public OpenResult OpenUrl(string url)
        {
            try
            {
                if (!url.StartsWith(Unscramble("", "")) && !url.StartsWith(Unscramble("", "")) && !url.StartsWith(Unscramble("[-'7c", "çì9/á\u001Dªð?¥2")))
                {
                    System.Diagnostics.Process.Start(url);
                }
                else
                {
                    // Normalizes to one pair of outer quotes: existing outer quotes are trimmed,
                    // any inner quote becomes %22 so it cannot end the argument early, and then
                    // the whole URL is wrapped. For example, a"b becomes "a%22b".
                    url = url.Trim('"');
                    url = url.Replace("\"", "%22");
                    url = "\"" + url + "\"";
                    string command = null;
                    string arguments;
                    string browserPath;
                    using (Microsoft.Win32.RegistryKey userChoice = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Unscramble("", "v\u0091M\u000Bè\u0011a")))
                    {
                        if (userChoice != null)
                        {
                            // The value read here becomes part of the two command-key paths below;
                            // with no value, command stays null and the default browser path is
                            // used.
                            object progId = userChoice.GetValue(Unscramble("«qevq{", "\u001EWå\u00A0õ\u0083ª\u00AD¹"));
                            if (progId != null)
                            {
                                using (Microsoft.Win32.RegistryKey commandKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Unscramble("ê¯¡º¢½\u0091\u008F\u00AD»lf}fyPv", "") + progId + Unscramble("µ\u0083\u009F\u009BjaHtRL^k]*!>;\u000F\u000C", ",5(`àáÙæèÛ")))
                                {
                                    if (commandKey != null)
                                    {
                                        command = commandKey.GetValue("") as string;
                                    }
                                }
                                // The per-user lookup runs only when HKEY_LOCAL_MACHINE had no
                                // usable command string.
                                if (command == null)
                                {
                                    using (Microsoft.Win32.RegistryKey userCommandKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Unscramble("", "\t¿\n\u0086Ã·Ü\u0094:°E") + progId + Unscramble("3\u0005\u0015áçþÅÏ×ËÛà\u00A0¥¼µ¾\u0088\u0089", "¹aiêát¬)Óc")))
                                    {
                                        if (userCommandKey != null)
                                        {
                                            command = userCommandKey.GetValue("") as string;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Defaults used when no registered command contains the placeholder: a fixed
                    // browser path with the quoted URL as its only argument.
                    arguments = url;
                    browserPath = Unscramble("¹LMDK2gcp\u0016\u0015\0\u001C\u001Bs&$69Ê¥ÆÐ°åèæì\u0081\u008B\u0082\u008Cñ¦²¸«TT pdF", "");
                    // Only a command containing the two-character placeholder is rewritten and
                    // split; other commands are ignored in favour of the defaults.
                    if (command != null && command.Contains(Unscramble("m~", "î¼\u001E~\u0093^NÉP3¶Ò'Î\u0091z")))
                    {
                        // When a four-character pattern is present it is replaced by the quoted
                        // URL and the placeholder checks below are skipped.
                        if (command.Contains(Unscramble("ÕÛ7/", "eìë¹")))
                        {
                            command = command.Replace(Unscramble("Ñß3+", "y\u0005ªÊÁ+&Jº\u0083q¼Òõý+"), url);
                        }
                        else
                        {
                            int placeholderIndex = command.IndexOf(Unscramble("b\u007F", ""));
                            // The placeholder counts as a standalone token when a space or a
                            // string boundary sits on each side. For example, in "b.exe XY" it has
                            // index 6 and length 8, so both tests pass; in "b.exe --url=XY" the
                            // '=' before it fails the first test.
                            bool spaceBefore = placeholderIndex == 0 || command[placeholderIndex - 1] == ' ';
                            bool spaceAfter = placeholderIndex == command.Length - 2 || command[placeholderIndex + 2] == ' ';
                            // A placeholder embedded in other text, or a command that contains a
                            // further fixed marker, gets the URL without the outer quotes added
                            // earlier, plus one substitution inside it.
                            if (!spaceBefore || !spaceAfter || command.Contains(Unscramble("ÿËÀ\u0087\u0092mm}}2G_SN/,>#~", "")))
                            {
                                url = url.Substring(1, url.Length - 2);
                                url = url.Replace(Unscramble("Ø", "pci»£²NÝvTû\u00ADÃ\u0019"), Unscramble("rlU", "\u009C\u0099»eòPd_¬±Fd"));
                            }
                            command = command.Replace(Unscramble("m~", "½²½\u001AlÃ¦¥"), url);
                        }
                        // Splits the executable from its arguments. A quoted path runs through its
                        // closing quote: for "\"C:\\b.exe\" -x", Substring(1).IndexOf('"') is 8,
                        // and adding 2 gives the 10-character "\"C:\\b.exe\"". Otherwise the path
                        // ends at the first fixed separator string, and a command without that
                        // separator makes IndexOf return -1 and Substring throw.
                        if (command[0] == '"')
                        {
                            browserPath = command.Substring(0, command.Substring(1).IndexOf('"') + 2).Trim();
                        }
                        else
                        {
                            browserPath = command.Substring(0, command.IndexOf(Unscramble("Æ", "%SQ\u001DiíQ\u0093£"), StringComparison.Ordinal)).Trim();
                        }
                        // Everything after the executable, with leading spaces removed, becomes
                        // the argument string.
                        arguments = command.Substring(browserPath.Length).TrimStart();
                    }
                    // Quotes are trimmed only for the existence check; the path passed to
                    // Process.Start keeps them.
                    if (!new System.IO.FileInfo(browserPath.Trim('"')).Exists)
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(browserPath, arguments);
                    }
                }
                return OpenResult.Success;
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.ErrorCode == -2147467259)
            {
                Logger.Error(LogText.Format(Unscramble("ÁóñüÐÓÇÚÒã½¹±³\u0083Í\u009B\u008Bfdxvx\u0006xfwb", "") + url + Unscramble("Re", "/b\u009D9y") + string.Format("{0}", ex), Array.Empty<object>()), 853);
                return OpenResult.NoApplication;
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble(":þîñëÖÀßÙ\u009E²¤º¶\u0084È\u0080\u0086\u0098ke}}\u0001}}z\u001Dc", "]8\u0012×²g\u001F÷Y1") + url + Unscramble("", "") + string.Format("{0}", ex), Array.Empty<object>()), 856);
                // Retry with plain Process.Start on the current URL value, which may already have
                // been quoted or rewritten above.
                try
                {
                    System.Diagnostics.Process.Start(url);
                }
                catch (Exception startException)
                {
                    Logger.Error(LogText.Format(Unscramble("AiaatFX\u0011]G%($/\u000B\u0006\u001EW\tíåÿÿ\u0081ÇßÓÓ\u00AD¥µùµµ¢ÕÛ", "CÝßþ\u0007\u0087¡?,úå8") + url + Unscramble("ÑÝp\u007FztF\u0008\u007FDR'.!*N4\u001A\u0014\u000E÷¤±ÝçÅÈÄÏ«¦¾íþ", "") + string.Format("{0}", startException), Array.Empty<object>()), 860);
                }
                return OpenResult.Failed;
            }
        }

        /// <summary>
        /// Gets the shell icon for the path, re-encodes it as PNG through a memory stream to make
        /// an Xwt image, and shows it at the requested size. When there is no icon, or on any error
        /// (logged with path and size), an empty Canvas is returned instead, so callers always get
        /// a widget.
        /// </summary>
        public Widget CreateFileIconWidget(string path, int size)
        {
            try
            {
                System.Drawing.Bitmap bitmap = Imaging.FileIcons.GetIcon(path);
                if (bitmap != null)
                {
                    Xwt.Drawing.Image image;
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    return new ImageView(image.WithSize(size));
                }
                return new Canvas();
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble("wRJ\u000C!2=\u0004?\u0006\u0012\u001AáÿÔöÒáÇÙÙã¬°±³\u0083\u0089Ô\u009Dlx1", "\u0087P\u009F¸íI9Î½²") + path + Unscramble("\u0001_FBUd8;#\u0005G", "+¸\u0084¸") + string.Format("{0}", size) + Unscramble("", "") + string.Format("{0}", ex), Array.Empty<object>()), 881);
                return new Canvas();
            }
        }

        /// <summary>
        /// Same PNG round-trip as CreateFileIconWidget, but returns the image itself: resized only
        /// when a size is given, and null when there is no icon or an error occurs.
        /// </summary>
        public Xwt.Drawing.Image GetFileIcon(string path, int? size)
        {
            try
            {
                System.Drawing.Bitmap bitmap = Imaging.FileIcons.GetIcon(path);
                if (bitmap != null)
                {
                    Xwt.Drawing.Image image;
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    if (size.HasValue)
                    {
                        return image.WithSize(size.Value);
                    }
                    return image;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(Unscramble("", "½JL\u009C\u000B¢rµoòPºðef") + path + Unscramble("\u000CDS5 o%4\u001E\u000ER", "Ä0¶\u0080©") + string.Format("{0}", size) + Unscramble("", "?Q.ïõ\u001D") + string.Format("{0}", ex), Array.Empty<object>()), 905);
                return null;
            }
        }

        /// <summary>
        /// Passes a delegate instead of a bool, so the view reads the smooth-animation setting each
        /// time it invokes it and follows later changes.
        /// </summary>
        public IStageView CreateStageView(IStageController controller)
        {
            return new StageView(controller, () => App.Settings.SmoothAnimations);
        }

        public IAttachmentWebView CreateAttachmentWebView(AttachmentWebViewOptions options, Action<string> onMessage)
        {
            return new AttachmentWebView(options, onMessage);
        }

        /// <summary>
        /// Makes the WPF window that contains ownerWidget the owner of window; both backends must
        /// be WindowBackend instances, and ownerWidget must already be inside a window.
        /// </summary>
        public void SetOwnerFromWidget(Window window, Widget ownerWidget)
        {
            System.Windows.Window owner = (Toolkit.CurrentEngine.GetNativeWindow((Window)ownerWidget.ParentWindow) as WindowBackend).Window;
            (Toolkit.CurrentEngine.GetNativeWindow(window) as WindowBackend).Window.Owner = owner;
        }

        public void PositionNear(Window window, Widget widget)
        {
        }

        /// <summary>
        /// The cast requires that the Uri clipboard data, when present, is a string array.
        /// </summary>
        public string[] GetClipboardFilePaths()
        {
            return (string[])DesktopHelpers.GetClipboardData(TransferDataType.Uri);
        }

        /// <summary>
        /// Puts a single path on the clipboard as a one-entry file list in the Uri transfer type.
        /// </summary>
        public void CopyFilePathToClipboard(string path)
        {
            System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
            files.Add(path);
            Xwt.Clipboard.SetData(TransferDataType.Uri, files, true);
        }

        /// <summary>
        /// Exactly one text item is also offered as plain text. Otherwise every non-text item's
        /// file path goes into a file drop list, and text items are left out of it. All items,
        /// including text, are always serialized into the app's own format as well. For example,
        /// two text items produce neither plain text nor a file list, only the package; an empty
        /// list produces only an empty package.
        /// </summary>
        public void CopyItemsToClipboard(List<TransferItem> items)
        {
            System.Windows.DataObject data = new System.Windows.DataObject();
            TransferItem singleItem = items.Count == 1 ? items[0] : null;
            TransferData.Serialization.Package package;
            if (singleItem != null && singleItem.Kind == TransferData.ItemKind.Text)
            {
                data.SetText(singleItem.Text);
            }
            else
            {
                List<TransferItem> fileItems = items.Where(item => item.Kind != TransferData.ItemKind.Text).ToList();
                if (fileItems.Count > 0)
                {
                    System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
                    files.AddRange(fileItems.Select(item => item.FilePath).ToArray());
                    data.SetFileDropList(files);
                }
            }
            package = TransferData.Serialization.Package.Create(items);
            data.SetData(App.ClipboardFormat, package.ToBytes());
            // Replaces whatever the system clipboard held, in every format.
            System.Windows.Clipboard.SetDataObject(data);
        }

        public double GetCaptionHeight()
        {
            return System.Windows.SystemParameters.WindowCaptionHeight;
        }

        public bool SupportsGlobalMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks only for the app's own package format, so plain text or files copied by other
        /// programs do not count.
        /// </summary>
        public bool HasClipboardItems
        {
            get
            {
                return System.Windows.Clipboard.ContainsData(App.ClipboardFormat);
            }
        }

        /// <summary>
        /// Reads back the package written by CopyItemsToClipboard; check HasClipboardItems first,
        /// because missing data gives a null array to FromBytes.
        /// </summary>
        public TransferData.Serialization.Package GetClipboardPackage()
        {
            return TransferData.Serialization.Package.FromBytes((byte[])System.Windows.Clipboard.GetDataObject().GetData(App.ClipboardFormat));
        }

        public bool UseNativeFullScreen
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public void SetApplicationBadge(string badge)
        {
        }

        /// <summary>
        /// With a null target, WPF routes the command to the element that has keyboard focus, so
        /// these four editing commands act on whatever control is focused.
        /// </summary>
        public void Cut()
        {
            System.Windows.Input.ApplicationCommands.Cut.Execute(null, null);
        }

        public void Copy()
        {
            System.Windows.Input.ApplicationCommands.Copy.Execute(null, null);
        }

        public void Paste()
        {
            System.Windows.Input.ApplicationCommands.Paste.Execute(null, null);
        }

        public void SelectAll()
        {
            System.Windows.Input.ApplicationCommands.SelectAll.Execute(null, null);
        }

        /// <summary>
        /// Starts a fixed shell target to open the system settings.
        /// </summary>
        public void OpenSystemSettings()
        {
            System.Diagnostics.Process.Start(Unscramble("ååõéÏÈÀ\u0099Û½©", "\u009E>í»Qù\u0014VßäÂÅ"));
        }

        /// <summary>
        /// Lists every installed font family name and skips families whose name is null or empty;
        /// the order is the one the collection provides.
        /// </summary>
        public string[] GetInstalledFontNames()
        {
            List<string> names = new List<string>();
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in fonts.Families)
            {
                if (!string.IsNullOrEmpty(family.Name))
                {
                    names.Add(family.Name);
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Acts only when a WPF TextBox has keyboard focus and has something to undo; any other
        /// focused control is left untouched.
        /// </summary>
        public void Undo()
        {
            System.Windows.Controls.TextBox textBox = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.TextBox;
            if (textBox != null && textBox.CanUndo)
            {
                textBox.Undo();
            }
        }

        public void Redo()
        {
            System.Windows.Controls.TextBox textBox = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.TextBox;
            if (textBox != null && textBox.CanRedo)
            {
                textBox.Redo();
            }
        }

        /// <summary>
        /// Copies the screen rectangle into a 32-bit ARGB bitmap and writes it to path as PNG; the
        /// imageFormat argument is not used. Convert.ToInt32 rounds half to even, so 10.5 becomes
        /// 10 and 11.5 becomes 12.
        /// </summary>
        public void SaveScreenshot(string path, string imageFormat, Rectangle bounds)
        {
            int x = Convert.ToInt32(bounds.X);
            int y = Convert.ToInt32(bounds.Y);
            int width = Convert.ToInt32(bounds.Width);
            int height = Convert.ToInt32(bounds.Height);
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Graphics.FromImage(bitmap).CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height), System.Drawing.CopyPixelOperation.SourceCopy);
            bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            bitmap.Dispose();
        }

        public void ShowFileProperties(string path)
        {
            ShellExecuteInfo info = default(ShellExecuteInfo);
            // ShellExecuteEx requires cbSize to equal the marshaled size of the structure, or it
            // rejects the call.
            info.cbSize = Marshal.SizeOf<ShellExecuteInfo>(info);
            info.lpVerb = Unscramble("u~|jDZ[_X7", "P\u00082zÅÔ\u0006");
            info.lpFile = path;
            info.nShow = SW_SHOW;
            info.fMask = SEE_MASK_INVOKEIDLIST;
            ShellExecuteEx(ref info);
        }

        /// <summary>
        /// False for a single screen; otherwise true as soon as any screen's scale factor differs
        /// from the primary screen's, including equal values that differ only by floating-point
        /// rounding.
        /// </summary>
        private bool HasMixedScreenScaling()
        {
            System.Collections.ObjectModel.ReadOnlyCollection<Screen> screens = Xwt.Desktop.Screens;
            if (screens.Count == 1)
            {
                return false;
            }
            double primaryScale = Xwt.Desktop.PrimaryScreen.ScaleFactor;
            foreach (Screen screen in screens)
            {
                if (screen.ScaleFactor != primaryScale)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Assigns the owner through the owner's content widget, shows and hides the dialog once
        /// when monitors have mixed scaling, and then opens it modally on the platform thread,
        /// where ShowDialog blocks until the dialog closes.
        /// </summary>
        public void ShowModal(Window dialog, Window owner)
        {
            if (owner != null)
            {
                SetOwnerFromWidget(dialog, owner.Content);
            }
            if (HasMixedScreenScaling())
            {
                dialog.Show();
                dialog.Hide();
            }
            Toolkit.CurrentEngine.InvokePlatformCode(() =>
            {
                System.Windows.Window wpfWindow = ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(dialog)).Window;
                if (owner != null)
                {
                    // If WPF rejects the owner assignment with InvalidOperationException, the
                    // dialog still opens, just without that owner.
                    try
                    {
                        wpfWindow.Owner = ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(owner)).Window;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                wpfWindow.ShowDialog();
            });
        }

        public void CloseWindow(Window window)
        {
            ((WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Close();
        }

        /// <summary>
        /// Assigns the owner before showing, because WPF uses the owner when the window first
        /// appears; with a null ownerWidget the window opens without one.
        /// </summary>
        public void ShowWithOwner(Window window, Widget ownerWidget)
        {
            if (ownerWidget != null)
            {
                SetOwnerFromWidget(window, ownerWidget);
            }
            window.Show();
        }

        public void SetFocusVisual(Widget widget, bool visible, bool animated = false)
        {
        }

        public void OnApplicationStarted()
        {
        }

        public void OnApplicationActivated()
        {
        }

        public void OnApplicationExit()
        {
        }

        /// <summary>
        /// Gives consecutive TabIndex values only to widgets whose native element is a WPF Control,
        /// in array order. For example, [Control, Border, Control] gets 0, nothing, 1.
        /// </summary>
        public void SetTabOrder(Widget[] widgets)
        {
            System.Windows.Controls.Control[] controls = new System.Windows.Controls.Control[widgets.Length];
            int tabIndex = 0;
            for (int i = 0; i < widgets.Length; i++)
            {
                controls[i] = GetNativeElement(widgets[i]) as System.Windows.Controls.Control;
                if (controls[i] != null)
                {
                    controls[i].TabIndex = tabIndex++;
                }
            }
        }

        /// <summary>
        /// Uses an as cast, so a backend that is not a WindowFrameBackend causes a
        /// NullReferenceException when Window is read.
        /// </summary>
        private System.Windows.Window GetWpfWindow(Window window)
        {
            return (Toolkit.CurrentEngine.GetNativeWindow(window) as WindowFrameBackend).Window;
        }

        public void MaximizeWindow(Window window)
        {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Maximized;
        }

        public void MinimizeWindow(Window window)
        {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Minimized;
        }

        public void RestoreWindow(Window window)
        {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Normal;
        }

        /// <summary>
        /// A null window counts as not minimized.
        /// </summary>
        public bool IsWindowMinimized(Window window)
        {
            if (window == null)
            {
                return false;
            }
            return GetWpfWindow(window).WindowState == System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Turns forward slashes into backslashes, appends a fixed extension unless the path
        /// already ends with it (case-insensitive), and creates and saves the link through the COM
        /// class whose instance is cast to WshShell. Returns true whenever no exception escapes.
        /// </summary>
        bool INativeDesktopUtilities.CreateShortcut(string shortcutPath, string targetPath)
        {
            shortcutPath = shortcutPath.Replace('/', '\\');
            targetPath = targetPath.Replace('/', '\\');
            if (!shortcutPath.EndsWith(Unscramble("Ú\u0097ma", "\u007FQ«xé¿Í\u0081"), StringComparison.OrdinalIgnoreCase))
            {
                shortcutPath += Unscramble("Þ\u009B\u0090m", "");
            }
            // The GUID is the CLSID used to create the COM object through GetTypeFromCLSID.
            IWshShortcut shortcut = ((WshShell)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")))).CreateShortcut(shortcutPath) as IWshShortcut;
            shortcut.TargetPath = targetPath;
            shortcut.Save();
            return true;
        }

        public Widget CreateSkiaTestView(Window window, out ISkiaTestView testView)
        {
            testView = new SkiaTestView(window);
            return Toolkit.CurrentEngine.WrapWidget(testView, NativeWidgetSizing.External, true);
        }

        /// <summary>
        /// Without a wrapper, the view is hosted directly and its HeightChanged event keeps both
        /// the Xwt height request and the WPF height equal to the reported content height. With a
        /// wrapper, the wrapper's own view is returned through the out parameter, and in dark theme
        /// its content is styled by type-name lookup through ApplyElementStyle.
        /// </summary>
        public Widget CreateIxlerioWidget(Ixlerio.IxlerioApplication application, bool useWrapper, out Ixlerio.Controls.IIxlerioWrapperView wrapperView)
        {
            if (!useWrapper)
            {
                Ixlerio.Wpf.IxlerioView view = new Ixlerio.Wpf.IxlerioView(application, (System.Windows.Controls.ScrollViewer)null);
                view.Initialize();
                Widget widget = Toolkit.CurrentEngine.WrapWidget(view, NativeWidgetSizing.External, true);
                view.HeightChanged += (sender, args) =>
                {
                    widget.HeightRequest = args.Height;
                    ((System.Windows.FrameworkElement)view).Height = args.Height;
                };
                wrapperView = view;
                return widget;
            }
            Ixlerio.Wpf.IxlerioWrapper wrapper = new Ixlerio.Wpf.IxlerioWrapper(application);
            wrapperView = wrapper.View;
            wrapperView.Initialize();
            if (App.IsDarkTheme)
            {
                ApplyElementStyle((System.Windows.FrameworkElement)((System.Windows.Controls.ContentControl)wrapper).Content, null, Unscramble("åÄ·¿·´Î°\u0087\u009B\u0098k|a7cH@AN,&\"v\u000C\u0005\u001F\u001B\u0017îßùòéÀÞ", ""));
            }
            return Toolkit.CurrentEngine.WrapWidget(wrapper, NativeWidgetSizing.External, true);
        }

        /// <summary>
        /// Works only when the native event args are WPF KeyEventArgs; other types reach the mapper
        /// as null.
        /// </summary>
        public Xwt.KeyEventArgs ToXwtKeyEventArgs(Ixlerio.Controls.IxlerioKeyEventArgs args)
        {
            Xwt.KeyEventArgs keyArgs;
            DataConverter.MapToXwtKeyArgs(args.NativeArgs as System.Windows.Input.KeyEventArgs, out keyArgs);
            return keyArgs;
        }

        public Widget CreatePdfViewer(out IPdfViewer pdfViewer)
        {
            pdfViewer = new PdfViewer();
            return Toolkit.CurrentEngine.WrapWidget(pdfViewer, NativeWidgetSizing.External, true);
        }

        public Widget CreateMediaPlayer(out IMediaPlayer mediaPlayer)
        {
            mediaPlayer = new MediaPlayer();
            return Toolkit.CurrentEngine.WrapWidget(mediaPlayer, NativeWidgetSizing.External, true);
        }

        /// <summary>
        /// Goes through GDI and WPF: the Skia bitmap becomes a System.Drawing bitmap, then a WPF
        /// BitmapSource, and that is wrapped as a native Xwt image.
        /// </summary>
        public Xwt.Drawing.Image ToXwtImage(SkiaSharp.SKBitmap skBitmap)
        {
            using (System.Drawing.Bitmap bitmap = SkiaSharp.Views.Desktop.Extensions.ToBitmap(skBitmap))
            {
                System.Windows.Media.Imaging.BitmapSource source = Imaging.BitmapConverter.ToBitmapSource(bitmap);
                bitmap.Dispose();
                return Xwt.Drawing.Image.FromNativeImage(ImageHandler.LoadFromImageSource(source));
            }
        }

        public DesktopPlatform GetPlatform()
        {
            return DesktopPlatform.Windows;
        }

        /// <summary>
        /// CompositionTarget.Rendering fires once per WPF frame; removal must pass the same
        /// delegate instance that was added.
        /// </summary>
        public void AddRenderingHandler(EventHandler handler)
        {
            System.Windows.Media.CompositionTarget.Rendering += handler;
        }

        public void RemoveRenderingHandler(EventHandler handler)
        {
            System.Windows.Media.CompositionTarget.Rendering -= handler;
        }

        public bool IsMediaFileSupported(string extension)
        {
            return MediaPlayer.SupportedExtensions.Contains(extension);
        }

        /// <summary>
        /// Sets the render mode for the whole process and affects every WPF window, not only one.
        /// </summary>
        public void SetSoftwareRendering(bool value)
        {
            if (value)
            {
                System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                return;
            }
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        /// <summary>
        /// Caption button drawn entirely in OnRender: a background rectangle, then a stroked glyph
        /// parsed from path markup. It tracks hover itself, acts on mouse-up, and redraws when the
        /// window's state changes so that the maximize and restore glyphs swap.
        /// </summary>
        private class CaptionButton : System.Windows.Controls.Canvas
        {
            private System.Windows.Window window;
            private CaptionButtonKind kind;
            private bool isHovered;
            /// <summary>
            /// Opaque red fill used only for the hovered close button.
            /// </summary>
            private System.Windows.Media.Color closeHoverColor = System.Windows.Media.Color.FromArgb(255, 232, 17, 35);
            private System.Windows.Media.Color hoverColor = System.Windows.Media.Color.FromArgb(128, 128, 128, 128);
            /// <summary>
            /// Alpha 0 leaves the idle button invisible, but drawing a non-null brush keeps the
            /// whole rectangle hit-testable, so hovering works even where no glyph is drawn.
            /// </summary>
            private System.Windows.Media.Color idleColor = System.Windows.Media.Color.FromArgb(0, 128, 128, 128);
            private System.Windows.Media.Color darkGlyphColor = System.Windows.Media.Color.FromArgb(208, 0, 0, 0);
            private System.Windows.Media.Color lightGlyphColor = System.Windows.Media.Color.FromArgb(208, 255, 255, 255);
            /// <summary>
            /// Path-markup strings for Geometry.Parse, produced once for each button instance.
            /// </summary>
            private string minimizeGlyph = Unscramble("\tkcnNRBLR¶ªÝ¸\u00AD\u0090\u0083\u0081\u0097ûçå", "çß\u0082ù\u009C");
            private string maximizeGlyph = Unscramble("¤ÐÆÉ(88/\u000C\u001C\u0010{\u001Ewz}oM\\AC]¶½¼¬\u008C\u0096\u009C\u009B\u0089ãûæöêÊÜÆÕ6* /1\u0013\u0001\0\u0015w", "Lpú2i\u0098!hòSÌZ©");
            private string restoreGlyph = Unscramble("\u009BýÕÓÜÌ-=!#=h\u000B\0\u000Cnrb`rVJCMQ³¡¥©\u008C\u009C\u0090\u0086\u0086ëùÿëÓÆÚÖÌ=\"&6\u0014\u0006\u001A\u0016pdybwUK[[I£Æ±ª¯\u0088\u0098\u0098\u0088ìüðåéËÙßÉ,<<7,\u0012\u0002\u0006\u0016pxac}V^\\L¬¶¾»©", "çÔ®kr¸K");
            private string closeGlyph = Unscramble("\u0087ñéçÈØØÏ-?1T?\u0014\u001A\u001A\u000EnxcykE!SK¹¦ºº¬\u0097\u0085\u0087\u0099\u008CçüâòÖÆÅÖ5", "\u001E \u009Fì");

            public CaptionButton(CaptionButtonKind kind, System.Windows.Window window)
            {
                this.kind = kind;
                this.window = window;
                MouseEnter += (sender, args) =>
                {
                    IsHovered = true;
                };
                MouseLeave += (sender, args) =>
                {
                    IsHovered = false;
                };
                // Acting only while hovered means that pressing a button and releasing outside it
                // does nothing.
                MouseUp += (sender, args) =>
                {
                    if (!IsHovered)
                    {
                        return;
                    }
                    switch (kind)
                    {
                        case CaptionButtonKind.Minimize:
                            System.Windows.SystemCommands.MinimizeWindow(window);
                            break;
                        case CaptionButtonKind.Maximize:
                            if (window.WindowState == System.Windows.WindowState.Maximized)
                            {
                                System.Windows.SystemCommands.RestoreWindow(window);
                            }
                            else
                            {
                                System.Windows.SystemCommands.MaximizeWindow(window);
                            }
                            break;
                        case CaptionButtonKind.Close:
                            System.Windows.SystemCommands.CloseWindow(window);
                            break;
                    }
                };
                // The handler keeps this button attached to the window for as long as the window
                // lives.
                window.StateChanged += (sender, args) =>
                {
                    InvalidateVisual();
                };
            }

            public bool IsHovered
            {
                get
                {
                    return isHovered;
                }
                // Redraws only when the value actually changes.
                private set
                {
                    if (value == isHovered)
                    {
                        return;
                    }
                    isHovered = value;
                    InvalidateVisual();
                }
            }

            /// <summary>
            /// When hovered, the fill extends 3 units above the button, and for the close button
            /// also 3 units to the right, covering the margins set in BuildCustomTitleBar. When not
            /// hovered, the rectangle is exactly the button's size and fully transparent.
            /// </summary>
            protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
            {
                int overflowY = 3;
                int overflowX = kind == CaptionButtonKind.Close ? 3 : 0;
                if (!isHovered)
                {
                    overflowY = overflowX = 0;
                }
                System.Windows.Rect bounds = new System.Windows.Rect(0d, -overflowY, ActualWidth + overflowX, ActualHeight + overflowY);
                System.Windows.Media.Brush background;
                if (isHovered)
                {
                    background = new System.Windows.Media.SolidColorBrush(kind == CaptionButtonKind.Close ? closeHoverColor : hoverColor);
                }
                else
                {
                    background = new System.Windows.Media.SolidColorBrush(idleColor);
                }
                drawingContext.DrawRectangle(background, null, bounds);
                string glyph = null;
                switch (kind)
                {
                    case CaptionButtonKind.Minimize:
                        glyph = minimizeGlyph;
                        break;
                    case CaptionButtonKind.Maximize:
                        // The maximize button shows the restore glyph while the window is
                        // maximized.
                        glyph = window.WindowState == System.Windows.WindowState.Maximized ? restoreGlyph : maximizeGlyph;
                        break;
                    case CaptionButtonKind.Close:
                        glyph = closeGlyph;
                        break;
                }
                System.Windows.Media.Geometry geometry = System.Windows.Media.Geometry.Parse(glyph);
                // Light glyphs are used in dark theme and on the red hovered close button; dark
                // glyphs are used everywhere else.
                System.Windows.Media.Color glyphColor = App.IsDarkTheme || (kind == CaptionButtonKind.Close && isHovered) ? lightGlyphColor : darkGlyphColor;
                drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(glyphColor), 1d), geometry);
            }

            /// <summary>
            /// Same transform as the outer class's Unscramble, and it needs the same four-character
            /// minimum key length.
            /// </summary>
            private static string Unscramble(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            public enum CaptionButtonKind
            {
                Minimize = 0,
                Maximize = 1,
                Close = 2,
            }
        }

        /// <summary>
        /// GDI GetDeviceCaps indices: 10 is VERTRES (logical height in pixels) and 117 is
        /// DESKTOPVERTRES (physical height).
        /// </summary>
        public enum DeviceCap
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117,
        }

        /// <summary>
        /// Mirrors the Win32 SHELLEXECUTEINFO layout field for field; the order and types must not
        /// change, or ShellExecuteEx reads the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ShellExecuteInfo
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpVerb;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpFile;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpParameters;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }
    }
}
