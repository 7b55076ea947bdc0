namespace LorroTo {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Foundation;
    using ObjCRuntime;
    using AppKit;
    using ImageIO;
    using CoreImage;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Net;
    using SkiaSharp;
    using SkiaSharp.Views.Mac;
    using System.Reflection;
    using System.Net.NetworkInformation;
    using MobileCoreServices;
    using CoreGraphics;
    using Xwt;
    using Xwt.Drawing;
    using WelreLio.___xx_xxx_________xx_x__;
    using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
    using WelreLio;
    using WelreLio._x_x__xxx_x____xxx_x_xx;
    using Ixlerio.belretec;
    using Ixlerio.__xx_x_xxxx___xxxxx___xx;
    using Ixlerio;
    using Xwt.Backends;
    using Xwt.Mac;
    using WelreLio._______xx_x__xx____x_x__;
    using WelreLio._xxx__xxx__xx__x__x_xxxx;
    using LogText = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___;
    using LogFactory = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___;

    internal sealed class NativeDesktopUtilities : INativeDesktopUtilities {
        NSFileManager fileManager = null;
        
        [DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
        public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

        [DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
        private static extern bool CGDisplayIsMain (uint display);
        [DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
        private static extern IntPtr CGDisplayCreateImageForRect (uint display, CGRect rect);

        Dictionary<Widget, NSTrackingArea> trackingAreas = new Dictionary<Widget, NSTrackingArea>();

        Dictionary<NSWindow, NSView> titleBarViews = new Dictionary<NSWindow, NSView>();

        static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger log = LogFactory.GetLogger(Unscramble("÷ÂÔúÍ§¤º\u0096\u0083\u008AÞº\u009FeCuoK_Us[6''5\u0011=\u001B\u001F\u0011íÿûüÓ", "Qû\u000EH\u0005½?"));

        DateTime lastActiveCheckTime = DateTime.UtcNow;
        bool lastActiveState = true;

        List<NSWindow> floatingWindows = new List<NSWindow>();

        public NativeDesktopUtilities()
        {
            Application.Activated += OnApplicationActivated;
            Application.Deactivated += OnApplicationDeactivated;
        }

        public static void _x_____x___x____xx_xxxx()
        {
            new NSMutableDictionary().LowlevelSetObject(System.IntPtr.Zero, System.IntPtr.Zero);
        }

        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		    char[] chars = text.ToCharArray();
		    for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (((int)seed) + i * 7) % 255);
		    return new string(chars);
        }

        public bool _xx___xx_xx_xxx_xx_xxxx()
        {
            return false;
        }

        public bool __x_xxx_______xxx____x()
        {
            return NSUserDefaults.StandardUserDefaults.StringForKey(Unscramble("uK2%5\u001E0\u0011\t\u0001\u001CàëêÅéÝÇ×", "¦\u0015Âµ4F¨")) == Unscramble("\u0094¶¬\u008E", "O+mè\u0012ÙÆÛñ\u00179\tñ\tnÞ");
        }
        public bool ___xxx_x_x__x_x____x__x_()
        {
            return IsOsVersionAtLeast(10, 14);
        }

        public bool _x_______xx_x_____x___x(bool userRequested)
        {
            if (StartRelaunchHelper())
            {
                Application.ExecuteOnApplicationThread(() => _xxx_x__x__x__xxxx__xx__.______x_xxxx_x___x_xxx__(true, userRequested, true, true, false), true);
                return true;
            }
            return false;
        }

        bool StartRelaunchHelper()
        {
            var path = System.Reflection.Assembly.GetEntryAssembly().Location;
            int bundleEnd = path.IndexOf(Unscramble("", "$\\£5fêÈ»")) + 4;
            path = path.Substring(0, bundleEnd);
            string args = String.Format(Unscramble("", ""), _xxxxxx___x__xx__x____._x_xx_x__x_xxxx________, Process.GetCurrentProcess().Id, path);
            Process.Start(new ProcessStartInfo(Unscramble("\"$>\u000C", "\u0019ÐÔ\u008E±A\u000BÏ"), args) { UseShellExecute = false });
            return true;
        }

        public IReadOnlyCollection<string> ______xxx_xxx_x_xxx_ { get { throw new NotImplementedException(); } }

        static bool IsOsVersionAtLeast(int major, int minor)
        {
            return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion (major, minor, 0));
        }
        
        public string _x_x_x_x__x___xx_x_xxxxx()
        {
            return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
        }
        
        public string __x_xx_x_xx___x_____xxx()
        {
            var networkInterface =
                NetworkInterface.GetAllNetworkInterfaces()
                .Where(candidate => candidate.Name == Unscramble("ÃÃ\u0084", "\u008AãêM©µ_"))
                .FirstOrDefault();
            if (networkInterface == null) { 
                var result = _______x_x__xx___x_____.___xxx_xx__x____x___x_x();
                if (result == "") {
                    throw new Exception(Unscramble("ÈÊÊÐÕ¥çººü\u0086\u0099\u0085\u0099bkgft\u0003GP[W/#1{\u0011\0\u0017\u0019\u001Fñùáÿ", "«,èÜ"));
                }
                return result;
            }
            return networkInterface.GetPhysicalAddress().ToString();
        }

        public IInteractiveFilePreview __x__x_xxx__x__xx_xx_x_x(Window window)
        {
            throw new NotImplementedException();
        }
        
        public bool __xxxx_xxxx__x_xx__x_xx(IntPtr windowHandle) {
            throw new NotImplementedException(Unscramble("\u0008\n\u0005\u0017\u001AåôýôîÚ\u008AÅ×\u009F³¾±ûµ\u0080\u009EÄÌ&LDRQ\t_Y\u001E\u0008-0z.;O.", "ì\r¡Á¿0BÒ\u0008\u001F"));
        }

        public bool ____x_xx_x_x_xx______x_() {
            throw new NotImplementedException(Unscramble("", ""));
        }
        
        NSView GetNativeView(Widget widget){
            var widgetBackend = (ViewBackend)Toolkit.GetBackend(widget);
            NSView nativeView = widgetBackend.Widget;
            
            return nativeView;
        }

        public void _x_x_x_____x__x_x__x___(Widget widget)
        {
            NSView view = GetNativeView(widget);
            
            if (trackingAreas.ContainsKey(widget)) {
                view.RemoveTrackingArea(trackingAreas[widget]);
                trackingAreas[widget] = null;
            }
            
            var trackingArea = AddTrackingArea(view);
            trackingAreas[widget] = trackingArea;
        }

        public async Task<string> ___xx______x_x_xxx__xx_x(string sourcePath, int size, long timeoutMilliseconds) {
            string outputPath = null;

            var outputDirectory = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(Unscramble("\u008Aplf~{R_", ""));
            Directory.CreateDirectory(outputDirectory);

            string arguments =
                Unscramble("ë¹ôù", "") +
                sourcePath +
                Unscramble("ÑÚ/z0", "") +
                size.ToString() +
                Unscramble("\u0019m(nw", "Æ\u0088Î\u001BLaM¾\u0081Í[") +
                outputDirectory +
                Unscramble("9", "¾;·it\u008C]\u009A'");

            var process = Process.Start(Unscramble("üøöÃÇÑÐÛ", "\u0018\u0094uktÎèqsû"), arguments);
            long elapsedMilliseconds = 0;

            while (!process.HasExited)
            {
                await Task.Delay(20);
                elapsedMilliseconds += 20;
                if (elapsedMilliseconds > timeoutMilliseconds)
                {
                    process.Kill();
                    break;
                }
            }

            log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("\u000C\u000C;æÒç×\u009C¸È\u009A¼ÐÍÆóç", "¿ÿ[ìÿòÛ¹µù¸Ä\u009BÊ»") + elapsedMilliseconds), 189);
            process.Close();
            outputPath = Path.Combine(outputDirectory, Path.GetFileName(sourcePath) + Unscramble("\u0094±¦¨", "hØ0Iž5?\u0094"));
            if (File.Exists(outputPath)) return outputPath;
            return default;
        }

        public WelreLio._x_x__xxx_x____xxx_x_xx._____x______x_____x____x _x_x_xx_xxxx_x_xx___xx_x()
        {
            log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("¬¶ºUJN83\n", "")), 204);
            WelreLio._x_x__xxx_x____xxx_x_xx._____x______x_____x____x result = 0;
            
            string arguments = Unscramble("×ÉÒÞáê\u008E¦\u00AD\u0088\u008EÒ¾mgmwq\u0004o]T!. w|\"\u001A\u0001\u0014\u001AÇîàòÍÇÿÙúª¹±¶\u0084«\u0083\u009F\u009En", "Å»d¿ó¤.UÇÞhdº?\u0010");

            var process = new Process
            {
                StartInfo = {
                    Arguments = arguments,                    
                    FileName = Unscramble("", "À\u000F¨_"),
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            
            process.OutputDataReceived += (sender, e) => {
                log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("ÕÝãóìô\u009C\u008C¿¥¨ª\u0092×Ô", "Èë3ªvñ\u0088") + e.Data), 214);
                if (!String.IsNullOrEmpty(e.Data)) {
                    Enum.TryParse(e.Data, out result);
                    log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("\r\u0015\u001B\u000B$,T)çúåûê\u009F\u008C", "öAþ\u0013\u0006¸½'") + String.Format("{0}", result)), 217);
                }
            };

            log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("\"(0.ÃÉ¯ÆïËÈ×Ê³ýîò", "") + arguments + Unscramble("", "r\u0097bÏÏ3*%u\u0002Ðo6Eã\n;")), 220);
            process.Start();
            process.BeginOutputReadLine();
            process.WaitForExit();
            
            log._x_x__xxx_xx_xx_xx__x_x(LogText.___xxx_x_____x____x_xxx_(Unscramble("´¾A]RV>cE]S2 *2sD9\u0017\nõëú¯¼", "Ò½ôn+²G\n\u008E\u0015ê") + String.Format("{0}", result)), 224);
            return result;
        }

        NSTrackingArea AddTrackingArea(NSView view)
        {
            var trackingArea = new NSTrackingArea (
                view.Bounds,
                NSTrackingAreaOptions.MouseMoved
                | NSTrackingAreaOptions.MouseEnteredAndExited
                | NSTrackingAreaOptions.InVisibleRect
                | NSTrackingAreaOptions.ActiveInActiveApp
                , view, null);
            view.AddTrackingArea(trackingArea);
            
            return trackingArea;
        }

        NSWindow GetNativeWindow(Window window){
            return (NSWindow) Toolkit.CurrentEngine.GetNativeWindow(window);
        }

        public void __xx_xx_x__x__xxxxx__xx_(Window window){
            var nWindow = GetNativeWindow(window);
            nWindow.Zoom(null);
        }
        
        public void _xx_xxxxxxxx__x_xxxxx_x_(Window window){
            var nWindow = GetNativeWindow(window);
            nWindow.Miniaturize(null);
        }
        
        public void _xx___xxx_x__xxx__xxx_(Window window){
            var nWindow = GetNativeWindow(window);
            nWindow.Deminiaturize(null);
        }
        
        public bool _xxxxxx_x__x___xxx__(Window window){
            if (window == null) return false;
            var nWindow = GetNativeWindow(window);
            return nWindow.IsMiniaturized;
        }

        public Point __xxx_x_x_x__x___x_x__x_(Widget widget) {
            var nWidget = GetNativeView(widget);
            
            return new Point(
                nWidget.WidgetX(),
                nWidget.WidgetY()
            );
        }

        public void _x_x_x_x__x___x_xx__x(Widget widget, bool value)
        {
            SetMovableByBackground(widget, value, false);
        }
        
        void SetMovableByBackground(Widget widget, bool value, bool fromChild)
        {
            NSView nsView = GetNativeView(widget);

            if (!fromChild & value)
            {
                NSWindow window = nsView.Window;
                if (window != null)
                {
                    window.MovableByWindowBackground = true;
                    window.IsMovable = true;
                }
            }
            ((ViewBackend)widget.GetBackend()).MouseDownCanMoveWindow = value;
            
            if (value)
            {
                var parent = widget.Parent;
                if (parent != null)
                {
                    SetMovableByBackground(parent, value, true);
                }
            }
        }

        public void ___xxxx____x_xx__xx__x__(Widget widget, bool value)
        {
            NSView nsView = GetNativeView(widget);
            nsView.WantsLayer = value;
        }

        public void ____xxx___xx_x_xx_x(Widget widget, float radius)
        {
            NSView nsView = GetNativeView(widget);
            
            if (!nsView.WantsLayer)
            {
                nsView.WantsLayer = true;
            }

            nsView.Layer.CornerRadius = radius;
        }

        public Rectangle _xxxxx_x_x_x_x_x__xx_xx_(Widget widget)
        {
            NSView nsView = GetNativeView(widget);
            var window = nsView.Window;
            if (window == null) return Rectangle.Zero;
            var nsFrame = window.Frame;
            
            var frame = new Rectangle
                (
                    nsFrame.X,
                    nsFrame.Y,
                    nsFrame.Width,
                    nsFrame.Height
                );
                
            var screenBounds = new Rectangle
                (
                    frame.X,
                    Xwt.Desktop.PrimaryScreen.Bounds.Height
                            + Xwt.Desktop.PrimaryScreen.Bounds.Top
                            - frame.Y - frame.Height,
                    frame.Width,
                    frame.Height
                );
            
            var viewFrameInWindow = nsView.ConvertRectToView(nsView.Bounds, null);
            var viewFrameScreenCoords = nsView.Window.ConvertRectToScreen(viewFrameInWindow);
            
            var top = screenBounds.Bottom - viewFrameInWindow.Y - viewFrameInWindow.Height;
            
            
            return new Rectangle
                (
                    viewFrameScreenCoords.X,
                    top,
                    nsView.Frame.Width,
                    nsView.Frame.Height
                );
        }

        public Point _xx_xx_xx_xxx_x___xx_(Point point)
        {
            point.Y += Xwt.Desktop.PrimaryScreen.Bounds.Top;
            point.X += Xwt.Desktop.PrimaryScreen.Bounds.Left;
            return point;
        }

        public bool _x_x_xx__xx_xxx_x_______(Widget widget) {
            return true;
        }
        
        public Point _x_xxx__x_x__x_x__x____(Widget widget)
        {
            return _xxxxx_x_x_x_x_x__xx_xx_(widget).Location;
        }

        public Rectangle _xxx__x_xxx__x___xx_xx_(Widget widget) {
            var nativeView = GetNativeView(widget);
            
            return new Rectangle(
                nativeView.WidgetX(),
                nativeView.WidgetY(),
            	widget.Size.Width,
            	widget.Size.Height
            );
        }

        public Point _x_xxx__xx__x_xx___x_x_x(Widget widget, Point point)
        {
            point.Y = widget.ParentWindow.Size.Height - point.Y;
            return point;
        }
        
        public void _____x_x__xxx___xx_xx_x_(Window window)
        {
            GetNativeWindow(window).AcceptsMouseMovedEvents = true;
        }

        public void ____xxxx__x___x_xxx__x_x(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.BackgroundColor = NSColor.Clear;
            nativeWindow.IsOpaque = false;
        }

	    public void __xxxxxxx___xxxx_xx(Window window, Widget content, int buttonOffsetX, int buttonOffsetY, Func<WelreLio._x_x__xxx_x____xxx_x_xx.______xx___xxxx___x_x_, double, double, PointerButton, bool> titleBarHandler, Func<Rectangle> titleBarBounds)
        {
            window.Content = content;
            
            NSWindow nativeWindow = GetNativeWindow(window);
            
            nativeWindow.TitlebarAppearsTransparent = true;
            nativeWindow.StyleMask |= NSWindowStyle.FullSizeContentView;
            AdjustTitleBarButtons(nativeWindow, buttonOffsetX, buttonOffsetY, titleBarHandler, titleBarBounds);
            nativeWindow.DidResize += (sender, e) =>
            {
                AdjustTitleBarButtons(nativeWindow, buttonOffsetX, buttonOffsetY, titleBarHandler, titleBarBounds);
            };
        }

        public void _x_xxxxxxxxx___x_x______(Window window, Func<Rectangle> titleBarBounds)
        {
            UpdateTitleBarViewFrame(GetNativeWindow(window), titleBarBounds);
        }
        void UpdateTitleBarViewFrame(NSWindow nativeWindow, Func<Rectangle> titleBarBounds) {
            if (titleBarViews.ContainsKey(nativeWindow))
            {
                var bounds = titleBarBounds.Invoke();
                titleBarViews[nativeWindow].
                    Frame = new CGRect(bounds.X, 0d, bounds.Width, 16d);
            }
        }
        
        void AdjustTitleBarButtons(NSWindow nativeWindow, int buttonOffsetX, int buttonOffsetY, Func<WelreLio._x_x__xxx_x____xxx_x_xx.______xx___xxxx___x_x_, double, double, PointerButton, bool> titleBarHandler, Func<Rectangle> titleBarBounds)
        {
            NSView frameView = nativeWindow.ContentView.Superview;
            
            var currentLevel = new List<NSView>();
            var nextLevel = new List<NSView>();
            
            int depth = 0;
            int maxDepth = 4;
            
            nextLevel.Add(frameView);
            
            while (depth < maxDepth)
            {
                currentLevel.AddRange(nextLevel);
                nextLevel.Clear();
                foreach (var view in currentLevel)
                {
                    if (view != null) {
                        if (view.ToString().StartsWith(Unscramble("Ê¢K_GrDEJ", "DÕ\u0080\\Ñ"), StringComparison.InvariantCulture) && view.GetType().ToString() == Unscramble("\u00A0\u0098\u009F½\u0094q\"]Ic][BR*", "")) {
                            
                            var frame = view.Frame;
                            frame.X += buttonOffsetX;
                            frame.Y -= buttonOffsetY;
                            view.Frame = frame;
                            
                            if (!titleBarViews.ContainsKey(nativeWindow))
                            {
                                titleBarViews[nativeWindow] = new _x___xx_xx_x____x_xx__x_(titleBarHandler);
                                view.Superview.AddSubview(titleBarViews[nativeWindow]);
                            }
                        }
                        else {
                            foreach (var subview in view.Subviews)
                            {
                                nextLevel.Add(subview);
                            }
                        }
                    }
                }
                depth++;
                currentLevel.Clear();
            }
            UpdateTitleBarViewFrame(nativeWindow, titleBarBounds);
        }

        public void __x_x__x___xx_xxxxxx_(Window window) {            
            var win = GetNativeWindow(window);
            
            win.DepthLimit = NSWindowDepth.TwentyfourBitRgb;
   
            if (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx)
                win.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
            else
                win.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
        }

        public void __xx_x_x__x____xxxx_x_(Window childWindow, Widget parentWidget) {
            NSWindow parentNativeWindow = GetNativeView(parentWidget).Window;
            
            if (parentNativeWindow != null) {
                var parentWindow = parentNativeWindow;
                childWindow.Opacity = 0; // Hide.
                NSWindow childNativeWindow = GetNativeWindow(childWindow);
                parentWindow.AddChildWindow(childNativeWindow, NSWindowOrderingMode.Above);
                childWindow.Opacity = 1; // Show.
            }
        }

        public void _xxxxxxxx___x__xx_x__x_(Window childWindow, Widget parentWidget) {
            NSWindow childNativeWindow = GetNativeWindow(childWindow);
            NSWindow parentNativeWindow = GetNativeView(parentWidget).Window;
            parentNativeWindow.AddChildWindow(childNativeWindow, NSWindowOrderingMode.Below);
        }
        
        public void _x_xxxxx_xx______xxxx_xx()
        {
            if (WelreLio._x_x__xxx_x____xxx_x_xx.__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x != null) {
                ((WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_.__xxx_xxx_xx_xx_xxx_xxxx)WelreLio._x_x__xxx_x____xxx_x_xx.__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__x___x_x_x__xxxxx__xx_)._xxxx_____xx__xx____x();
            }
        }
        
        public void __x__x_x___xxxx___xx(Window window, bool hasShadow) {
            GetNativeWindow(window).HasShadow = hasShadow;
        }
        
        public void _________x_x_xx_x__xxx_(Window window) {
            GetNativeWindow(window).HasShadow = false;
        }

        public void __x__xxx___x_xxx_____(TextEntry entry, Color color) {
            var backend = (TextEntryBackend)Toolkit.GetBackend(entry);
            backend.Widget.Cell.FieldEditorForView(backend.ViewObject.View).InsertionPointColor = NSColor.
                    FromRgba(
                      (float)color.Red,
                      (float)color.Green,
                      (float)color.Blue,
                      (float)color.Alpha
                );
        }

        public bool _xxx__x___x_x____xxxxxxx(Window window)
        {
            return GetNativeWindow(window).IsKeyWindow;
        }
        
        public bool __x__xxxxxxxxxx_xxx_xxxx()
        {
            var now = DateTime.UtcNow;
            if (now.Subtract(lastActiveCheckTime).TotalSeconds > 1)
            {
                lastActiveState = IsFrontmostApplication();
                lastActiveCheckTime = now;
            }
            return lastActiveState;
        }

        bool IsFrontmostApplication() {
            if (NSWorkspace.SharedWorkspace.FrontmostApplication == null ||
                                  NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
                return false;
            
            try
            {
                return NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(NSRunningApplication.CurrentApplication.BundleIdentifier);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__ ___xxxx_xx_xx_x__x__x_x(string path)
        {
            if (!File.Exists(path) && !Directory.Exists(path)) {
                return (WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__)2;
            }
            try {
                if (!NSWorkspace.SharedWorkspace.OpenFile(path))
                    NSWorkspace.SharedWorkspace.OpenFile(path, Unscramble("*\u001A\u0014åíý", "6\u0008ÕX<\u008D^Ó£ö\u0005\u0012Rcñ.<"));
                return (WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__)0;
            }
            catch (Exception ex) {
                log._xxxxx_xx__x_xx_xx__xxx_(LogText.___xxx_x_____x____x_xxx_(Unscramble("S}JFT\\\u001F2\"t4\u0012\u000C\u001EW", "$þ\räe\u0085Á4¨)\u008F") + path + Unscramble("uqC", "¹Û}BþY\u0084},Ë\rü\u008F") + String.Format("{0}", ex)), 540);
                return (WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__)1;
            }
        }

        public void __xx_xx_xxxx____x_x____(string path) {
            NSWorkspace.SharedWorkspace.SelectFile(path, path);
        }

        public WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__ _x_xx_xx_x____x_________(string target)
        {
            try
            {
                Process.Start(target.Trim());
                return (WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__)0;
            }
            catch (Exception ex)
            {
                log._xxxxx_xx__x_xx_xx__xxx_(LogText.___xxx_x_____x____x_xxx_(Unscramble("¨\u008C\u0098fzeqpH\r[K''999E\u0019\u0001\u0016¡", "") + target + Unscramble("j*\u000B\u0006\u000Fâíô¢¿", "AÍF\u000B¿&\u008A\u0092@") + ex.Message), 555);
                return (WelreLio._x_x__xxx_x____xxx_x_xx.____x_x_x_x__xxx_x__)1;
            }
        }

        Widget WrapNativeView(NSView view) {
            var box = new VBox();
            NSView nativeBox = (NSView)Toolkit.CurrentEngine.GetNativeWidget(box);
            view.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            nativeBox.AddSubview(view);
            
            return box;
        }

        public Xwt.Widget _x_xxx_x_xxxx_x__x______(string path, int size)
        {
            var image = NSWorkspace.SharedWorkspace.IconForFile(path);
            image.Size = new CGSize(size, size);
            var imageView = new NSImageView
                {
                    Image = image,
                };

            var outerBox = WrapNativeView(imageView);
            outerBox.WidthRequest = outerBox.HeightRequest = size;
            return outerBox;
        }

        public Xwt.Drawing.Image __x_xxxxxx__xx_x__xxxx(string path, int? size) {
            try {
                var image = NSWorkspace.SharedWorkspace.IconForFile(path);
                
                if (size != null) {
                    using (var icon = Xwt.Drawing.Image.FromNativeImage(image)) {
                        return icon.WithBoxSize(size.Value);
                    }    
                }
                else { 
                    return Xwt.Drawing.Image.FromNativeImage(image);
                }
            }
            catch (Exception ex) {
                log._xxxxx_xx__x_xx_xx__xxx_(LogText.___xxx_x_____x____x_xxx_(ex.Message + Unscramble("£", "") + ex.StackTrace), 589);
                return null;
            }
        }
        
        public Image _xx___xx_xx____x_____xxx(Image image) {
            var nsImage = image.GetBackend() as NSImage;
            
            var ciImage = CIImage.FromData(nsImage.AsTiff());
            
            var invertFilter = new CIColorInvert
                {
                    Image = ciImage
                };

            var imageRep = new NSCIImageRep(invertFilter.OutputImage);
            
            var invertedImage = new NSImage(imageRep.CGImage, nsImage.Size);

            ciImage.Dispose();
            invertFilter.Dispose();
            imageRep.Dispose();
            
            return Image.FromNativeImage(invertedImage).WithSize(image.Size);
        }

        public Image _x__x_x_____x_xxxx_xxxxx(SKBitmap bitmap)
        {
            return Image.FromNativeImage(bitmap.ToNSImage());
        }

        public void ___x_xx________x_x____x_(Window window)
        {
            GetNativeWindow(window).ToggleFullScreen(null);
        }
        
        public void _xxxxx_x_x___x___xx_x__(Widget widget)
        {
        }

        public void __x__x_xxx__x___xx__x_(Widget widget)
        {
        }

        public WelreLio._x_x__xxx_x____xxx_x_xx.IStageView ____x_x___xxx____xxxxx__(IStageController stageController) {
            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x_x_x___x____xxx_) {
                return new StageView(stageController);
            }
            
            return new _x_xx________xxxx_xxxx__(stageController);
        }

        public WelreLio._x_x__xxx_x____xxx_x_xx.IAttachmentWebView ___xx___x_x___xx_x____xx(WelreLio._x_x__xxx_x____xxx_x_xx._x_xx__xxx________xx____ viewKind, Action<string> callback) {
            if (viewKind == WelreLio._x_x__xxx_x____xxx_x_xx._x_xx__xxx________xx____.Loader)
                return new __xxx_xx_xx_x_xx__xxxxx_(viewKind, callback);
            return new LegacyAttachmentWebView(viewKind, callback);
        }
        
        public string[] _xx_x____xx_xxx_x___x() {
            return (string[])WelreLio._x_x__xxx_x____xxx_x_xx.__x_xxx__xx__xx__x__x__.______x_x__xxx_xxxx____(TransferDataType.Uri);
        }

        public void _xx_x_xx_x____x__xx__xx_(string path)
        {
            var gpb = NSPasteboard.GeneralPasteboard;
            var urls = NSArray.FromNSObjects(new NSString(path));
            gpb.ClearContents();
            gpb.DeclareTypes(new string[] { NSPasteboard.NSFilenamesType }, null);
            gpb.SetPropertyListForType(urls, NSPasteboard.NSFilenamesType);
        }
        
        public void ____x___xx__x_x___x_x__x(List<WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x> items)
        {
            var gpb = NSPasteboard.GeneralPasteboard;
            gpb.ClearContents();
            
            if (items.Count == 1 && items[0].___x_xxx_xx_xxx_xx____xx == (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Text))
            {
                gpb.SetStringForType(items[0]._xxxxx______xxx_, NSPasteboard.NSPasteboardTypeString);
            }
            else
            {
                if (!items.Any(item => item.___x_xxx_xx_xxx_xx____xx == (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.Text))) {
                    NSObject[] paths = new NSObject[items.Count];
                    for (int i = 0; i < paths.Length; i++)
                    {
                        paths[i] = new NSString(items[i]._xx__xx_x____xx_xx__xxxx);
                    }
                    var urls = NSArray.FromNSObjects(paths);
                    var types = new List<string>();
                    
                    types.Add(NSPasteboard.NSFilenamesType);
                    gpb.DeclareTypes(types.ToArray(), null);
                    
                    gpb.SetPropertyListForType(urls, NSPasteboard.NSFilenamesType);
                }
                else
                {
                    var types = new List<string>();
                    
                    types.Add(_xxx_x__x__x__xxxx__xx__.____x_xx_x__x_x_x____xx_);
                    gpb.DeclareTypes(types.ToArray(), null);
                    
                    var data = NSData.FromArray(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___x_x____x_xx___x.___x_xx___x__xxxxx__xx_(items).__x__xxx_xx_xxxx_x_xx__());
                    
                    gpb.SetDataForType(data, _xxx_x__x__x__xxxx__xx__.____x_xx_x__x_x_x____xx_);
                }
            }
        }

        public bool _x_xxxxxx__x____x_x__x_x {
            get {
                return NSPasteboard.GeneralPasteboard.GetDataForType(_xxx_x__x__x__xxxx__xx__.____x_xx_x__x_x_x____xx_) != null;
            }
        }

        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___x_x____x_xx___x ___xxxxxxxx_x_xxxxx_xxx() {
            return WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___x_x____x_xx___x._x_xx_xx_____xxxx___(NSPasteboard.GeneralPasteboard.GetDataForType(_xxx_x__x__x__xxxx__xx__.____x_xx_x__x_x_x____xx_).ToArray());
        }

        public double _x__x__xx__xxxx_x__xxxx() {
            return 22;
        }

        void PerformAppAction(string selectorName) {
            NSApplication.SharedApplication.SendAction(new Selector(selectorName), null, null);
        }

        public void __x_x__x_xxx_xxxxx__xxx() {
            PerformAppAction(Unscramble("ÅØÀ\u0081", "-#¶\u009FÝl"));
        }

        public void _xx__xx_x_xxx__x____xx__() {
            PerformAppAction(Unscramble("", "Æ7I\u009BºVK1lâßí"));
        }

        public void _x___x__xxx_xx_____xx_() {
            PerformAppAction(Unscramble("", "£À?Åó#'\u0006"));
        }

        public void __xxxxxxx_x_xxx_xx_xx__x() {
            PerformAppAction(Unscramble("úõûûÆØòÖ\u00ADò", ""));
        }

        public string[] _xx__x_xx_x____x_xx_xxx() {
            return NSFontManager.SharedFontManager.AvailableFontFamilies;
        }

        public void __xxx__x___x_x_xx_____xx() {
            PerformAppAction(Unscramble("¼¾³±ß", ""));
        }

        public void __xx__xxxx_xx_xxx_xxxx_() {
            PerformAppAction(Unscramble("ØÔÜÐü", ""));
        }

        public bool ____xxx_xxxxx___xx___x_ {
            get {
                return true;
            }
        }

        public bool __x_xx__xx_xx_xxxxx_x___ {
            get {
                return _xxx_xx_xxx_____xx_xx_xx.___xx___xx_xxxx_x_xxxx_;
            }
            set {
                _xxx_xx_xxx_____xx_xx_xx.___xx___xx_xxxx_x_xxxx_ = value;
            }
        }

        public void __x_____xx_xxxx_x_xx__x_(string text) {
            string query = text;
            query = query.Replace(Unscramble("", "(_Yù\u0095J¯±·\u008Fët6"), Unscramble("\u0016", "ÔyG\u00A0½¥"));
            query = new string(query.ToCharArray().Select(c => char.IsWhiteSpace(c) ? ' ' : c).ToArray());
            query = WebUtility.UrlEncode(query);
            query = query.Replace(Unscramble("7", ""), Unscramble("/#(", "ûlÚÆÆ\u0016"));
            query = Unscramble("", "") + query;
            NSUrl url = null;
            try {
                url = new NSUrl(query);
            } catch (Exception ex) {
                log.__xx_xxxxxxxx___xxxxx_xx(LogText.___xxx_x_____x____x_xxx_(Unscramble("", "\u0017Rh÷=a"), query, ex.Message), 766);
            }
            if (url != null) {
                NSWorkspace.SharedWorkspace.OpenUrl(url);
            }
        }

        public void _xx_x_xx______xxxx_x__x(string path, string displayId, Rectangle bounds) {
            uint display = Convert.ToUInt32(displayId);
            var rect = new CGRect((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
            var image = new CGImage(CGDisplayCreateImageForRect(display, rect));
            using (var destination = CGImageDestination.Create(NSUrl.FromFilename(path), UTType.PNG, 1)) {
                destination.AddImage(image, (CGImageDestinationOptions)null);
                destination.Close();
            }
        }

        public void _xxxx_xxx__x____xx_x____(string name) {
            NSDictionary errorInfo;
            new NSAppleScript(Unscramble("J%3n4\u001A\n\u0006\u0014X\u000Bé\u00AD¼Ëíúùï\u009E£¥¿¿ÁÊ", "\tò#\u001A\u0092E") + name?.Replace("\\", "\\\\").Replace("\"", "\\\"") + Unscramble("", "9Y.{®²ï") + Unscramble("qi\u007Fv\u0001I_FQ-(3-\t\u0008\0U^ÅãÿüúÔ\u008F\u0094Ï\u00ADé¿§»\u008BÌ\u009A\u0094dfbz\u007FQE\\Ta?&89\u000B\u001CR\u0016æ§ïÓõÏÏ\u0091²", "") + Unscramble("ÌÚª¡ôº\u0092\u0099\u009C\u009E\u009Dgy}tL\t\u0012qW+(6(CH\u001B\u0019]åèæðÖÆÚÐ", "l\u000FîNÜ")).ExecuteAndReturnError(out errorInfo);
        }

        public void _xxxxxx_x___xx_x__x__(Window window, Window owner) {
            Toolkit.CurrentEngine.InvokePlatformCode(() => {
                window.Show();
                NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(window));
            });
        }

        public void _____x_x___xxxx__xxx_x(Window window) {
            NSApplication.SharedApplication.StopModal();
        }
        
        public void _x_xx_xxx_xxxxx_x_x_xx(Window window, Widget content)
        {
            window.Show();
            var nativeWindow = GetNativeWindow(window);
            nativeWindow.Level = NSWindowLevel.ModalPanel;
            
            floatingWindows.Add(nativeWindow);
            nativeWindow.WillClose += (sender, e) =>
            {
                floatingWindows.Remove(nativeWindow);
            };
        }

        private void OnApplicationDeactivated(object sender, EventArgs e)
        {
            foreach (NSWindow win in floatingWindows)
                win.IsVisible = false;
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            foreach (NSWindow win in floatingWindows)
                win.IsVisible = true;
        }

        public void _x____x_x_____xx__xx_x() {
            PerformAppAction(Unscramble("ìøõýíàßÛÕ¶\u008A¸¶¬\u0084\u008F\u0087\u009FpYq{{QXV\0", "HÆë\u0088\r \n@"));
        }

        public void ___x_____x_x_x____xx_x__()
        {
            NSApplication.SharedApplication.Hide(NSApplication.SharedApplication);
        }
        
        public void _xx___xx_x___x___xxx_()
        {
            NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication);
        }

        public void _xxxx_xxxxxxx__xxxxx__x()
        {
            NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication);
        }
        
        public bool _x__xxx___x_x_x_xxx__x()
        {
            return false;
        }
        
        public void ______x_x____x___x_xxxxx(Widget[] widgets) {
            var nsViews = new NSView[widgets.Length];
            
            for (int i = 0; i < nsViews.Length; i++)
            {
                widgets[i].CanGetFocus = true;
                nsViews[i] = GetNativeView(widgets[i]);
                if (widgets[i] is WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx) {
                    var wrapper = widgets[i] as WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx;
                    nsViews[i] = (NSView)wrapper.___x_x_x_xx_x__x__x_xx_;
                }
                
                if (nsViews[i] is CustomAlignedContainer) {
                    nsViews[i] = (nsViews[i] as CustomAlignedContainer).Child;
                }
            }
            
            for (int i = 0; i < nsViews.Length; i++)
            {
                if (i > 0)
                    nsViews[i - 1].NextKeyView = nsViews[i];
                if (i == nsViews.Length - 1)
                    nsViews[i].NextKeyView = nsViews[0];
            }
        }

        public double _x_x__x_x_________x__x__(Window window)
        {
            throw new NotImplementedException();
        }
        
        public void __x_x__x_x_____xxx_x_x__(Window window, string title)
        {
        }
        
        public void ______x_xxxxxx_xx_x__x_(Widget widget, string itemId, string iconId)
        {
        }

        public void __x____x_____xxxxx_x__x_(Menu menu, string title) {
        }
        
        public void __x_x__xxxx__xxxxx__x_x_(MenuItem menuItem, string iconId)
        {
        }

        public void _xx_xx_x_xxxx_xx_xx_xx(WelreLio._x_x__xxx_x____xxx_x_xx.__x___x_x__xxxx_xx_x___x menuCommand) {
        }

        public void _xx__x_____xx__xxxx(Window window, bool value)
        {
        }

        public bool __xxx_xx__x_____xx___xx_(string path, string destinationPath) {
            if (fileManager == null) {
                fileManager = new NSFileManager();
            }
            fileManager.CreateSymbolicLink(path, destinationPath, out var error);
            return error == null;
        }
        
        public Rectangle __xx_xx_____x__xx_xxxxx_(Window window)
        {
            return window.ScreenBounds;
        }

        public void ____xx__x_x___x_xx___xx(Window window, Rectangle bounds)
        {
            window.ScreenBounds = bounds;
        }

        public Widget __x_x_x_xx__x_x__xxx_xx_(Ixlerio._xxxx__x_x_x_x____x_xxx_ content, bool useSimpleView, out Ixlerio.belretec.IIxlerioWrapperView wrapperView) {
            if (!useSimpleView) { 
                var view = new Ixlerio.__xx_x_xxxx___xxxxx___xx.__x___x__xx_xxxxx__xx_x_(content, new CGRect(0f, 0f, 0f, 0f));
                view.______xxxx__xx__xxx__xxx();
                
                Widget widget = Toolkit.CurrentEngine.WrapWidget(view);
                GetNativeView(widget).AutoresizesSubviews = false;
                widget.BoundsChanged += (sender, e) => {
                    if ((int)((NSView)view).Frame.Width != (int)widget.Size.Width)
                        ((NSView)view).SetFrameSize(new CGSize(widget.Size.Width, (double)((NSView)view).Frame.Height));
                };
            
                view.____x__xx_xx_x_xxxx_ += (sender, e) => {
                    widget.HeightRequest = (double)e.____xxxx____x_x____xx__;
                    ((NSView)view).SetFrameSize(new CGSize(widget.Size.Width, (double)e.____xxxx____x_x____xx__));
                };
                wrapperView = view;
                return widget;
            }
            
            var simpleView = new Ixlerio.__xx_x_xxxx___xxxxx___xx.__xxxxx___xxx__xxx___x(content);
            wrapperView = simpleView._x_xxx_x_xxxx_xx_xxxxx;
            simpleView.__x_x_xx____x___x__xx__x += (sender, e) => WelreLio._x_x__xxx_x____xxx_x_xx.__x__xxxxxxx__x_xxx_____.__x_x_xxx__x_xx__xxxxx_(e.__x__x_x___xxx_____xxx_x);
            return Toolkit.CurrentEngine.WrapWidget (simpleView);
        }

        public Xwt.KeyEventArgs __xx_xx_xxxx____x_x__xxx(Ixlerio.belretec._xx_x__xxxx_x_xxxx_xx__x keyEvent) {
            return KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent._x_____x__xx_x_xxx_x___);
        }
        
        public Xwt.Widget _xx_x__xx___x__x_x_x____(out WelreLio._x_x__xxx_x____xxx_x_xx.IPdfViewer pdfViewer) {
            pdfViewer = new __x_xxxx__x_xxx__xx_____();
            return Toolkit.CurrentEngine.WrapWidget(pdfViewer);
        }
        
        public void __xxx__xx____x_xx_xx___(EventHandler handler)
        {
            _xxx_xx_xxx_____xx_xx_xx._x__x_x___x____xxxx_x_x_(handler, null);
        }

        public void ____x__xxxxx__xxx_x__xx_(EventHandler handler)
        {
            _xxx_xx_xxx_____xx_xx_xx._x_x_x__x_x__x_____x__x_(handler, null);
        }

        public Widget ___x___x_x_x___xxx__x_(out WelreLio._x_x__xxx_x____xxx_x_xx.IMediaPlayer mediaPlayer) {
            mediaPlayer = new _xxx__xx__xx__xx_x__x__();
            return Toolkit.CurrentEngine.WrapWidget(mediaPlayer);
        }

        public bool ___x__x_x_xxxxxxx_x_x_x(string mediaType)
        {
            return _xxx__xx__xx__xx_x__x__.__x_x__xx__xxx__xx___xx.Contains(mediaType);
        }

        public void __xx__x_x___x__xx_x_xx_x(bool value)
        {
        }

        public void _xx___xx_xx__xx__xxxxx__(Window window)
        {
            throw new NotImplementedException();
        }

        public Widget ___x_x_x___xx_xx__x_x__x(Window window, out WelreLio._______xx_x__xx____x_x__.ISkiaTestView testView) {
            throw new NotImplementedException();
        }

        public void _xxxx_____x__xx_x_x_x_xx(Window window, bool value) {
        }
    }
}
