using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xwt;
using Window = Xwt.Window;

namespace WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_ {
    internal sealed partial class NativeDesktopUtilities : WelreLio.__x_x__xxx_x_______xxx_.INativeDesktopUtilities {

        private List<string> cachedFontNames;

        private const int SW_SHOW = 5;
        private const uint SEE_MASK_INVOKEIDLIST = 12u;

        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool GetWindowRect(IntPtr hWnd, out WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._xx____x___xx_x_xxx_xx_x._xxxx_xx__x__x____xxx__x lpRect);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        public Xwt.Drawing.Image _xxx_xx_______x_x_xx_(Xwt.Drawing.Image source) {
            Xwt.Drawing.BitmapImage image = source.ToBitmap(Desktop.PrimaryScreen.ScaleFactor > 1 ? 2 : 1);

            for (int x = 0; x < image.PixelWidth; x++) {
                for (int y = 0; y < image.PixelHeight; y++) {
                    if (image.GetPixel(x, y).Alpha != 0) {
                        image.SetPixel(x, y, WelreLio.__x_x__xxx_x_______xxx_._____x______xx______xxxx._xx__x____xx_xx_x_xx_xx_(image.GetPixel(x, y)));
                    }
                }
            }

            return image;
        }

        public bool _x__x__xx_x_x_________xx() {
            return false;
        }

        public bool _x___x____x_xxx_xxx_x_() {
            return false;
        }

        public bool ___x___x_x_xxx___x__xxx_() {
            var total = System.Windows.SystemColors.MenuBarColor.R + System.Windows.SystemColors.MenuBarColor.G + System.Windows.SystemColors.MenuBarColor.B;
            return total < 380;
        }

        public bool ____xxxx______x____xx__x() {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public bool __x_xx____xx_xx______xxx(bool quit) {
            if (StartUpdater()) {
                Application.ExecuteOnApplicationThread(() => {
                    WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.___x___xxxxxxxx_x_xx(true, quit, true, true, false);
                }, true);
                return true;
            }
            return false;
        }

        public void ____x_x_xx_x_x__x_xx___x() {
            SELREREX.WelreLioApp.StartExiting(); 
        }

        bool StartUpdater() {
            string exeFilePath = Assembly.GetEntryAssembly().Location;
            var updater = Path.Combine(Path.GetDirectoryName(exeFilePath), _xxxxx_x___xxxx_xx______._x_xxx___x_xx__xxx_xxx_x._xxxxxx_xx_x____xx_xx_x);
            if (File.Exists(updater)) {
                try {
                    var process = new Process() {
                        StartInfo = {
                            FileName = updater,
                            Arguments = $"{Process.GetCurrentProcess().Id.ToString()} {exeFilePath}"
                        }
                    };
                    process.Start();

                    return true;
                }
                catch (Exception) {
                }
            }

            Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("n&9%9-\u0012M\u001B\u000Bçûñã÷ÊÂ\u0093Ü\u00A0¡£³¹Ê", "\u0019¿ðr±ìÜ\u009Dg")));

            return false;
        }

        public bool _x____x_x_xx_xx_xxxx_x() {
            var graphics = __xxxx___x__xxx_xxx_____();
            if (graphics == null) return false;

            var xScale = graphics.DpiX / 96;
            var yScale = graphics.DpiY / 96;

            if (!((xScale == 1.0 || xScale == 2.0) && (yScale == 1.0 || yScale == 2.0))) return true;

            var windowsScaleFactor = __xx____xx____xx__xxx_x();
            return !(windowsScaleFactor == 1.0 || windowsScaleFactor == 2.0);
        }

        public double _xxx_xx_x____xx_x_x_x(Window window) {
            try {
                if (!(Toolkit.CurrentEngine.GetNativeWindow(window) is Xwt.WPFBackend.WindowFrameBackend wnd)) {
                    return 1.0;
                }
                var dpiInfo = VisualTreeHelper.GetDpi(wnd.Window);
                return dpiInfo.DpiScaleX;
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("ìÙÈ¨¯ò·\u008F\u0093Î\u0087\u0099py{|VB\u000EF_\"&868F\u000B\u0015\u0018öæâ·øÊÞ\u0093", "½¤âj\u009B9M") + $"{window}" + Decode("m~", "àË¡\t\u0014YÕ«Söd") + $"{ex}"));
                return 1.0;
            }
        }

        public void _x__xxx_____x____xxx__xx(Window window, bool topmost) {
            var wnd = Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowFrameBackend;
            wnd.Window.Topmost = topmost;
        }

        public System.Drawing.Graphics __xxxx___x__xxx_xxx_____() {
            if (WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx == null) return null;
            var wnd = Toolkit.CurrentEngine.GetNativeWindow((Window)WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx) as Xwt.WPFBackend.WindowFrameBackend;
            if (wnd == null) return null;
            var windowHwnd = new System.Windows.Interop.WindowInteropHelper(wnd.Window).Handle;
            return System.Drawing.Graphics.FromHwnd(windowHwnd);
        }

        public float __xx____xx____xx__xxx_x() {
            var graphics = __xxxx___x__xxx_xxx_____();
            if (graphics == null) return 1;

            var desktop = graphics.GetHdc();
            var verticalRes = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
            var physicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES);
            var screenScalingFactor = physicalScreenHeight / (float) verticalRes;

            return screenScalingFactor;
        }

        public IReadOnlyCollection<string> ____x_x_x__xx_xxxx_x__x_ {
            get {
                if (cachedFontNames == null) {
                    cachedFontNames = new List<string>();
                    cachedFontNames.AddRange(_xx____x___xx_x_xxx_xx_x.___xxx__x__x_x_x____xxxx.__x___xxxx_x_____xx___x);
                    cachedFontNames.Remove(Decode("", "\u000Eê/µH1\"þ°H\u0003è"));
                }
                return cachedFontNames;
            }
        }

        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }

        string ReadLocalMachineValue(string keyPath, string valueName) {
            try {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                if (rk == null) return "";
                return (String) rk.GetValue(valueName);
            }
            catch {
                return "";
            }
        }

        public string _x__xx__xxx_x_x__x__() {
            string identifier = string.Empty;
            try {
                var searcher = new System.Management.ManagementObjectSearcher(Decode("«EKKVH\u0003iPHK/\":{$;?:^Òåý©\u0093÷àÆØ¶ª¦°\u008E\u0080½\u008C\u008Fpn\u007F", "æA\u008BEÊÄª\u000C·ëC\u0093y@\u0018"));
                foreach (var wmiObject in searcher.Get())
                {
                    identifier = wmiObject[Decode("DoehJE_", "")].ToString();
                    break;
                }
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("ÂüçóÑ\u008AÖÝË²¤º¼Â¦£×\u0090g`q!\u0002", "") + $"{ex}"));
            }
            return identifier;
        }

        System.Windows.FrameworkElement GetNativeElement(Widget widget) {
            return (System.Windows.FrameworkElement)Toolkit.CurrentEngine.GetNativeWidget(widget);
        }

        public bool _xx_x__xx_xxx__x__xxxx_(IntPtr handle) {
            foreach (var currentWindow in WelreLio.__x_x__xxx_x_______xxx_._xxxxxx_xx_x_xx_____x__x._xxx_x_x__xxx__x_xx_xx_x()) {
                if (__x____xx__x_xxxxx_xx(currentWindow) == handle) return true;
            }

            if (WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx == null) return false;

            return __x____xx__x_xxxxx_xx(WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx) == handle;
        }

        public Point ____xxxx_____xx____x_x_(Widget widget) {
            var v = GetNativeElement(widget);
            var testPoint1 = v.TransformToAncestor((Visual) v.Parent).Transform(new System.Windows.Point(0, 0));
            return new Point(testPoint1.X, testPoint1.Y);
        }

        public Rectangle __xxx_x_xx_xxxxx__x_xxx(Widget widget) {
            var testPoint1 = ____xxxx_____xx____x_x_(widget);
            if (widget.Size == Size.Zero) {
                var v = GetNativeElement(widget);
                return new Rectangle(testPoint1.X, testPoint1.Y, v.DesiredSize.Width, v.DesiredSize.Height);
            }
            return new Rectangle(testPoint1.X, testPoint1.Y, widget.Size.Width, widget.Size.Height);
        }

        public bool _xx__xx_xx____xx_xxxxx__(Widget widget) {
            return GetNativeElement(widget).IsLoaded;
        }

        public Point _xx_x_x__x_xxx_____xxx_x(Widget widget) {
            var frameworkElement = GetNativeElement(widget);
            var testPoint1 = frameworkElement.PointToScreen(new System.Windows.Point(0, 0));
            var dpiInfo = VisualTreeHelper.GetDpi(frameworkElement);
            var dpi = dpiInfo.DpiScaleX;
            return new Point(testPoint1.X / dpi, testPoint1.Y / dpi);
        }

        public Rectangle ____xx__xxxxx___x_x_x_x(Widget widget) {
            var testPoint1 = _xx_x_x__x_xxx_____xxx_x(widget);
            return new Rectangle(testPoint1.X, testPoint1.Y, widget.Size.Width, widget.Size.Height);
        }

        public Point ____xx___xx_xxxxxxx_xxx(Widget widget, Point point) {
            return point;
        }

        public Point __x_xx___xxxxx__(Point point) {
            return point;
        }

        public void _x__xx____xxx_xxxxxxxx_(Widget widget) {
            GetNativeElement(widget).CaptureMouse();
        }

        public void _x_xxx_xx__xx_xx__x____(Widget widget) {
            GetNativeElement(widget).ReleaseMouseCapture();
        }

        public void _xxx_x______xxx___xxxx_(Widget widget) {
        }

        public void _xxxxx_x___xx_______xx_x(Window window) {
        }

        public void _x_x_xx_xxx_xxxxxx_xxx_x(Window window) {
            var wnd = Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowBackend;
            ((Xwt.WPFBackend.WindowFrameBackend) wnd).Window.AllowsTransparency = true;
            ((Xwt.WPFBackend.WindowFrameBackend) wnd).Window.Background = Brushes.Transparent;
        }

        public void _xxxx__x_x_xxxx_xx_x___x(Widget widget, string styleKey, string targetTypeName) {
            var fe = GetNativeElement(widget);
            ApplyStyle(fe, styleKey, targetTypeName);
        }

        void ApplyStyle(System.Windows.FrameworkElement element, string styleKey, string targetTypeName) {
            if (styleKey != null) {
                element.Style = (System.Windows.Style)______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
            }
            else {
                foreach (Object o in ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx.Values)
                {
                    if (o is System.Windows.Style)
                    {
                        System.Windows.Style style = (System.Windows.Style)o;
                        if (style.TargetType.IsAssignableFrom(element.GetType()))
                        {
                            if (style.TargetType.ToString() == targetTypeName)
                            {
                                element.Style = style;
                                break;
                            }
                        }
                    }
                }
            }
            if (element is System.Windows.Controls.ComboBox) (element as System.Windows.Controls.ComboBox).ItemContainerStyle = (System.Windows.Style) ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[Decode("ñÝ±¡\u009C·»\u0083¡\u009D\u0088wH~`VRHYh60<2", "")];
            element.Resources.MergedDictionaries.Add(______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx);
        }

        public void ______x_xx__xx_xx_x____(Window window, string styleKey) {
            var wnd = Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowFrameBackend;
            wnd.Window.Style = (System.Windows.Style)______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
        }

        public void _x____xx____x_x__x_x____(Window window, Rectangle bounds) {
            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(GetWpfWindow(window)).Handle;
            SetWindowPos(hWnd, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 0x0004);
            SetWindowPos(hWnd, 0, (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height, 0x0004);
        }

        [WelreLio._x__x_xx___x___xxx__xxx_.UmbraPreserve]
        public Rectangle GetWindowRect(Window window) {
            var helper = new System.Windows.Interop.WindowInteropHelper(GetWpfWindow(window));
            IntPtr windowHandle = helper.Handle;
            WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._xx____x___xx_x_xxx_xx_x._xxxx_xx__x__x____xxx__x rect;
            GetWindowRect(windowHandle, out rect);
            return new Rectangle(rect._x_xx_x___x_xxx__xx_xx_, rect.__xxxxxxx_xx__xx_xxx_xxx, rect.____x_x_xxx_xx__xxx - rect._x_xx_x___x_xxx__xx_xx_, rect.____x__xx___xxxxxxxx_x - rect.__xxxxxxx_xx__xx_xxx_xxx);
        }

        public void ___x_x__x__x_xx_x_x____(Menu menu, string styleKey) {
            var backend = (Xwt.WPFBackend.MenuBackend)menu.Backend;
            if (backend.ParentWindow != null) {
                backend.ParentWindow.mainMenu.Style = (System.Windows.Style) ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
            }
            else if (backend.ContextMenu != null) {
                backend.ContextMenu.Style = (System.Windows.Style) ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
            }
            else {
                (backend.ParentItem.Item as System.Windows.FrameworkElement).Style =
                    (System.Windows.Style) ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
            }
        }

        public void _x_x_x_x_xx_xxxxxxxx__x_(MenuItem menuItem, string styleKey) {
            var backend = (Xwt.WPFBackend.MenuItemBackend)menuItem.MenuItemBackend;
            (backend.Item as System.Windows.FrameworkElement).Style = (System.Windows.Style) ______x_xxx___x_x___xx._____x_xxxx_xxxx_x_xxxx[styleKey];
        }

        public void _xx_x_x_x__x_x___x___x__(Window window) {
            var wnd = (Xwt.WPFBackend.WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window);
            if (WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx) {
                if (window is WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_) {
                    if (WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._xx_xxxx___x_xxxxxxxxxx) {
                        ______x_xx__xx_xx_x____(window, Decode("\u001F\u0003\u001B\u001B:\u0011áéÞûÈÆøßÓ\u00A0¤¥", "Y\"5ªsÜëñÃ"));
                    }
                    else {
                        ______x_xx__xx_xx_x____(window, Decode("", "H\u0084ÝóãÁ\u0013ÁÙ"));
                    }
                }
                else {
                    ______x_xx__xx_xx_x____(window, Decode("", "sq\u008D&R\u0017Ñ"));
                }
            }
            else if (window is WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_ && WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._xx_xxxx___x_xxxxxxxxxx) {
                ______x_xx__xx_xx_x____(window, Decode("ÏçýûüÈæÝÝ¥\u008A¯¼²´\u0083\u009F\u009Cop", " \u0003#;Ü§!\u0098ñ"));
            }

            if (!string.IsNullOrEmpty(WelreLio.__x_x__xxx_x_______xxx_._xxxxx_x_xx_xxx_xxxxxx._xxx_x___xxxxxx___x_xx__)) {
                using (var iconStream = Assembly.GetAssembly(typeof(WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx)).GetManifestResourceStream(Decode("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³óÂÜÝ¯°\u0087¶³\u008DÄ", "VuÕZêÃÖ") + WelreLio.__x_x__xxx_x_______xxx_._xxxxx_x_xx_xxx_xxxxxx._xxx_x___xxxxxx___x_xx__ +
                                                                                                                                                             Decode("", "4\u0013SÂxáØ\u0010\tmú\\"))) {
                    var iconDecoder = new PngBitmapDecoder(iconStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                    wnd.Window.Icon = iconDecoder.Frames[0];
                }
            }
        }

        public void __xxxx__xxx__xxx_xxx_xx_(Window window) {
            var ttt = Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowBackend;
            var pt = _xx_x_x__x_xxx_____xxx_x(window.Content);
            System.Windows.SystemCommands.ShowSystemMenu(((Xwt.WPFBackend.WindowFrameBackend) ttt).Window, new System.Windows.Point(pt.X, pt.Y));
        }

        public void __xxxxxx_x__x_x_x__x__xx(Window window, bool visible) {
          ((((Xwt.WPFBackend.WindowFrameBackend)((Xwt.WPFBackend.WindowBackend) Toolkit.CurrentEngine.GetNativeWindow(window))).Window.Content) as System.Windows.Controls.Grid).RowDefinitions[0].Height = visible ? System.Windows.GridLength.Auto : new System.Windows.GridLength(0);
        }

        public void _x__xxxxxxx________x____(WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_ window) {
            if (!WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._xx_xxxx___x_xxxxxxxxxx) return;
            var wnd = (Xwt.WPFBackend.WindowBackend)Toolkit.CurrentEngine.GetNativeWindow(window);
            var content = ((Xwt.WPFBackend.WindowFrameBackend)wnd).Window.Content as System.Windows.Controls.Grid;
            if (wnd.mainMenu != null) content.Children.Remove(wnd.mainMenu);
            if (window._x_xx_x_x___x__x_xx_xx_) {
                var sp = window.___x__xx_x_x___x___xx_x_ as System.Windows.Controls.StackPanel;
                if (sp.Children.Count > 0) sp.Children.Remove(sp.Children[0]);
                if (wnd.mainMenu != null) {
                    sp.Children.Add(wnd.mainMenu);
                }
                return;
            }

            var titleBar = new System.Windows.Controls.StackPanel {
                Height = 25,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            titleBar.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);

            var appIcon = new System.Windows.Controls.Image() {
                Margin = new System.Windows.Thickness(3, 3, 0, 3)
            };
            var bi = new BitmapImage();
            var iconPath = WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx ? Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0081´\u008A\u008F\u009D\u008EC}{brJX\u001Cn))*:+\u0010)\u001E\n\u0011ãÿØôÅÆ\u009EÇÐ¢", "6\u0003\u0096^¬§ ") : Decode("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\r\u0008\u0006\u000B\u0019\nÆþæíÏÉÝ\u009Bëª¤µ·¨\u0095®\u009B\u0089mocTpAB\u001AK,.", "D\u000Bít¥\u0083\u008B¤y1");
            using (var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(iconPath)) {
                bi.BeginInit();
                bi.StreamSource = stream;
                bi.EndInit();
            }
            var isTitleBarPressed = false;
            appIcon.Source = bi;
            appIcon.MouseDown += (sender, e) => {
                if (e.ClickCount == 1 && !isTitleBarPressed) {
                    isTitleBarPressed = true;
                    __xxxx__xxx__xxx_xxx_xx_(window);
                }

                if (e.ClickCount == 2 && e.ChangedButton == System.Windows.Input.MouseButton.Left) {
                    System.Windows.SystemCommands.CloseWindow(((Xwt.WPFBackend.WindowFrameBackend) wnd).Window);
                }
            };
            appIcon.MouseLeave += (sender, e) => { isTitleBarPressed = false; };
            appIcon.MouseUp += (sender, e) => { isTitleBarPressed = false; };

            var inputContainer = new System.Windows.Controls.StackPanel {
                VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                Margin = new System.Windows.Thickness(5, 0, 0, 2)
            };
            if (wnd.mainMenu != null) {
                inputContainer.Children.Add(wnd.mainMenu);
            }

            titleBar.Children.Add(appIcon);
            titleBar.Children.Add(inputContainer);

            System.Windows.Controls.Grid.SetColumn(titleBar, 0);
            System.Windows.Controls.Grid.SetRow(titleBar, 0);
            content.Children.Add(titleBar);

            var windowControls = new System.Windows.Controls.StackPanel {
                Height = 25,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            windowControls.SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);

            var minimize = new CaptionButton(CaptionButton.CaptionButtonKind.Minimize, ((Xwt.WPFBackend.WindowFrameBackend) wnd).Window) {Margin = new System.Windows.Thickness(0, 3, 0, 0), Width = 44, Height = 22};
            var maximize = new CaptionButton(CaptionButton.CaptionButtonKind.Maximize, ((Xwt.WPFBackend.WindowFrameBackend) wnd).Window) {Margin = new System.Windows.Thickness(0, 3, 0, 0), Width = 44, Height = 22};
            var close = new CaptionButton(CaptionButton.CaptionButtonKind.Close, ((Xwt.WPFBackend.WindowFrameBackend) wnd).Window) {Margin = new System.Windows.Thickness(0, 3, 3, 0), Width = 41, Height = 22};
            windowControls.Children.Add(minimize);
            windowControls.Children.Add(maximize);
            windowControls.Children.Add(close);

            System.Windows.Controls.Grid.SetColumn(windowControls, 0);
            System.Windows.Controls.Grid.SetRow(windowControls, 0);

            content.Children.Add(windowControls);

            window.___x__xx_x_x___x___xx_x_ = inputContainer;

            GetNativeElement(((Window)window).Content).SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);
        }

        public Task<string> ____x_xxxxx_xx_xx_xxx_x(string text, int index, long length) {
            return Task.FromResult("");
        }

        public WelreLio.__x_x__xxx_x_______xxx_.IInteractiveFilePreview __x___xxx__xxx_xxx_xxx(Window window) {
            return new _xx____x___xx_x_xxx_xx_x.___xxx__x__x_x_x____xxxx(((Xwt.WPFBackend.WindowFrameBackend) Toolkit.CurrentEngine.GetNativeWindow(window)).Window);
        }

        public void __x_____xx_xx_x___xx_x__(Window window, bool enabled) {
        }

        public void __x_x_xx_x_xxx_x_xx_xxx_(Window window) {
        }

        public void __x_xxx__x_xx_x____xxxx(TextEntry entry, Xwt.Drawing.Color color) {
        }

        public void ___x___xxx_xx_xxx_xxx__x(Widget widget, bool value) {
        }

        public void _______xxx_x_x___xxx_xx_(Widget widget, bool value) {
        }

        public void _x____xx_xxxxx_x_xx_x_x(Widget widget, float value) {
        }

        public Widget _x_x___x__xxx_x__xx__x_(Window window) {
          return new Canvas();
        }

        public bool _x_xx_x_x___x__x_x_xx_(Window window) {
            return ((Xwt.WPFBackend.WindowFrameBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.IsActive;
        }

        public bool __x__________x___x___x_x() {
          return true;
        }

        public void __xxxx_xxx_xxxxxx_x___() {
            if (WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_ != null) {
                ((WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__._xx__x___x_xxx_x__xxxx) WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_._____x________xx_xxx_x).__x_xx__xxx_xx__xxxx____();
                WelreLio.__x_x__xxx_x_______xxx_._xxxxxx_xx_x_xx_____x__x._x_x__x_x_xx_x_xxx_xxxxx();
            }
        }

        public WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________ _xx___xx_xx_xxx_x_xx____(string path) {
            if (!File.Exists(path) && !Directory.Exists(path)) {
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.NotFound;
            }
            try {
                Process.Start(new FileInfo(path).FullName);
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.Success;
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.ErrorCode == -2147467259) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("_YKJFI-$<y\u0017\u000F\u000B\u001B\\âþåýòÖÙÝÕ¥é¤¸þ\u008A\u009C\u0096\u0094\"", "") + path + Decode("Ýä", "") + $"{ex}"));
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.NoAssociation;
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("ÀôðÿÑÜÆÙÓä¼º¼\u008EÇ\u008F\u0081\u0088afbmIII\u0015H,j>(:\u0008M", "µ\u007F\u00AD¢#c\u0081L") + path + Decode("lW", "YÊ}´÷") + $"{ex}"));
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.Failed;
            }
        }

        public void _xx_x_xxxx__x_x__x____xx(string path) {
            Process.Start(Decode("-7&1\u000B\u0019\u0017\u000B®âöð", ""), Decode("", "|eL&Â°zÍ") + new FileInfo(path).FullName + Decode("r", "{0ï´c ì²\u0008"));
        }

        public WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________ _xxx_xx_xx_____x__x___x_(string url) {
            try {
                if (!url.StartsWith(Decode("\u0092v}`-", "îª¹§6\u001B2×")) && !url.StartsWith(Decode("ùìëÖÞ\u008E", "")) && !url.StartsWith(Decode("", "g²\u00A0¶\u0014þ¿\u0008¸"))) {
                    Process.Start(url);
                }
                else {
                    url = url.Trim('"');
                    url = url.Replace("\"", "%22");
                    url = "\"" + url + "\"";
                    string command = null;
                    using (var userChoiceKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Decode("", "ì!,K"))) {
                        if (userChoiceKey != null) {
                            object progId = userChoiceKey.GetValue(Decode("Î×ÃÔÓ¥", ""));
                            if (progId != null) {
                                using (var machineCommandKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Decode("", "zx&÷") + progId?.ToString() + Decode("", ""))) {
                                    if (machineCommandKey != null) {
                                        command = machineCommandKey.GetValue("") as string;
                                    }
                                }
                                if (command == null) {
                                    using (var userCommandKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Decode("", "¦\u001Díd£«\u0004") + progId?.ToString() + Decode("÷ÁÑ¥«¢\u0089³\u0093\u008F\u009F¤chcx}MN", "Rý#8\u001AÄ\u0097f}·¶"))) {
                                        if (userCommandKey != null) {
                                            command = userCommandKey.GetValue("") as string;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    string arguments = url;
                    string executable = Decode("|\n\u000B\u0006\tL)!2PÓÂÞÕ\u008Däæðÿ\u0088ç\u0098\u009Eò§®\u00A0®BF]A2cu}h\u0016\u001A~2&\0", "");
                    if (command != null && command.Contains(Decode("¦»", "¡ëu\u0080Tú\u0018S\u000C·°"))) {
                        if (command.Contains(Decode("ÒÒÏ$", "¸ó¾\u0085^&Ï\u009C4"))) {
                            command = command.Replace(Decode("ÌÐÍ&", "¥Cz\u008Bõ\u009D7"), url);
                        }
                        else {
                            int placeholderIndex = command.IndexOf(Decode("\u001Fp", ""));
                            bool separatedBefore = placeholderIndex == 0 || command[placeholderIndex - 1] == ' ';
                            bool separatedAfter = placeholderIndex == command.Length - 2 || command[placeholderIndex + 2] == ' ';
                            if (!separatedBefore || !separatedAfter || command.Contains(Decode("ýÉÆ\u0081\u0090oocs0EYUL-\" !|", ""))) {
                                url = url.Substring(1, url.Length - 2);
                                url = url.Replace(Decode("#", "Vû,\u0084TÓybp5"), Decode("9\u0011\u001A", "Fè\u0090\\Z\u0092Å"));
                            }
                            command = command.Replace(Decode(";\u0014", "Ü¤c9\u0086<©úS;"), url);
                        }
                        if (command[0] == '"') {
                            executable = command.Substring(0, command.Substring(1).IndexOf('"') + 2).Trim();
                        }
                        else {
                            executable = command.Substring(0, command.IndexOf(Decode("a", "%®wõX\u001CTSmh"), StringComparison.Ordinal)).Trim();
                        }
                        arguments = command.Substring(executable.Length).TrimStart();
                    }
                    if (!new FileInfo(executable.Trim('"')).Exists) {
                        Process.Start(url);
                    }
                    else {
                        Process.Start(executable, arguments);
                    }
                }
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.Success;
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.ErrorCode == -2147467259) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", "") + url + Decode("~A", "uë\u0002àô&äÞ¬y\u009Cú\u001F") + $"{ex}"));
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.NoAssociation;
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("àÔÐß±¼¦¹³Ä\u009C\u009A\u0090mm/ymAE[W'g\u001B\u0007\u0010CM", "`\u000CãUÆ\u0016Yü\u0018à") + url + Decode("1=\t\u000BEP,+n:,\u0006\u0004Q\r\u000Cïãó»òÛßÔÛ¶¿ý\u0089\u0095\u0089\u009D\u0082Ó%IkyDX[_R*qr", "\u0096¾C}è¶·rg\u000B") + $"{ex}"));
                try {
                    Process.Start(url);
                }
                catch (Exception fallbackEx) {
                    Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("8îèúýùÑ\u008AÔÀÜ£½\u00A0²\u008D\u0087Ð\u0080\u0096oaq;MYUYW++s\u000F3$OQ", "wZ\u009A\rw½´") + url + Decode("]¡ýüÿóÃ\u008BâË¯¤«¦¯Í¹\u0085\u0099rs 5Y[ITHK/\":aB", "6Åu\tJ\u0007¾ÌÎèu") + $"{fallbackEx}"));
                }
                return WelreLio.__x_x__xxx_x_______xxx_.__xxxxxx_______________.Failed;
            }
        }

        public Widget __x_xx___xx____x_x_xx__x(string path, int size) {
            try {
                System.Drawing.Bitmap bitmap = _x_xx_x_x_xxxx_x__xxx__x._x_x__xx_x_x_xxxxx___xxx.___xx__x_xxxx_____x___xx(path);
                if (bitmap != null) {
                    Xwt.Drawing.Image image;
                    using (var stream = new MemoryStream()) {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    return new ImageView(image.WithSize(size));
                }
                return new Canvas();
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("¶\u009DtNct{F}X\\X#9\u00124\u0010/\u0019\u001B\u001B¥êòóÍÍË\u0096Û«¹ò", "") + path + Decode("", "p³ßÀ2)$G^º") + $"{size}" + Decode("\u00AD¨êîþÁÛÆÐ¯©ôõ", "rg¼êõ\r¯üu´ö¿\u008B¦¯") + $"{ex}"));
                return new Canvas();
            }
        }

        public Xwt.Drawing.Image _x_x_x____x__xxx__xx_x_(string path, int? size) {
            try {
                System.Drawing.Bitmap bitmap = _x_xx_x_x_xxxx_x__xxx__x._x_x__xx_x_x_xxxxx___xxx.___xx__x_xxxx_____x___xx(path);
                if (bitmap != null) {
                    Xwt.Drawing.Image image;
                    using (var stream = new MemoryStream()) {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        image = Xwt.Drawing.Image.FromStream(stream);
                    }
                    if (size.HasValue) {
                        return image.WithSize(size.Value);
                    }
                    return image;
                }
                return null;
            }
            catch (Exception ex) {
                Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("\u0019\0\u0018:\u0017àïêÐòÖíÛÕ¥ç¨´µ\u008F\u008F\u0095Øfh|5", "ê1\u000B7è\u0089§\u009F<") + path + Decode("Ö\u008Alx{:RAUS\u001D", "·Ý9(\u00997ü") + $"{size}" + Decode("", "[¾Rø}\u008Bf\u0019Í ") + $"{ex}"));
                return null;
            }
        }

        public WelreLio.__x_x__xxx_x_______xxx_.IStageView _xx___x__x__xx__x___(WelreLio._x_x_xxx_x___x__x__x_x_.IStageController controller) {
            return new __xxxx__x_____x_____x_(controller, () => WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x__x_x_xxxxx_x_xx_);
        }

        public WelreLio.__x_x__xxx_x_______xxx_.IAttachmentWebView __x____xxxx__x_xx___xx_x(WelreLio.__x_x__xxx_x_______xxx_.___x___x_x____x_x__x_xxx window, Action<string> callback)
        {
            return new _xxx__x_xx_xx___x_xx_x__(window, callback);
        }

        public void _x__x___xxx_xx__xxx_____(Window window, Widget ownerWidget) {
            System.Windows.Window owner = ((Xwt.WPFBackend.WindowFrameBackend)(Toolkit.CurrentEngine.GetNativeWindow(ownerWidget.ParentWindow) as Xwt.WPFBackend.WindowBackend)).Window;
            ((Xwt.WPFBackend.WindowFrameBackend)(Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowBackend)).Window.Owner = owner;
        }

        public void _x_x__x_xxx____xx_x_x_(Window window, Widget widget) {
        }

        public string[] _x_x____x___x_x_xx___x_() {
            return (string[])WelreLio.__x_x__xxx_x_______xxx_._____x______xx______xxxx._x_x_______xx_x_x_x_xx_x(TransferDataType.Uri);
        }

        public void ___xxx__x__xxxx_xx_x____(string path) {
            var paths = new System.Collections.Specialized.StringCollection();
            paths.Add(path);
            Clipboard.SetData(TransferDataType.Uri, paths, true);
        }

        public void _x__xxx__x__xxxx_xxxxx_(List<WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x> nodes) {
            var dataObject = new System.Windows.DataObject();
            var firstNode = nodes.Count == 1 ? nodes[0] : null;

            if (firstNode != null && firstNode.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Preview) {
                dataObject.SetText(firstNode.___x__x__x__xxx_xx_x_x_x);
            }
            else {
                var viewsWithoutPreviewNodes = nodes.Where(node => node.___xxx___xx_xxxxxx__xx_ != WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Preview).ToList();
                if (viewsWithoutPreviewNodes.Count > 0) {
                    var pathCollection = new System.Collections.Specialized.StringCollection();
                    pathCollection.AddRange(viewsWithoutPreviewNodes.Select(node => node._x_x_x_____xxx_xxx_x_xx_).ToArray());
                    dataObject.SetFileDropList(pathCollection);
                }
            }
            var serializableXmlWrapper = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x____xx____xxx____.__x____xxx_x_xx__(nodes);
            dataObject.SetData(WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._x_xx____x____x___x_xxxx, serializableXmlWrapper._x__xxx_xx__xx_x_xxx_x_x());
            System.Windows.Clipboard.SetDataObject(dataObject);
        }

        public double ___x_xx_xx______xxxxx_() {
            return System.Windows.SystemParameters.WindowCaptionHeight;
        }

        public bool _xxx_x_x_xx___x___xx__xx
        {
            get { return false; }
        }

        public bool __x_x_xxx____x_xx_xxx__x
        {
            get
            {
                return System.Windows.Clipboard.ContainsData(WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._x_xx____x____x___x_xxxx);
            }
        }

        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x____xx____xxx____ __x_x___xx__x_x_____xxx_()
        {
            return WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x____xx____xxx____._x_xx____x_x__xxx_xxxxxx((byte[])System.Windows.Clipboard.GetDataObject().GetData(WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx._x_xx____x____x___x_xxxx));
        }

        public bool ___xx___xxx_____xx_xx___
        {
            get { return false; }
            set { }
        }

        public void __x_xxx_x___xxxx_xx____x(string text) {
        }

        public void _xxx___xxx_x___xxxx__x_() {
            System.Windows.Input.ApplicationCommands.Cut.Execute(null, null);
        }

        public void _xx_xxxxx__xxxx____xxx_() {
            System.Windows.Input.ApplicationCommands.Copy.Execute(null, null);
        }

        public void _xx__x_xxxx___x___x_xx() {
            System.Windows.Input.ApplicationCommands.Paste.Execute(null, null);
        }

        public void _xxx_x___x_x_x___x_x_x() {
            System.Windows.Input.ApplicationCommands.SelectAll.Execute(null, null);
        }

        public void _______x__x__xx_____x__() {
            Process.Start(Decode("rp~T@UKl,(2", "ÜÍ¼©\u00AD|k"));
        }

        public string[] _xx_xxx_x_xx__xxx__x_() {
            var names = new List<string>();
            var installedFonts = new System.Drawing.Text.InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in installedFonts.Families) {
                if (!string.IsNullOrEmpty(family.Name)) {
                    names.Add(family.Name);
                }
            }
            return names.ToArray();
        }

        public void _xx___xxxx_xx_xxxxxx__x() {
            var textBox = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.TextBox;
            if (textBox != null && textBox.CanUndo) {
                textBox.Undo();
            }
        }

        public void _xxxx_x_x_xxxx__x_xxxxxx() {
            var textBox = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.TextBox;
            if (textBox != null && textBox.CanRedo) {
                textBox.Redo();
            }
        }

        public void __xx_x__xx_x_xx_xx_____x(string path, string description, Rectangle bounds) {
            int x = Convert.ToInt32(bounds.X);
            int y = Convert.ToInt32(bounds.Y);
            int width = Convert.ToInt32(bounds.Width);
            int height = Convert.ToInt32(bounds.Height);
            var bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Graphics.FromImage(bitmap).CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height), System.Drawing.CopyPixelOperation.SourceCopy);
            bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            bitmap.Dispose();
        }

        public void _x____xxxx_xxxxxx_xx_(string path) {
            var info = default(SHELLEXECUTEINFO);
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = Decode("`eqUIAN(-<", " óüþGÂ\u0012»s_ú");
            info.lpFile = path;
            info.nShow = SW_SHOW;
            info.fMask = SEE_MASK_INVOKEIDLIST;
            ShellExecuteEx(ref info);
        }

        private bool HasMixedScaleFactors() {
            var screens = Desktop.Screens;
            if (screens.Count == 1) {
                return false;
            }
            double primaryScaleFactor = Desktop.PrimaryScreen.ScaleFactor;
            foreach (Screen screen in screens) {
                if (screen.ScaleFactor != primaryScaleFactor) {
                    return true;
                }
            }
            return false;
        }

        public void _x_xx_x__xxx_x_x___x_x_x(Window dialog, Window owner) {
            if (owner != null) {
                _x__x___xxx_xx__xxx_____(dialog, owner.Content);
            }
            if (HasMixedScaleFactors()) {
                dialog.Show();
                dialog.Hide();
            }
            Toolkit.CurrentEngine.InvokePlatformCode(() => {
                System.Windows.Window wpfDialog = ((Xwt.WPFBackend.WindowFrameBackend)Toolkit.CurrentEngine.GetNativeWindow(dialog)).Window;
                if (owner != null) {
                    try {
                        wpfDialog.Owner = ((Xwt.WPFBackend.WindowFrameBackend)Toolkit.CurrentEngine.GetNativeWindow(owner)).Window;
                    }
                    catch (InvalidOperationException) {
                    }
                }
                wpfDialog.ShowDialog();
            });
        }

        public void __x_xx__xx_xxxx_x_x_xx_x(Window window) {
            ((Xwt.WPFBackend.WindowFrameBackend)Toolkit.CurrentEngine.GetNativeWindow(window)).Window.Close();
        }

        public void __x_x__x_____xx__x_x_xx_(Window window, Widget ownerWidget) {
            if (ownerWidget != null) {
                _x__x___xxx_xx__xxx_____(window, ownerWidget);
            }
            window.Show();
        }

        public void ____xx__xxx__x___x_x__x_(Widget widget, bool enabled, bool animated = false) {
        }

        public void _xxxxxxxxx__x___xxx_x() {
        }

        public void ___x__xx__x__xx____x_xx_() {
        }

        public void ___xx___x_xxxx_xxxxxxxxx() {
        }

        public void _xxxx_____xx_____x___xxx(Widget[] widgets) {
            var controls = new System.Windows.Controls.Control[widgets.Length];
            int tabIndex = 0;
            for (int i = 0; i < widgets.Length; i++) {
                controls[i] = GetNativeElement(widgets[i]) as System.Windows.Controls.Control;
                if (controls[i] != null) {
                    controls[i].TabIndex = tabIndex++;
                }
            }
        }

        private System.Windows.Window GetWpfWindow(Window window) {
            return (Toolkit.CurrentEngine.GetNativeWindow(window) as Xwt.WPFBackend.WindowFrameBackend).Window;
        }

        public void _xx_xx______xx_x_x__xxxx(Window window) {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Maximized;
        }

        public void _x__xxx___xx__xxx_______(Window window) {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Minimized;
        }

        public void _xxx_x___xx__xxxx__x__xx(Window window) {
            GetWpfWindow(window).WindowState = System.Windows.WindowState.Normal;
        }

        public bool _x____xx___x___x_xx__x(Window window) {
            if (window == null) {
                return false;
            }
            return GetWpfWindow(window).WindowState == System.Windows.WindowState.Minimized;
        }

        bool WelreLio.__x_x__xxx_x_______xxx_.INativeDesktopUtilities.___x_____x_xxx____x_xxx(string shortcutPath, string targetPath) {
            shortcutPath = shortcutPath.Replace('/', '\\');
            targetPath = targetPath.Replace('/', '\\');
            if (!shortcutPath.EndsWith(Decode("\u0013(%9", ""), StringComparison.OrdinalIgnoreCase)) {
                shortcutPath += Decode("Ø\u0091kg", "\nì\u0005ú¹è®[ðäk");
            }
            var shortcut = new IWshRuntimeLibrary.WshShell().CreateShortcut(shortcutPath) as IWshRuntimeLibrary.IWshShortcut;
            shortcut.TargetPath = targetPath;
            shortcut.Save();
            return true;
        }

        public Widget ___xxx_xxx__x_____xxxxx_(Window window, out WelreLio.__xxxxxxx_xx_x_x_xxx_x__.ISkiaTestView view) {
            view = new __x_xxxx___x_xxx_xx_x_x_(window);
            return Toolkit.CurrentEngine.WrapWidget(view, NativeWidgetSizing.External, true);
        }

        public Widget ___xxxx_xx_x_x_xx___x_x(Ixlerio.__xxxx_xx_xxx__xx_xxx__ document, bool inContainer, out Ixlerio._x_xx_x____x_x_x_xx__xx.IIxlerioWrapperView view) {
            if (!inContainer) {
                var editor = new Ixlerio.WpfEditor.IxlerioView(document, (System.Windows.Controls.ScrollViewer)null);
                editor.______x__x____x_xx__x_x_();
                Widget widget = Toolkit.CurrentEngine.WrapWidget(editor, NativeWidgetSizing.External, true);
                editor.EditorResized += (sender, e) => {
                    widget.HeightRequest = e.________xx_xxxxx_xx____x;
                    ((System.Windows.FrameworkElement)editor).Height = e.________xx_xxxxx_xx____x;
                };
                view = editor;
                return widget;
            }
            var container = new Ixlerio.WpfEditor.WpfIxlerioWrapper(document);
            view = container.__xx__x_x__xxxx_x_xx_x_x;
            view.______x__x____x_xx__x_x_();
            if (WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx) {
                ApplyStyle((System.Windows.FrameworkElement)((System.Windows.Controls.ContentControl)container).Content, null, Decode("", "\u009E\u0015.Ã5|m"));
            }
            return Toolkit.CurrentEngine.WrapWidget(container, NativeWidgetSizing.External, true);
        }

        public KeyEventArgs _x__xx_xx__x_x_xxx_x____(Ixlerio._x_xx_x____x_x_x_xx__xx.__xx____xxx__xx___xxx___ args)
        {
            KeyEventArgs keyEventArgs;
            Xwt.WPFBackend.DataConverter.MapToXwtKeyArgs(args._x_x___xx____xxx___x__x as System.Windows.Input.KeyEventArgs, out keyEventArgs);
            return keyEventArgs;
        }

        public Widget __x______xx_x____x_xx_x(out WelreLio.__x_x__xxx_x_______xxx_.IPdfViewer viewer) {
            viewer = new __x_xx_xxx___x_x__xxxxx_();
            return Toolkit.CurrentEngine.WrapWidget(viewer, NativeWidgetSizing.External, true);
        }

        public Widget _xx_x_xxxxx_xxx_x_____xx(out WelreLio.__x_x__xxx_x_______xxx_.IMediaPlayer player) {
            player = new _x__xxx__xx___xxxx_x_xxx();
            return Toolkit.CurrentEngine.WrapWidget(player, NativeWidgetSizing.External, true);
        }

        public Xwt.Drawing.Image _xxxxxxx_xx_x___x__xx(SkiaSharp.SKBitmap skBitmap) {
            using (System.Drawing.Bitmap bitmap = SkiaSharp.Views.Desktop.Extensions.ToBitmap(skBitmap)) {
                BitmapSource source = _x_xx_x_x_xxxx_x__xxx__x._x__xx___xx____xxxxxxxxx._xxx_xx_xx__x_xxx_xxx(bitmap);
                bitmap.Dispose();
                return Xwt.Drawing.Image.FromNativeImage(Xwt.WPFBackend.ImageHandler.LoadFromImageSource(source));
            }
        }

        public WelreLio.__x_x__xxx_x_______xxx_.____x_____x____xx_xx___x __xxxxx_x_x__x__xx_xx_x() {
            return WelreLio.__x_x__xxx_x_______xxx_.____x_____x____xx_xx___x.Default;
        }

        public void __x____x__xxx_xxxx_x_x__(EventHandler handler) {
            CompositionTarget.Rendering += handler;
        }

        public void ___xxxxxx___xxxxx_x_xxxx(EventHandler handler) {
            CompositionTarget.Rendering -= handler;
        }

        public bool _x_xx_xx_x____xx___xxxx_(string name) {
            return _x__xxx__xx___xxxx_x_xxx._x__x_x_xx____x___x_x_.Contains(name);
        }

        public void _x_x__xxxxxxxxx_xx_x_x_x(bool value) {
            if (value) {
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
            } else {
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
            }
        }

        public NativeDesktopUtilities() {}

        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(Decode("", "~X!¿\u009D"));

        private class CaptionButton : System.Windows.Controls.Canvas {
            private System.Windows.Window window;
            private CaptionButtonKind kind;
            private bool isHovered;
            private Color closeHoverColor = Color.FromArgb(255, 232, 17, 35);
            private Color hoverColor = Color.FromArgb(128, 128, 128, 128);
            private Color normalColor = Color.FromArgb(0, 128, 128, 128);
            private Color darkGlyphColor = Color.FromArgb(208, 0, 0, 0);
            private Color lightGlyphColor = Color.FromArgb(208, 255, 255, 255);
            private string minimizeGeometry = Decode("se}dtTDVXH¤Ç²«\u0096\u0089\u009B\u0099\u0085íÿ", "");
            private string maximizeGeometry = Decode("\u008AîäëÍßÝÌ.2.Y<\u0011\u001C\u001F\r\u0013rca{P_^BR´¾½¯\u0081\u0099\u0098\u0098\u0088èúà÷ÕÇßÂÒ1'&7\u0015", "\u001F©{\u0083A¨");
            private string restoreGeometry = Decode("¼Ø1?  0\u0016\u0004\u0004\u0018sf\u007FauWEEYK¥¾¦´\u0094\u0084\u009E\u0084\u0093ñëãáÎÒÂÄÎ*>2(\u0018\t\u001B\u0019\tm\u007Fq\u0015\u007FT]ZN®¼¾¢¾é\u008C\u0081\u008AïýãåóÑËÀÎ/=#%3\u0011\u0007\u0012\u000Bwi{ymSDDXM³£¡·\u0093\u0099\u009E\u0082", "");
            private string closeGeometry = Decode("+MEC¬¼¼£°\u0090\u008Cÿ\u009AóÿáãñÕØÜÌ!E/'%\n\u001E\u001E\u0008si{u\u0010CXFVJª¹º®", "\u0018àf\u0007Rß×");

            public CaptionButton(CaptionButtonKind kind, System.Windows.Window window) {
                this.kind = kind;
                this.window = window;
                MouseEnter += (sender, e) => { IsHovered = true; };
                MouseLeave += (sender, e) => { IsHovered = false; };
                MouseUp += (sender, e) => {
                    if (!IsHovered) return;
                    switch (kind) {
                        case CaptionButtonKind.Minimize:
                            System.Windows.SystemCommands.MinimizeWindow(window);
                            break;
                        case CaptionButtonKind.Maximize:
                            if (window.WindowState == System.Windows.WindowState.Maximized) {
                                System.Windows.SystemCommands.RestoreWindow(window);
                            }
                            else {
                                System.Windows.SystemCommands.MaximizeWindow(window);
                            }
                            break;
                        case CaptionButtonKind.Close:
                            System.Windows.SystemCommands.CloseWindow(window);
                            break;
                    }
                };
                window.StateChanged += (sender, e) => { InvalidateVisual(); };
            }

            public bool IsHovered {
                get { return isHovered; }
                private set {
                    if (value == isHovered) return;
                    isHovered = value;
                    InvalidateVisual();
                }
            }

            protected override void OnRender(DrawingContext drawingContext) {
                int verticalOverflow = 3;
                int horizontalOverflow = kind == CaptionButtonKind.Close ? 3 : 0;
                if (!isHovered) {
                    verticalOverflow = horizontalOverflow = 0;
                }
                var bounds = new System.Windows.Rect(0, -verticalOverflow, ActualWidth + horizontalOverflow, ActualHeight + verticalOverflow);
                Brush background;
                if (isHovered) {
                    background = new SolidColorBrush(kind == CaptionButtonKind.Close ? closeHoverColor : hoverColor);
                }
                else {
                    background = new SolidColorBrush(normalColor);
                }
                drawingContext.DrawRectangle(background, null, bounds);
                string geometryData = null;
                switch (kind) {
                    case CaptionButtonKind.Minimize:
                        geometryData = minimizeGeometry;
                        break;
                    case CaptionButtonKind.Maximize:
                        geometryData = window.WindowState == System.Windows.WindowState.Maximized ? restoreGeometry : maximizeGeometry;
                        break;
                    case CaptionButtonKind.Close:
                        geometryData = closeGeometry;
                        break;
                }
                Geometry geometry = Geometry.Parse(geometryData);
                drawingContext.DrawGeometry(null, new Pen(new SolidColorBrush(WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx || kind == CaptionButtonKind.Close && isHovered ? lightGlyphColor : darkGlyphColor), 1), geometry);
            }

            private static string Decode(string text, string key) {
                var num = (char)(key[0] + key[1] + key[2] + key[3]);
                var array = text.ToCharArray();
                for (var i = 0; i < array.Length; i++) {
                    array[i] = (char)(array[i] ^ ((int)num + i * 7) % 255);
                }
                return new string(array);
            }

            public enum CaptionButtonKind {
                Minimize = 0,
                Maximize = 1,
                Close = 2,
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHELLEXECUTEINFO {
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

        public enum DeviceCap : int {
            VERTRES = 10,
            DESKTOPVERTRES = 117,
        }
    }
}
