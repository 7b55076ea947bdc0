/*
 * Carries out the desktop platform interface on macOS by mapping Xwt widget and window calls onto
 * AppKit, CoreGraphics, ImageIO and Objective-C runtime operations. Most members first resolve an
 * Xwt widget or window to its native NSView or NSWindow through GetNativeView or GetNativeWindow,
 * then set a property or call a Cocoa method. An instance holds its own state: tracking areas per
 * widget, one titlebar overlay view per window, a frontmost-application flag refreshed at most
 * once a second, and a list of floating windows that the application Activated and Deactivated
 * handlers (subscribed in the constructor) show and hide. Many string literals, among them log
 * text, process names, selectors and keys, pass through Decode at run time. The clipboard writers
 * store plain text, file names or a serialized bundle on the general pasteboard, and the readers
 * look only for the bundle type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AppKit;
using Foundation;
using Ixlerio;
using Ixlerio.Editor;
using Ixlerio.Mac;
using SkiaSharp.Views.Mac;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using WelreLio.Model;
using WelreLio.Model.Clipboard;
using WelreLio.Model.Clipboard.Serialization;
using WelreLio.Stage;
using WelreLio.Utils.Logging;
using Xwt.Backends;


namespace LorroTo
{
    internal sealed partial class NativeDesktopUtilities : INativeDesktopUtilities
    {
        /// <summary>
        /// Built during type initialization, so Decode already runs before the first instance is
        /// constructed.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("'\u0012äÊý÷ôÊæÓÚî\u008A¯¶\u0092\u0082\u009E\u0098\u008EeCkfwWEAmK/!=/\u000B\u000C\u0003", "¤¹ç-Ñ\u0091\u001D"));

        /// <summary>
        /// Created on the first CreateSymbolicLink call and reused by later calls.
        /// </summary>
        private NSFileManager fileManager;

        /// <summary>
        /// Binds the Objective-C runtime message send with a receiver, a selector and three pointer
        /// arguments and no return value; the declared parameter list has to match the selector
        /// being sent, because the runtime entry point takes whatever signature the declaration
        /// gives it.
        /// </summary>
        [DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
        public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(
            IntPtr receiver, IntPtr selector,
            IntPtr arg1, IntPtr arg2,
            IntPtr arg3);

        [DllImport(
            "/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics",
            EntryPoint = "CGDisplayIsMain")]
        private static extern bool CGDisplayIsMain(uint display);

        /// <summary>
        /// Used by CaptureScreenRegion. Because the CoreGraphics name contains "Create", the caller
        /// owns the returned image reference, which is zero when capture fails.
        /// </summary>
        [DllImport(
            "/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics",
            EntryPoint = "CGDisplayCreateImageForRect")]
        private static extern IntPtr CGDisplayCreateImageForRect(uint display,
            CoreGraphics.CGRect rect);

        /// <summary>
        /// Holds the tracking area currently installed on each widget's native view, so
        /// UpdateTrackingArea can remove the old one before it adds a replacement.
        /// </summary>
        private Dictionary<Xwt.Widget, NSTrackingArea> trackingAreas =
            new Dictionary<Xwt.Widget, NSTrackingArea>();

        /// <summary>
        /// One PointerEventView per window. PositionWindowButtons adds it the first time it finds a
        /// matching view, and UpdateTitlebarOverlay resizes it afterwards.
        /// </summary>
        private Dictionary<NSWindow, NSView> titlebarOverlays = new Dictionary<NSWindow, NSView>();
        /// <summary>
        /// Together with isAppActive this is the cache for IsApplicationActive; both start at "now"
        /// and "active", so calls made in the first second return true without querying the
        /// workspace.
        /// </summary>
        private DateTime lastActiveCheck = DateTime.UtcNow;
        private bool isAppActive = true;
        /// <summary>
        /// Windows shown through ShowFloatingWindow; each one leaves the list when it raises
        /// WillClose.
        /// </summary>
        private List<NSWindow> floatingWindows = new List<NSWindow>();

        /// <summary>
        /// The handlers subscribe to static Xwt application events, so those events keep this
        /// instance reachable for as long as the application runs.
        /// </summary>
        public NativeDesktopUtilities()
        {
            Xwt.Application.Activated += OnApplicationActivated;
            Xwt.Application.Deactivated += OnApplicationDeactivated;
        }

        /// <summary>
        /// Each character is XORed with a mask built from the sum c of the first four key
        /// characters: mask = (c + 7*i) mod 255, since % binds tighter than ^. For example, key
        /// characters summing to 300 give mask 45 at i = 0 and 314 mod 255 = 59 at i = 2. XOR
        /// undoes itself, so running the output through again with the same key gives back the
        /// input. Key characters after the fourth have no effect.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] +
                            key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is never more than 254, so only the low byte of each character can
                // change.
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            }

            return new string(chars);
        }

        public static void TouchNativeDictionary()
        {
            NSMutableDictionary dict = new NSMutableDictionary();
            dict.LowlevelSetObject(IntPtr.Zero, IntPtr.Zero);
        }

        public bool IsTabletMode()
        {
            return false;
        }

        public bool IsSystemDarkMode()
        {
            // The string comparison is ordinal, and a key that is absent from user defaults yields
            // null, which returns false.
            return NSUserDefaults.StandardUserDefaults.StringForKey(Decode("uK2%5\u001E0\u0011\t\u0001\u001CàëêÅéÝÇ×", "Go4I\u0015\u0001\\¶ã7")) == Decode("Ãïç÷", "");
        }

        public bool IsMojaveOrNewer()
        {
            // The patch number is 0, so every 10.14.x release and every later version qualifies.
            return IsOsVersionAtLeast(10, 14);
        }

        /// <summary>
        /// The exit is scheduled only after the helper process has been started; keepSession goes
        /// unchanged to DesktopApp.ExitApplication on the application thread.
        /// </summary>
        public bool Restart(bool keepSession)
        {
            if (LaunchRestartHelper())
            {
                Xwt.Application.ExecuteOnApplicationThread((() =>
                    {
                        DesktopApp.ExitApplication(true, keepSession, true, true, false);
                    }
                ), true);
                return true;
            }

            return false;
        }

        private bool LaunchRestartHelper()
        {
            // Cuts the entry assembly path down to end four characters after the start of a
            // decoded marker. When the marker is absent, IndexOf returns -1, num becomes 3 and
            // only the first three characters are kept.
            var entryAssembly = System.Reflection.Assembly.GetEntryAssembly().Location;
            int num = entryAssembly.IndexOf(Decode("\nJBIo", "")) + 4;
            entryAssembly = entryAssembly.Substring(0, num);
            // Placeholders {0}, {1} and {2} receive the app bundle path, this process's id and the
            // shortened assembly path, in that order.
            string args = string.Format(
                Decode("â¼þ¨þÃÇÜ\u0099r`}5]@^XWQ{\u001F1(\u0016\u0008\u0002\u0003^ÕþüùÄÛÜÿÙù°ã¤À¦\u009E\u0085\u0090mhsmIH@e]7\"lz$T\u0010V",
                    "W\u0080Ã%Ó\nË"), MacUpdateLogic.AppBundlePath,
                System.Diagnostics.Process.GetCurrentProcess().Id,
                entryAssembly);
            // With UseShellExecute off, the file name is started directly as an executable rather
            // than through a document association. The method returns true without waiting for the
            // helper.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Decode("", ""), args)
            {
                UseShellExecute = false
            });
            return true;
        }

        private static bool IsOsVersionAtLeast(int major, int minor)
        {
            return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major,
                minor, 0));
        }

        public string GetOsVersionString()
        {
            return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
        }

        public string GetMachineAddress()
        {
            // Takes the first network interface whose name equals a decoded name. Its hardware
            // address is returned as hexadecimal digits with no separators.
            var physicalAddress =
                System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(networkInterface => networkInterface.Name == Decode("¥©þ", "9«(³mÆ\u00A0\u0011i"))
                    .FirstOrDefault();
            // With no matching interface the result comes from the fallback call instead. An empty
            // string from it throws, and any other value, null included, is returned as it is.
            if (physicalAddress == null)
            {
                var str = _x___x___x____xxxxxxxxx.___x_xx_xx____x_x_x__xxx();
                if (str == "")
                {
                    throw new Exception(Decode(
                        "´\u0086\u008E\u0094\u0091`,gu\u0001M\\B\\&';*\u0008G\u0003\u0014\u001Fëãÿý¿ÕÄÓÕ£½¥¥»", ""));
                }

                return str;
            }

            return physicalAddress.GetPhysicalAddress().ToString();
        }

        public bool HandleBelongsToApp(nint handle)
        {
            throw new NotImplementedException(Decode(
                "¢\u0090hhw~QZQEGe8<z\u0014\u001B\nV*íå¡«\u0080æþüÏã¥¿ø\u0092\u0087\u008EÔ´P*I",
                "\u0010<@k¬@"));
        }

        public bool IsRunningAsAdministrator()
        {
            throw new NotImplementedException(Decode("", "\u0084ö8'q0ñ\u009Df?Õ"));
        }

        private NSView GetNativeView(Xwt.Widget widget)
        {
            return ((Xwt.Mac.ViewBackend)Xwt.Toolkit.GetBackend(widget)).Widget;
        }

        /// <summary>
        /// The old area is removed from the view before it is replaced; skipping that would leave
        /// several areas on one view, each delivering its own enter, exit and move events.
        /// </summary>
        public void UpdateTrackingArea(Xwt.Widget widget)
        {
            var dict = widget;
            var view = GetNativeView(dict);
            if (trackingAreas.ContainsKey(dict))
            {
                view.RemoveTrackingArea(trackingAreas[ dict ]);
                trackingAreas[ dict ] = null;
            }

            var trackingArea = CreateTrackingArea(view);
            trackingAreas[ dict ] = trackingArea;
        }

        /// <summary>
        /// Builds an argument string from decoded fragments, the file path, the size and the temp
        /// folder, runs a decoded program with it, and looks for its output file afterwards.
        /// </summary>
        public async System.Threading.Tasks.Task<string> GenerateThumbnailAsync(string filePath,
            int size, long timeout)
        {
            string tempFolder = DesktopApp.Folders.GetTempFolder(Decode("sxtnvCZG", "\u00A0%Ói?9?"));
            System.IO.Directory.CreateDirectory(tempFolder);
            string args = Decode("Ã\u0081Ü&", "\u0092õ?'\u0098") + filePath + Decode("BGC\u0006\\", "øîC55v") +
                          size.ToString() + Decode("\u0006\0[\u001B`", "") +
                          tempFolder + Decode("Æ", "Ó¾Z÷ôJxE,");
            var process = System.Diagnostics.Process.Start(Decode("", ""), args);
            long timeSpent = 0;
            // Polls every 20 ms and counts delays rather than wall time, so timeout is in
            // milliseconds of waiting. With a timeout of 100, the fifth delay reaches exactly 100,
            // which is not over the limit; the sixth reaches 120, and the process is killed.
            while (!process.HasExited)
            {
                await System.Threading.Tasks.Task.Delay(20);
                timeSpent += 20;
                if (timeSpent > timeout)
                {
                    process.Kill();
                    break;
                }
            }

            Logger.Debug(LogMessage.Format(
                Decode("", "½<M\u000E}e\u0017Ú") + timeSpent.ToString()));

            process.Close();
            // The expected output is the input's file name plus a decoded suffix, inside the temp
            // folder. A process that was killed or wrote nothing leads to a null return.
            string result = System.IO.Path.Combine(tempFolder, System.IO.Path.GetFileName(filePath) + Decode("@\u0005\u0012ä", ""));
            bool exist = System.IO.File.Exists(result);
            if (exist)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Runs a decoded program with decoded arguments and turns its standard output into a
        /// LanguageRecognitionResult, starting from Unknown. The call blocks the calling thread
        /// until the program exits.
        /// </summary>
        public LanguageRecognitionResult GetLanguageRecognitionResult()
        {
            Logger.Debug(LogMessage.Format(
                Decode("(2>ÐÉÓ·\u008E\u0089", "\u0090§\u00016È3dHÏ")));
            LanguageRecognitionResult languageRecognitionResult = LanguageRecognitionResult.Unknown;
            string message = Decode(
                "<0=\u0007JS9\u000Föáñ»åÅßÕß©ì\u0097µ\u008C\u0089\u0086\u0098ß%McjMMnUI-$<\u0016\u000E#\u0001\0\u001EïïÒôöÅÆ",
                "©õ¹ôÑÒ<\u009C");
            System.Diagnostics.Process process =
                new System.Diagnostics.Process()
                {
                    StartInfo =
                    {
                        Arguments = message,
                        FileName = Decode("", "\"Ý\u0091U©\u0085ë;K"), UseShellExecute = false,
                        RedirectStandardOutput = true
                    }
                };
            // The handler runs on a thread-pool thread for each output line and sets the captured
            // local. Data is null once the stream ends, and the empty check skips that.
            process.OutputDataReceived += (((object sender, System.Diagnostics.DataReceivedEventArgs e) =>
            {
                Logger.Debug(LogMessage.Format(Decode(
                    "", "¹zÉÈ¢o") + e.Data));
                if (!string.IsNullOrEmpty(e.Data))
                {
                    // Every non-empty line is parsed again, so the last line decides the result. A
                    // line that fails to parse sets the value to the enum's default rather than
                    // keeping the earlier one.
                    Enum.TryParse<LanguageRecognitionResult>(e.Data, out languageRecognitionResult);
                    Logger.Debug(LogMessage.Format(
                        Decode("", "ï\u0014úQ\u0087`¿Å6c") + $"{languageRecognitionResult}"));
                }
            }));
            Logger.Debug(LogMessage.Format(
                Decode("\r\u0015\u001B\u000B$,T+ðæóòíÖ\u0096\u0093\u009D", "»_éE}°)O}\u001B") + message + Decode("", "")));
            process.Start();
            process.BeginOutputReadLine();
            // The parameterless WaitForExit also waits until asynchronous output has been fully
            // read, so the value logged and returned below already reflects every line.
            process.WaitForExit();
            Logger.Debug(LogMessage.Format(
                Decode("", "þ7P\u001E\u0016C¥n") + $"{languageRecognitionResult}"));
            return languageRecognitionResult;
        }

        /// <summary>
        /// The view owns the area and receives the entered, exited and moved events, but only while
        /// the application is active. Because of InVisibleRect, AppKit follows the view's visible
        /// rectangle and the bounds passed here do not matter.
        /// </summary>
        private NSTrackingArea CreateTrackingArea(NSView view)
        {
            NSTrackingArea trackingArea = new NSTrackingArea(view.Bounds,
                NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved |
                NSTrackingAreaOptions.ActiveInActiveApp | NSTrackingAreaOptions.InVisibleRect,
                view, null);
            view.AddTrackingArea(trackingArea);
            return trackingArea;
        }

        private NSWindow GetNativeWindow(Xwt.Window window)
        {
            return (NSWindow)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);
        }

        public void ZoomWindow(Xwt.Window window)
        {
            GetNativeWindow(window).Zoom(null);
        }

        public void MinimizeWindow(Xwt.Window window)
        {
            GetNativeWindow(window).Miniaturize(null);
        }

        public void RestoreWindow(Xwt.Window window)
        {
            GetNativeWindow(window).Deminiaturize(null);
        }

        public bool IsWindowMinimized(Xwt.Window window)
        {
            // A null window counts as not minimized, so callers may pass windows that have not
            // been created.
            if (window == null)
            {
                return false;
            }

            return GetNativeWindow(window).IsMiniaturized;
        }

        public Xwt.Point GetWidgetPosition(Xwt.Widget widget)
        {
            var xx = GetNativeView(widget);
            return new Xwt.Point(Xwt.Mac.Util.WidgetX(xx), Xwt.Mac.Util.WidgetY(xx));
        }

        public void SetMovesWindow(Xwt.Widget widget, bool value)
        {
            SetMovesWindow(widget, value, false);
        }

        /// <summary>
        /// The original widget's window is made movable by its background. Every widget on the path
        /// then sets MouseDownCanMoveWindow, and when enabling, the call recurses up through each
        /// parent with isParent true so the window flags are not set again. Disabling changes only
        /// the widget itself; its parents keep whatever value they had.
        /// </summary>
        private void SetMovesWindow(Xwt.Widget widget, bool movesWindow,
            bool isParent)
        {
            var nativeView = GetNativeView(widget);
            if (!isParent & movesWindow)
            {
                NSWindow window = nativeView.Window;
                if (window != null)
                {
                    window.MovableByWindowBackground = true;
                    window.IsMovable = true;
                }
            }

            ((Xwt.Mac.ViewBackend)widget.GetBackend()).MouseDownCanMoveWindow = movesWindow;
            if (movesWindow)
            {
                Xwt.Widget parent = widget.Parent;
                if (parent != null)
                {
                    SetMovesWindow(parent, movesWindow, true);
                }
            }
        }

        public void SetWantsLayer(Xwt.Widget widget, bool value)
        {
            GetNativeView(widget).WantsLayer = value;
        }

        public void SetCornerRadius(Xwt.Widget widget, float radius)
        {
            NSView nsView = GetNativeView(widget);
            // A view has a Layer only once it is layer-backed, so layer backing is switched on
            // before the corner radius is set.
            if (!nsView.WantsLayer)
            {
                nsView.WantsLayer = true;
            }

            nsView.Layer.CornerRadius = (NFloat)radius;
        }

        /// <summary>
        /// Cocoa places the screen origin at the bottom-left, and the result here uses a top-left
        /// origin. Returns Rectangle.Zero when the view has no window.
        /// </summary>
        public Xwt.Rectangle GetWidgetScreenBounds(Xwt.Widget widget)
        {
            NSView nsView = GetNativeView(widget);
            if (nsView.Window == null)
            {
                return Xwt.Rectangle.Zero;
            }

            var cgRect = nsView.Window.Frame;
            Xwt.Rectangle rect = new Xwt.Rectangle(cgRect.X, cgRect.Y, cgRect.Width, cgRect.Height);
            // Flips the window frame to a top edge. For a primary screen 900 high with top 0, a
            // window at y 100 that is 600 high has its top edge at 900 + 0 - 100 - 600 = 200.
            Xwt.Rectangle rectangle2 = new Xwt.Rectangle(rect.X,
                Xwt.Desktop.PrimaryScreen.Bounds.Height + Xwt.Desktop.PrimaryScreen.Bounds.Top - rect.Y - rect.Height,
                rect.Width, rect.Height);
            CoreGraphics.CGRect cgRect2 = nsView.ConvertRectToView(nsView.Bounds, null);
            CoreGraphics.CGRect cgRect3 = nsView.Window.ConvertRectToScreen(cgRect2);
            // The view's rectangle in window coordinates is measured up from the bottom of the
            // window. Continuing the example, the window's Bottom is 800, and a view at window y
            // 50 that is 100 high gets 800 - 50 - 100 = 650. X comes from the rectangle converted
            // to screen coordinates, and the size from the view's frame.
            double y = rectangle2.Bottom - (double)cgRect2.Y - (double)cgRect2.Height;
            return new Xwt.Rectangle(cgRect3.X, y, nsView.Frame.Width, nsView.Frame.Height);
        }

        /// <summary>
        /// Shifts a point by the primary screen's top-left origin; the point is a struct, so the
        /// caller's copy stays unchanged.
        /// </summary>
        public Xwt.Point ToDesktopCoordinates(Xwt.Point point)
        {
            point.Y = point.Y + Xwt.Desktop.PrimaryScreen.Bounds.Top;
            point.X = point.X +
                                         Xwt.Desktop.PrimaryScreen.Bounds.Left;
            return point;
        }

        public bool IsWidgetRealized(Xwt.Widget widget)
        {
            return true;
        }

        public Xwt.Point GetWidgetScreenLocation(Xwt.Widget widget)
        {
            return GetWidgetScreenBounds(widget).Location;
        }

        public Xwt.Rectangle GetWidgetBounds(Xwt.Widget widget)
        {
            var dest = GetNativeView(widget);
            return new Xwt.Rectangle(Xwt.Mac.Util.WidgetX(dest), Xwt.Mac.Util.WidgetY(dest),
                widget.Size.Width, widget.Size.Height);
        }

        /// <summary>
        /// Mirrors Y about the parent window's height, so in a window 600 high, y 100 becomes 500.
        /// Doing it twice gives back the original point.
        /// </summary>
        public Xwt.Point FlipPointInWindow(Xwt.Widget widget, Xwt.Point point)
        {
            point.Y = widget.ParentWindow.Size.Height - point.Y;
            return point;
        }

        public void EnableMouseMovedEvents(Xwt.Window window)
        {
            GetNativeWindow(window).AcceptsMouseMovedEvents = true;
        }

        public void MakeWindowTransparent(Xwt.Window xwtWindow)
        {
            var window = GetNativeWindow(xwtWindow);
            window.BackgroundColor = NSColor.Clear;
            window.IsOpaque = false;
        }

        /// <summary>
        /// With a transparent titlebar and a full-size content view, the content extends under the
        /// titlebar. Each call adds another DidResize handler that repositions the buttons using
        /// the same captured offsets and callbacks.
        /// </summary>
        public void SetupCustomTitlebar(Xwt.Window xwtWindow, Xwt.Widget content,
            int buttonsOffsetX, int buttonsOffsetY,
            Func<WelreLio.Design.EmbeddedMouseEventType, double, double, Xwt.PointerButton, bool>
                mouseHandler,
            Func<Xwt.Rectangle> overlayBounds)
        {
            xwtWindow.Content = content;
            var window = GetNativeWindow(xwtWindow);
            window.TitlebarAppearsTransparent = true;
            window.StyleMask |= NSWindowStyle.FullSizeContentView;
            PositionWindowButtons(window, buttonsOffsetX, buttonsOffsetY, mouseHandler,
                overlayBounds);
            window.DidResize += (((object sender, EventArgs e) =>
            {
                PositionWindowButtons(window, buttonsOffsetX, buttonsOffsetY, mouseHandler,
                    overlayBounds);
            }));
        }

        public void UpdateTitlebarOverlay(Xwt.Window window, Func<Xwt.Rectangle> overlayBounds)
        {
            UpdateTitlebarOverlay(GetNativeWindow(window), overlayBounds);
        }

        /// <summary>
        /// Does nothing until PositionWindowButtons has created the overlay. Only X and Width come
        /// from the callback; Y is fixed at 0 and the height at 16 in the superview's coordinates.
        /// </summary>
        private void UpdateTitlebarOverlay(NSWindow window, Func<Xwt.Rectangle> overlayBounds)
        {
            if (titlebarOverlays.ContainsKey(window))
            {
                Xwt.Rectangle rectangle2 = overlayBounds();
                titlebarOverlays[ window ].Frame =
                    new CoreGraphics.CGRect(rectangle2.X, 0.0, rectangle2.Width, 16.0);
            }
        }

        /// <summary>
        /// Searches the window's view tree breadth-first, starting at the content view's superview,
        /// for views whose description and type name match decoded strings. Each match has its
        /// frame shifted by +offsetX in X and -offsetY in Y, and on the window's first match the
        /// overlay is added beside it.
        /// </summary>
        private void PositionWindowButtons(NSWindow window, int offsetX,
            int offsetY,
            Func<WelreLio.Design.EmbeddedMouseEventType, double, double, Xwt.PointerButton, bool>
                mouseHandler,
            Func<Xwt.Rectangle> overlayBounds)
        {
            var superview = window.ContentView.Superview;
            List<NSView> list = new List<NSView>();
            List<NSView> list2 = new List<NSView>();
            int num = 0;
            int num2 = 4;
            list2.Add(superview);
            // Only four levels are examined: the superview is level 0 and its great-grandchildren
            // are level 3. Children found at the last level are collected but never checked.
            while (num < num2)
            {
                list.AddRange(list2);
                list2.Clear();
                foreach (NSView nsview in list)
                {
                    if (nsview != null)
                    {
                        if (nsview.ToString().StartsWith(Decode("j\u0002*8&\u0011åêë", ""), StringComparison.InvariantCulture) &&
                            nsview.GetType().ToString() == Decode("sI0\u000C'!r-93\r\u000Bòâú", ""))
                        {
                            CoreGraphics.CGRect frame = nsview.Frame;
                            frame.X += (NFloat)offsetX;
                            frame.Y -= (NFloat)offsetY;
                            nsview.Frame = frame;
                            if (!titlebarOverlays.ContainsKey(window))
                            {
                                titlebarOverlays[
                                    window ] =
                                    new PointerEventView(mouseHandler);
                                nsview.Superview.AddSubview(titlebarOverlays[ window ]);
                            }
                        }
                        else
                        {
                            // A view that does not match has its subviews queued for the next
                            // level, while a matching view is not searched below.
                            var subviews = nsview.Subviews;
                            foreach (var nsView in subviews)
                            {
                                list2.Add(nsView);
                            }
                        }
                    }
                }

                num++;
                list.Clear();
            }

            UpdateTitlebarOverlay(window, overlayBounds);
        }

        public void ApplyWindowAppearance(Xwt.Window xwtWindow)
        {
            var window = GetNativeWindow(xwtWindow);
            // Windows are limited to 24-bit RGB depth, and their appearance follows the
            // application theme flag rather than the system setting.
            window.DepthLimit = NSWindowDepth.TwentyfourBitRgb;
            if (DesktopPlatform.IsDarkTheme)
            {
                window.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
                return;
            }

            window.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
        }

        /// <summary>
        /// Nothing happens when the parent widget is not in a window yet. The child stays fully
        /// transparent while it is attached and becomes opaque afterwards.
        /// </summary>
        public void AttachChildWindowAbove(Xwt.Window childWindow,
            Xwt.Widget parentWidget)
        {
            NSWindow window = GetNativeView(parentWidget).Window;
            if (window != null)
            {
                childWindow.Opacity = 0.0;
                NSWindow nsWindow = GetNativeWindow(childWindow);
                window.AddChildWindow(nsWindow, NSWindowOrderingMode.Above);
                childWindow.Opacity = 1.0;
            }
        }

        /// <summary>
        /// Needs the parent widget's native view to be in a window already.
        /// </summary>
        public void AttachChildWindowBelow(Xwt.Window childWindow, Xwt.Widget parentWidget)
        {
            NSWindow subWindow = GetNativeWindow(childWindow);
            GetNativeView(parentWidget).Window.AddChildWindow(subWindow, NSWindowOrderingMode.Below);
        }

        public void UpdateFloatingPanels()
        {
            if (MainWindow.Instance != null)
            {
                MainWindow.Instance.PanelHost.UpdateRelativePositions();
            }
        }

        public void SetWindowShadow(Xwt.Window window, bool hasShadow)
        {
            GetNativeWindow(window).HasShadow = hasShadow;
        }

        public void RemoveWindowShadow(Xwt.Window window)
        {
            GetNativeWindow(window).HasShadow = false;
        }

        public void SetCaretColor(Xwt.TextEntry textEntry,
            Xwt.Drawing.Color color)
        {
            Xwt.Mac.TextEntryBackend backend = (Xwt.Mac.TextEntryBackend)Xwt.Toolkit.GetBackend(textEntry);
            // The caret color is set on the field editor that the text field's cell uses; each Xwt
            // color component goes from double to float to NFloat.
            backend.Widget.Cell.FieldEditorForView(backend.ViewObject.View).InsertionPointColor =
                NSColor.FromRgba((NFloat)(float)color.Red, (NFloat)(float)color.Green,
                    (NFloat)(float)color.Blue, (NFloat)(float)color.Alpha);
        }

        public bool IsKeyWindow(Xwt.Window window)
        {
            return GetNativeWindow(window).IsKeyWindow;
        }

        /// <summary>
        /// Queries the workspace at most once a second and otherwise returns the cached value. A
        /// call 0.4 s after the last refresh returns the cached flag; one at 1.2 s queries again
        /// and resets the clock.
        /// </summary>
        public bool IsApplicationActive()
        {
            DateTime utcNow = DateTime.UtcNow;
            if (utcNow.Subtract(lastActiveCheck).TotalSeconds > 1.0)
            {
                isAppActive = IsFrontmostApplication();
                lastActiveCheck = utcNow;
            }

            return isAppActive;
        }

        private bool IsFrontmostApplication()
        {
            // True only when the frontmost application's bundle identifier equals this process's.
            // A frontmost application or identifier that is missing gives false, and so does any
            // exception raised during the comparison.
            if (NSWorkspace.SharedWorkspace.FrontmostApplication == null ||
                NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
            {
                return false;
            }

            try
            {
                return NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(NSRunningApplication
                    .CurrentApplication.BundleIdentifier);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public OpenFileResult OpenFile(string path)
        {

            // Paths that are neither an existing file nor an existing directory return NotFound
            // without calling the workspace.
            if (!System.IO.File.Exists(path) &&
                !System.IO.Directory.Exists(path))
            {
                return OpenFileResult.NotFound;
            }

            try
            {
                // If the default handler does not open the path, a second attempt names a decoded
                // application; Succeeded is returned whatever that second attempt reports.
                // Exceptions are logged and return Failed.
                if (!NSWorkspace.SharedWorkspace.OpenFile(path))
                {
                    NSWorkspace.SharedWorkspace.OpenFile(path,
                        Decode("¸ocp~P", "Jo]çÉ'"));
                }

                return OpenFileResult.Succeeded;
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Format(
                    Decode("aO\\P&.q,0F\u0002\u0004\u001Eì©", "¦E?ûæ") + path +
                    Decode("èâö", "4é\u0081)±f") + $"{ex}"));
                return OpenFileResult.Failed;
            }
        }


        public void ShowInFileManager(string path)
        {
            // The path serves as both the file to select and the root path passed to the
            // workspace.
            NSWorkspace.SharedWorkspace.SelectFile(path, path);
        }

        public OpenFileResult OpenLink(string link)
        {
            try
            {
                // ArgumentList passes the trimmed link as one separate argument, so its spaces or
                // quotes need no escaping.
                var startInfo = new System.Diagnostics.ProcessStartInfo(Decode("'?33", ",î\u0008%¤â\u0081"));
                startInfo.ArgumentList.Add(link.Trim());
                System.Diagnostics.Process.Start(startInfo);
                return OpenFileResult.Succeeded;
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Format(
                    Decode("", "ù\u0016Øù,\u009D") + link +
                    Decode("à¼\u009Dstory\u0019\n", "") + ex.Message));
                return OpenFileResult.Failed;
            }
        }

        /// <summary>
        /// The native view goes inside the VBox's native view and resizes with it in both
        /// directions, so the returned VBox can be laid out like any other Xwt widget.
        /// </summary>
        private Xwt.Widget WrapNativeView(NSView nativeView)
        {
            Xwt.VBox vBox = new Xwt.VBox();
            NSView nsView = (NSView)Xwt.Toolkit.CurrentEngine.GetNativeWidget(vBox);
            nativeView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            nsView.AddSubview(nativeView);
            return vBox;
        }

        public Xwt.Widget CreateFileIconWidget(string path, int size)
        {
            NSImage nsImage = NSWorkspace.SharedWorkspace.IconForFile(path);
            // The icon is scaled to a size-by-size square, and the widget requests the same size
            // in both directions.
            nsImage.Size = new CoreGraphics.CGSize((float)size, (float)size);
            Xwt.Widget widget = WrapNativeView(new NSImageView { Image = nsImage });
            widget.WidthRequest = widget.HeightRequest = size;
            return widget;
        }

        /// <summary>
        /// With a size, the returned image is boxed to that size from a temporary full-size image
        /// that is disposed afterwards. Any exception is logged with its message and stack trace,
        /// and null is returned.
        /// </summary>
        public Xwt.Drawing.Image GetFileIcon(string path, int? size)
        {
            try
            {
                NSImage nsImage = NSWorkspace.SharedWorkspace.IconForFile(path);
                if (size.HasValue)
                {
                    using (Xwt.Drawing.Image image = Xwt.Drawing.Image.FromNativeImage(nsImage))
                    {
                        return image.WithBoxSize(size.Value);
                    }
                }

                return Xwt.Drawing.Image.FromNativeImage(nsImage);
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Format(
                    ex.Message + Decode("U", "È\u00A0©L¶éó") + ex.StackTrace));
            }

            return null;
        }

        public Xwt.Drawing.Image InvertImage(Xwt.Drawing.Image image)
        {
            // Requires an image whose backend is an NSImage. The pixels go through TIFF data, a
            // Core Image color invert and an image rep, and the NSImage keeps the original point
            // size.
            NSImage bmp = image.GetBackend() as NSImage;
            var ciImage = CoreImage.CIImage.FromData(bmp.AsTiff());
            var ciInvert = new CoreImage.CIColorInvert { InputImage = ciImage };
            var ciImageRep = new NSCIImageRep(ciInvert.OutputImage);

            var nsImage = new NSImage(ciImageRep.CGImage, bmp.Size);

            // The Core Image intermediates are disposed only once the new NSImage has been built
            // from their CGImage.
            ciImage.Dispose();
            ciInvert.Dispose();
            ciImageRep.Dispose();

            return Xwt.Drawing.Image.FromNativeImage(nsImage).WithSize(image.Size);
        }

        public Xwt.Drawing.Image ToXwtImage(SkiaSharp.SKBitmap bitmap)
        {
            return Xwt.Drawing.Image.FromNativeImage(bitmap.ToNSImage());
        }

        public void ToggleFullScreen(Xwt.Window window)
        {
            var nsView = GetNativeWindow(window);
            nsView.ToggleFullScreen(null);
        }

        public void SuspendLayout(Xwt.Widget widget)
        {
        }

        public void ResumeLayout(Xwt.Widget widget)
        {
        }

        public IStageView CreateStageView(IStageController controller)
        {
            // The GL-based stage view is created when this flag is true, and the default view
            // otherwise.
            if (WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xx__xxxx_xx__x__x__)
            {
                return new StageGLView(controller);
            }

            return new StageView(controller);
        }


        public IAttachmentWebView CreateAttachmentWebView(AttachmentViewMode kind,
            Action<string> onNavigate)
        {
            // Only Default gets the WebKit-based view; every other mode gets the legacy view.
            if (kind == AttachmentViewMode.Default)
            {
                return new AttachmentWKWebView(kind, onNavigate);
            }

            return new LegacyAttachmentWebView(kind, onNavigate);
        }

        public string[] GetClipboardFilePaths()
        {
            return (string[])ClipboardHelper.GetData(Xwt.TransferDataType.Uri);
        }

        public void CopyFileToClipboard(string path)
        {
            NSPasteboard nsPasteboard = NSPasteboard.GeneralPasteboard;
            NSArray nsArray = NSArray.FromNSObjects(new NSString(path));
            // Clearing the contents before declaring the file-names type makes a single path the
            // only thing on the pasteboard.
            nsPasteboard.ClearContents();
            nsPasteboard.DeclareTypes(new string[] { (string)NSPasteboard.NSFilenamesType }, null);
            nsPasteboard.SetPropertyListForType(nsArray, (string)NSPasteboard.NSFilenamesType);
        }

        /// <summary>
        /// One text item is written as a plain string. When no item is text, the paths of all items
        /// are written as a file-names list. Otherwise, with more than one item and at least one of
        /// them text, the whole list is serialized as a bundle under the application's own type.
        /// </summary>
        public void CopyItemsToClipboard(List<WelreLio.Bundles.BundleAttachment> items)
        {
            NSPasteboard nsPasteboard = NSPasteboard.GeneralPasteboard;
            nsPasteboard.ClearContents();
            if (items.Count == 1 &&
                items[ 0 ].Kind ==
                ClipboardItemKind.Text)
            {
                nsPasteboard.SetStringForType(items[ 0 ].Text,
                    (string)NSPasteboard.NSPasteboardTypeString);
                return;
            }

            // An empty list falls into this branch and declares the file-names type with an empty
            // array.
            if (!items.Any(item =>
                    item.Kind ==
                    ClipboardItemKind.Text))
            {
                NSObject[] array = new NSObject[items.Count];
                for (int i = 0; i < array.Length; i++)
                {
                    array[ i ] = new NSString(items[ i ].Path);
                }

                NSArray nsArray = NSArray.FromNSObjects(array);
                List<string> list = new List<string>();
                list.Add((string)NSPasteboard.NSFilenamesType);
                nsPasteboard.DeclareTypes(list.ToArray(), null);
                nsPasteboard.SetPropertyListForType(nsArray, (string)NSPasteboard.NSFilenamesType);
                return;
            }

            List<string> list2 = new List<string>();
            list2.Add(DesktopApp.ClipboardDataType);
            nsPasteboard.DeclareTypes(list2.ToArray(), null);
            NSData nsdata =
                NSData.FromArray(
                    WelreLio.Core.Bundles.Bundle.FromAttachments(
                        items).ToData());
            nsPasteboard.SetDataForType(nsdata, DesktopApp.ClipboardDataType);
        }

        /// <summary>
        /// Looks only for the application's bundle type, so text or file names written by the
        /// methods above do not count.
        /// </summary>
        public bool HasClipboardItems =>
            NSPasteboard.GeneralPasteboard.GetDataForType(DesktopApp.ClipboardDataType) != null;

        /// <summary>
        /// Expects the bundle type to be on the pasteboard, since the data is converted to a byte
        /// array without a null check.
        /// </summary>
        public WelreLio.Core.Bundles.Bundle GetClipboardPackage()
        {
            return
                WelreLio.Core.Bundles.Bundle.FromData(
                    NSPasteboard.GeneralPasteboard.GetDataForType(
                        DesktopApp.ClipboardDataType).ToArray());
        }

        public double GetTitleBarHeight()
        {
            // A fixed height in points that does not depend on the window.
            return 22.0;
        }

        private void SendAction(string selector)
        {
            // With a null target, AppKit sends the action along the responder chain starting at
            // the first responder, so whichever view has focus handles it. Each edit command below
            // passes a decoded selector name.
            NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector(selector), null, null);
        }

        public void Cut()
        {
            SendAction(Decode("¨§\u00ADÚ", ""));
        }

        public void Copy()
        {
            SendAction(Decode("I^HF|", ""));
        }

        public void Paste()
        {
            SendAction(Decode("ÂØ³³«ï", "P¯t>~1±\u0084"));
        }

        public void SelectAll()
        {
            SendAction(Decode("", "ûm¦\u00A0©Q\u0015\u001Ex¸"));
        }

        public string[] GetFontFamilies()
        {
            return NSFontManager.SharedFontManager.AvailableFontFamilies;
        }

        public void Undo()
        {
            SendAction(Decode("zxyK\u0011", "½e\tâø¢V\u0010xØ"));
        }

        public void Redo()
        {
            SendAction(Decode("\u00A0¼\u0084\u0088Ô", ""));
        }

        public bool IsMacPlatform =>  true;

        /// <summary>
        /// Reads and writes FrameTimer.LowFrameRate directly, so the value is shared with any other
        /// code that uses FrameTimer.
        /// </summary>
        public bool IsDelegateActive {
            get => FrameTimer.LowFrameRate;

            set => FrameTimer.LowFrameRate = value;
        }

        /// <summary>
        /// Replaces a decoded substring, turns every whitespace character into a plain space and
        /// URL-encodes the result, which WebUtility does by writing spaces as '+'. It then swaps a
        /// decoded token and adds a decoded prefix.
        /// </summary>
        public void SearchWeb(string text)
        {
            string query = text;
            query = query.Replace(Decode("\u009C¯ª¼¦æ", ""), Decode("C", ""));
            query = new string(query.ToCharArray().Select(
                    c =>
                        char.IsWhiteSpace(c)
                            ? ' '
                            : c)
                .ToArray());
            query = System.Net.WebUtility.UrlEncode(query);
            query = query.Replace(Decode("þ", "Ï8óÙh?oq©"), Decode("HFK", ""));
            query = Decode("", "\u0017ü\u0017Z¯") + query;
            NSUrl nsUrl = null;
            // A string that NSUrl rejects is logged as a warning with the query and the exception
            // message, and nothing is opened.
            try
            {
                nsUrl = new NSUrl(query);
            }
            catch (Exception ex)
            {
                Logger.Warn(LogMessage.Format(
                    Decode(
                        "0\u0015ôäë¶óËß\u0092Ú²¢¯¡¹Ã¤¢\u00ADRK.z~IORL\u001F ?;6B\u001A\u0004\u0005\u0017ëë³½Ú\u0098Ò\u0091·¿û¯", ""), query,
                    ex.Message));
            }

            if (nsUrl != null)
            {
                NSWorkspace.SharedWorkspace.OpenUrl(nsUrl);
            }
        }

        public void CaptureScreenRegion(string fileName, string displayId,
            Xwt.Rectangle region)
        {
            // The display id has to be a decimal string within the uint range; Convert throws on
            // anything else. The region is in that display's coordinates and is narrowed to float.
            uint uint_ = Convert.ToUInt32(displayId);
            CoreGraphics.CGRect cGRect = new CoreGraphics.CGRect((float)region.X,
                (float)region.Y,
                (float)region.Width, (float)region.Height);
            IntPtr intPtr = CGDisplayCreateImageForRect(uint_, cGRect);
            // When capture fails, the failure is logged and no file is written.
            if (intPtr == IntPtr.Zero)
            {
                Logger.Error(LogMessage.Format(
                    Decode("\u0084¨¹»»\u0081Ì\u0087\u0095\"{uclLIE_a!\"7:\u0001", "@OUÝ¥HæÆ\u008BÕ")));
                return;
            }

            // Passing true transfers ownership of the created image to the managed wrapper, so the
            // Dispose below releases it.
            CoreGraphics.CGImage cGImage =
                ObjCRuntime.Runtime.GetINativeObject<CoreGraphics.CGImage>(intPtr, true);
            // Writes one PNG image to fileName. Close finalizes the file before the destination is
            // disposed.
            using (ImageIO.CGImageDestination cGImageDestination =
                   ImageIO.CGImageDestination.Create(
                       NSUrl.FromFilename(fileName), (string)MobileCoreServices.UTType.PNG, 1))
            {
                cGImageDestination.AddImage(cGImage, null);
                cGImageDestination.Close();
            }

            cGImage.Dispose();
        }

        public void RunAppleScriptForPath(string path)
        {
            // The script is assembled from decoded fragments with the escaped path between them.
            // Any error dictionary is thrown away, so failures never reach the caller.
            new NSAppleScript(Decode("UH@\u001B#\u000F9;;E\u0018\u001CZ©ØÀÅÔü\u008BÔÐ¬¢î÷", "") +
                              EscapeAppleScriptString(path) +
                              Decode(".::@[\u000FWQ-*!yj", "\u0010y\u0005}_F") +
                              Decode(
                                  "J  ?z\0\u0018\u001F\u001A\u0014çêæðÏÉ\u008E\u0097úª¤µ½\u00ADÄÍ\u0080\u0094#ea}q\u0006DZ]-;=6*\u000C\u0003\u001DZöááòòÓ\u008BÝßà¦\u0088¼°\u0086Êû",
                                  "kH·Òå%\u0007¿i") + Decode(
                                  "\u009F\u0097\u0095m(nfmHBQX4.!;|A,\u0018\u0016\u001Bãÿ¶»ÖÆ\u0090ÖÝ±¥¥»\u0095\u008D",
                                  "Q\\\u009B¢")).ExecuteAndReturnError(out NSDictionary _);
        }

        private static string EscapeAppleScriptString(string value)
        {
            // Backslashes are doubled before quotes are escaped, because the reverse order would
            // double the backslash just added to each quote. For example, a"b\ becomes a\"b\\. A
            // null value returns null.
            return value?.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        public void ShowModal(Xwt.Window window,
            Xwt.Window owner)
        {
            // RunModalForWindow blocks inside the platform call until StopModal is called, which
            // EndModal does.
            Xwt.Toolkit.CurrentEngine.InvokePlatformCode(() =>
            {
                window.Show();
                NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(window));
            });
        }

        public void EndModal(Xwt.Window window)
        {
            // Stops whichever modal loop is running without consulting the window argument.
            NSApplication.SharedApplication.StopModal();
        }

        public void ShowFloatingWindow(Xwt.Window xwtWindow,
            Xwt.Widget anchor)
        {
            // The window is shown before its native window is fetched and raised to modal-panel
            // level, which keeps it above normal windows.
            xwtWindow.Show();
            NSWindow window = GetNativeWindow(xwtWindow);
            window.Level = NSWindowLevel.ModalPanel;
            floatingWindows.Add(window);
            window.WillClose += (((object sender, EventArgs e) =>
            {
                floatingWindows.Remove(window);
            }));
        }

        /// <summary>
        /// Hides every tracked floating window while the application is in the background;
        /// OnApplicationActivated shows them all again.
        /// </summary>
        private void OnApplicationDeactivated(object sender, EventArgs e)
        {
            foreach (NSWindow nswindow in floatingWindows)
            {
                nswindow.IsVisible = false;
            }
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            foreach (NSWindow nswindow in floatingWindows)
            {
                nswindow.IsVisible = true;
            }
        }

        public void PerformWindowCommand()
        {
            SendAction(Decode("", "ì!Hä"));
        }

        public void HideApplication()
        {
            NSApplication.SharedApplication.Hide(NSApplication.SharedApplication);
        }

        public void HideOtherApplications()
        {
            NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication);
        }

        public void ShowAllApplications()
        {
            NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication);
        }

        public bool IsHighContrastEnabled()
        {
            return false;
        }

        /// <summary>
        /// Each widget is made focusable and resolved to the view that takes focus. A
        /// NativeViewHost is replaced by its hosted view, and a CustomAlignedContainer by its
        /// child.
        /// </summary>
        public void SetTabOrder(Xwt.Widget[] widgets)
        {
            NSView[] array = new NSView[widgets.Length];
            for (int i = 0; i < array.Length; i++)
            {
                widgets[ i ].CanGetFocus = true;
                array[ i ] = GetNativeView(widgets[ i ]);
                NativeViewHost y = widgets[ i ] as NativeViewHost;
                if (y != null)
                {
                    array[ i ] = (NSView)y.NativeView;
                }

                Xwt.Mac.CustomAlignedContainer custom = array[ i ] as Xwt.Mac.CustomAlignedContainer;
                if (custom != null)
                {
                    array[ i ] = custom.Child;
                }
            }

            // Links the views into a loop in array order, with the last one pointing back to the
            // first. Views A, B and C give A→B, B→C and C→A; a single view points to itself, and
            // an empty array links nothing.
            for (int j = 0; j < array.Length; j++)
            {
                if (j > 0)
                {
                    array[ j - 1 ].NextKeyView = array[ j ];
                }

                if (j == array.Length - 1)
                {
                    array[ j ].NextKeyView = array[ 0 ];
                }
            }
        }

        public void SetWindowIcon(Xwt.Window window,
            string iconPath)
        {
        }

        public void SetAccessibility(Xwt.Widget widget,
            string name, string description)
        {
        }

        public void SetMenuName(Xwt.Menu menu, string name)
        {
        }

        public void SetMenuItemName(Xwt.MenuItem menuItem,
            string name)
        {
        }

        public void RegisterMainWindow(MainWindow mainWindow)
        {
        }

        public void SetTopMost(Xwt.Window window, bool topMost)
        {
        }

        /// <summary>
        /// path is where the link is created and destinationPath is what it points to. True means
        /// the file manager reported no error.
        /// </summary>
        public bool CreateSymbolicLink(string path,
            string destinationPath)
        {
            if (fileManager == null)
            {
                fileManager = new NSFileManager();
            }

            fileManager.CreateSymbolicLink(path, destinationPath, out NSError error);
            return error == null;
        }

        public Xwt.Rectangle GetWindowBounds(Xwt.Window window,
            bool includeFrame)
        {
            return window.ScreenBounds;
        }

        public void SetWindowBounds(Xwt.Window window, Xwt.Rectangle bounds)
        {
            window.ScreenBounds = bounds;
        }

        public Xwt.Widget CreateEditorWidget(Ixlerio.DocumentKind document,
            bool useWrapper, out IIxlerioWrapperView wrapperView)
        {
            // Without a wrapper the editor view is wrapped directly, and autoresizing is turned
            // off so its width has to be kept in step with the widget by hand.
            if (!useWrapper)
            {
                Ixlerio.MacEditor.IxlerioEditorView editorView = new Ixlerio.MacEditor.IxlerioEditorView(document,
                    new CoreGraphics.CGRect(0f, 0f, 0f, 0f));
                editorView.__x__x_x__xx_____xxxxx_x();
                Xwt.Widget widget = Xwt.Toolkit.CurrentEngine.WrapWidget(editorView);
                GetNativeView(widget).AutoresizesSubviews = false;
                widget.BoundsChanged += (sender, e) =>
                {
                    // Widths are compared as truncated integers, so a change from 300.4 to 300.9
                    // does nothing; only the width changes, and the editor keeps its height.
                    if ((int)editorView.Frame.Width != (int)widget.Size.Width)
                    {
                        editorView.SetFrameSize(new CoreGraphics.CGSize(widget.Size.Width,
                            (double)editorView.Frame.Height));
                    }
                };
                // The editor reports its content height; the widget requests that height and the
                // editor frame takes it, using the widget's current width.
                editorView.EditorResized += (sender, e) =>
                {
                    widget.HeightRequest = e.Height;
                    editorView.SetFrameSize(new CoreGraphics.CGSize(widget.Size.Width, e.Height));
                };
                wrapperView = editorView;
                return widget;
            }

            IxlerioWrapper wrapper = new IxlerioWrapper(document);
            wrapperView = wrapper.View;
            // Any link activated inside the wrapped editor is handed to NavigationHelper.Open.
            wrapper.LinkActivated += (sender, e) => NavigationHelper.Open(e.Link);
            return Xwt.Toolkit.CurrentEngine.WrapWidget(wrapper);
        }

        public Xwt.KeyEventArgs ToKeyEventArgs(
            KeyEventInfo keyEvent)
        {
            return Xwt.Mac.KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent.NativeEvent);
        }

        public Xwt.Widget CreatePdfViewer(out IPdfViewer pdfViewer)
        {
            pdfViewer = new PdfPreviewView();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(pdfViewer);
        }

        /// <summary>
        /// The handler is registered with a null second argument, which RemoveAppEventHandler
        /// passes again when it unregisters.
        /// </summary>
        public void AddAppEventHandler(EventHandler handler)
        {
            FrameTimer.Register(handler, null);
        }

        public void RemoveAppEventHandler(EventHandler handler)
        {
            FrameTimer.Unregister(handler, null);
        }

        public Xwt.Widget CreateMediaPlayer(out IMediaPlayer mediaPlayer)
        {
            mediaPlayer = new MediaPlayerView();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(mediaPlayer);
        }

        public bool IsMediaFileSupported(string extension)
        {
            // Checks membership in the media player's set, so the extension must be given in the
            // same form as the set's entries.
            return MediaPlayerView.SupportedExtensionSet.Contains(extension);
        }

        public void SetHardwareAcceleration(bool value)
        {
        }

        public void SetWindowCloaked(Xwt.Window window,
            bool cloaked)
        {
        }

        public void Cleanup()
        {
        }
    }
}
