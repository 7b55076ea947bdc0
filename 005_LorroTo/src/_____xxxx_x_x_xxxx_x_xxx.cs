/*
 * Implements the desktop utilities interface for macOS by finding the AppKit NSWindow or NSView
 * behind each Xwt window or widget and acting on it directly, with a few calls into the
 * Objective-C runtime, CoreGraphics and AppleScript. Most members are one step: get the native
 * object, then set a property or send a message. Some start child processes and either poll them
 * against a timeout or read their standard output. State is kept per instance: mouse tracking
 * areas per widget, titlebar overlays per window, a list of floating windows that the application
 * activation events show and hide, and a one-second cache of whether this app is frontmost. Most
 * string literals pass through Decode before use, and the pasteboard members write and read the
 * same custom data type.
 */
using Ixlerio;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using Foundation;
using System.Diagnostics;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using System.IO;
using CoreGraphics;
using WelreLio._x_x__xx__x_x__xxx_xx_x;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio._x_x_x_________xx_____x;
using AppKit;
using CoreImage;
using Xwt.Backends;
using Xwt.Mac;
using SkiaSharp.Views.Mac;
using _x_x__x_xx____xx__x_;
using __x_x_xx_xxxxx______x_;
using _xx__xxxxxx____xxx_x__;
using _x_____x__xxxxx_x___xxx_;

namespace LorroTo
{
    /// <summary>
    /// Holds mutable per-instance state and subscribes to application events in its constructor, so
    /// it is expected to live for the whole run of the application.
    /// </summary>
    sealed class _____xxxx_x_x_xxxx_x_xxx : INativeDesktopUtilities
    {
        /// <summary>
        /// Logger shared by every instance; the methods below use it to record process timing,
        /// process output and the failures they catch.
        /// </summary>
        static readonly __xxxxxx__xxx___xx_x_x__.ILogger Logger = __xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger("");
        /// <summary>
        /// Created on the first symbolic-link request and reused after that.
        /// </summary>
        NSFileManager fileManager;

        public _____xxxx_x_x_xxxx_x_xxx()
        {
            // These two handlers hide and show the floating windows collected by the
            // floating-window method when the app loses or regains activation.
            Application.Activated += OnApplicationActivated;
            Application.Deactivated += OnApplicationDeactivated;
        }
        /// <summary>
        /// Direct binding to the Objective-C message dispatcher for a selector that takes three
        /// pointer arguments and returns nothing.
        /// </summary>
        [DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
        public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(
            IntPtr receiver,
            IntPtr selector,
            IntPtr arg1,
            IntPtr arg2,
            IntPtr arg3
        );
        /// <summary>
        /// CoreGraphics imports, called with a numeric display identifier.
        /// </summary>
        [DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
        static extern bool CGDisplayIsMain(uint display);
        /// <summary>
        /// Returns a retained CGImageRef, or zero on failure; the screenshot method below takes
        /// ownership of it.
        /// </summary>
        [DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
        private static extern IntPtr CGDisplayCreateImageForRect(uint display, CGRect rect);
        /// <summary>
        /// Maps each widget to the tracking area currently installed on its native view, so a later
        /// call can remove the old area before adding a new one.
        /// </summary>
        Dictionary<Widget, NSTrackingArea> trackingAreas = new Dictionary<Widget, NSTrackingArea>();
        /// <summary>
        /// One overlay view per native window; its presence is what stops the overlay from being
        /// added a second time when the titlebar setup runs again on resize.
        /// </summary>
        Dictionary<NSWindow, NSView> titlebarOverlays = new Dictionary<NSWindow, NSView>();
        /// <summary>
        /// Time of the last real frontmost check; with the cached flag below it limits the
        /// workspace queries to about one per second.
        /// </summary>
        DateTime lastActiveCheck = DateTime.UtcNow;
        bool isActiveCached = true;
        /// <summary>
        /// Windows made floating by the floating-window method; each removes itself from the list
        /// when it closes.
        /// </summary>
        List<NSWindow> floatingWindows = new List<NSWindow>();
        public static void _x_x_xx___xx_xxxx_______()
        {
            new NSMutableDictionary().LowlevelSetObject(IntPtr.Zero, IntPtr.Zero);
        }
        public bool ___x__x__x_x_xxx_xx_x_x()
        {
            return false;
        }
        /// <summary>
        /// Reverses a character XOR. The seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. Example
        /// with key "ABCD": seed is 65+66+67+68 = 266, so the mask is 11 at index 0 and 18 at index
        /// 1, and 'a' (97) becomes 106. XOR is its own inverse, so the same call restores the
        /// input. A key shorter than four characters throws IndexOutOfRangeException, and keys
        /// beyond four characters add nothing.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// True only when the string user default stored under the decoded key equals the decoded
        /// constant; a missing default returns null and so compares unequal.
        /// </summary>
        public bool _xx___xx_xxxx__x________() { return NSUserDefaults.StandardUserDefaults.StringForKey(Decode("", "G#CS\u0083&ª")) == Decode("Lndv", "Qz¼\u007Fô"); }
        public bool ______x__xx_x_____xxxx_()
        {
            // Asks the OS for at least version 10.14.0, using the helper below.
            return IsOsVersionAtLeast(10, 14);
        }
        /// <summary>
        /// Starts the relaunch helper first, then runs the shutdown call on the application thread
        /// with this app's flags and the caller's saveState, and reports true; false is returned
        /// only if the helper did not start.
        /// </summary>
        public bool _x__xx___x_____xx__x_x__(bool saveState)
        {
            if (StartRelaunchHelper())
            {
                Application.ExecuteOnApplicationThread(()=>
                {
                    __x_xxx_xx_x_xxxxxxxx_.___x_xx_x_x_x____x_xxxx(true, saveState, true, true, false);
                }, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the bundle path by cutting the entry assembly location just after a decoded
        /// marker: end is the marker's index plus 4, so a marker found at index 10 keeps the first
        /// 14 characters. It then passes a static value, this process id and that path to a decoded
        /// helper executable run without the shell. It returns true on every path that does not
        /// throw, so a failed Process.Start surfaces as an exception to the caller.
        /// </summary>
        bool StartRelaunchHelper()
        {
            string bundlePath = Assembly.GetEntryAssembly().Location;
            int end = bundlePath.IndexOf(Decode("\u000FI_F\u0012", "4ñ\u001DÝk+\u001E)\u000C?ò")) + 4;
            bundlePath = bundlePath.Substring(0, end);
            var arguments = string.Format(Decode("\u000FO\u000B?kpzs\u0004\u001E\u0014\t¡ÉìâôËÅ\u008Fë¥´º´®\u0097Ê¡\u008AodkfojN\u000CC\u000E;m\u0015+\u0012\u0005\u0019\u0014\u001FñåüôñÉÛÞ\u0080æ°à¤Â", "óé1\u001Eé\u0088"), ___xx___x_x_xxxx_xx_._x_xx____x_x_xx___x_x_x, Process.GetCurrentProcess().Id, bundlePath);
            Process.Start(new ProcessStartInfo(Decode("]I%)", "sp\u007FÎay*"), arguments) { UseShellExecute = false });
            return true;
        }

        public IReadOnlyCollection<string> _x__xxx_x_xxxx___xxx_x__
        {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The patch component is fixed at 0, so (10, 14) is satisfied by 10.14.0 and every later
        /// release.
        /// </summary>
        static bool IsOsVersionAtLeast(int major, int minor)
        {
            return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
        }

        public string _x___x___xx_x_xxx__x__xx()
        {
            return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
        }
        /// <summary>
        /// Returns the hardware address of the interface whose name matches the decoded string,
        /// formatted by PhysicalAddress.ToString as hex digits with no separators. When no
        /// interface matches, it asks another component for a value and throws if that value is an
        /// empty string.
        /// </summary>
        public string _x_x_xxx_x_x_x_xx__xxx_x()
        {
            NetworkInterface primary = NetworkInterface.GetAllNetworkInterfaces().
                Where((networkInterface) => networkInterface.Name == Decode("¤¦ÿ", "\u001FÊ\u0013Ä\rb")).FirstOrDefault();
            if (primary == null)
            {
                var fallback = ___x___xxxxxx__xxxx__x_x.___xx_x__x_xxxxxx_x_x_x_();
                if (fallback == "") throw new Exception(Decode("uIOWP&j%7\u007F\u0003\u001E\0\u001Aàåùäö\u0085ÁÒÙ©¡¡³ý\u0097\u0082\u0095\u0097`|zdx", ":u`\u0010"));
                return fallback;
            }
            return primary.GetPhysicalAddress().ToString();
        }
        public IInteractiveFilePreview __valleren_x_xxx_(Window window)
        {
            throw new NotImplementedException();
        }
        public bool _x__xx__xxxxx_x_xxx(IntPtr handle)
        {
            throw new NotImplementedException(Decode("", "Ç¶í_QNÎö"));
        }
        public bool _x__xx_xxx_xxxx__x_x__x() {
            throw new NotImplementedException(Decode("\u001E;\u0002H\u001C\u001E\u0012ñçö¹ÎÈÚ\u0095Ò¦¯µø«\u008E\u0084\u0087ÛBZX82\u000B\rcR,-? -H\u001F\u0003\u001Fâáéÿþ\u0084ÉÇÞà¡§\u00AD", "Ä¹Ñ\u0003³uÒYÊ\u0018"));
        }
        /// <summary>
        /// The cast assumes the widget runs on the Xwt Mac backend; any other backend type makes it
        /// throw InvalidCastException.
        /// </summary>
        NSView GetNativeView(Widget widget)
        {
            var backend = (Xwt.Mac.ViewBackend)widget.GetBackend();
            return backend.Widget;
        }

        /// <summary>
        /// Removes any earlier tracking area from the view before adding a fresh one that covers
        /// the current bounds, so calling this again after a resize leaves one area per widget, not
        /// a growing pile.
        /// </summary>
        public void ___x_xxx_xx____xx_x_(Widget widget)
        {
            var view = GetNativeView(widget);
            if (trackingAreas.ContainsKey(widget))
            {
                view.RemoveTrackingArea(trackingAreas[widget]);
                trackingAreas[widget] = null;
            }
            var trackingArea = CreateTrackingArea(view);
            trackingAreas[widget] = trackingArea;
        }
        /// <summary>
        /// Runs a decoded external tool on filePath with the requested size, writing into a decoded
        /// output folder that is created first. The loop polls every 20 ms and adds 20 to elapsed,
        /// so elapsed counts delays only and not real time. With timeoutMs 100, the process is
        /// killed at the sixth check, when elapsed reaches 120. The expected output file is the
        /// input's file name plus a decoded suffix inside that folder, and null is returned when it
        /// does not exist.
        /// </summary>
        public async Task<string> ___x_x__x__xxxxxx__xxxx(string filePath, int size, long timeoutMs) {
            string result = null;
            string outputFolder = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(Decode("", ""));
            Directory.CreateDirectory(outputFolder);
            string arguments = $"{Decode("0P\u000B\u0010", "-BÓÙð\u008C±k>\u009A^")}{filePath}{Decode("", "\u0019çi<åèî")}{size}{Decode("Ëß\u0096!*", "")}{outputFolder}{Decode("Ú", "ÓýÄbó³\u0085")}";
            Process process = Process.Start(Decode("", "\u000Bpýò\u008D³6\u000Bô"), arguments);
            long elapsed = 0;
            while (!process.HasExited)
            {
                await Task.Delay(20);
                elapsed += 20;
                if (elapsed > timeoutMs)
                {
                    process.Kill();
                    break;
                }
            }
            // Logs the counted milliseconds; after a kill this is just past timeoutMs.
            Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ÛðËÝØÞ¶¬´÷\u0099\u0080\u0098º\u0097cnuGl@ZZ_6h&8}", "Hý9\u0019.\u0094î\"Ïû")+elapsed.ToString()), 180);
            process.Close();
            result = Path.Combine(outputFolder, Path.GetFileName(filePath) + Decode("\u0099Î««", "{+ÃM~I\u0010î\u00A0h"));
            if (File.Exists(result)) return result;
            return null;
        }
        /// <summary>
        /// Runs a decoded program with fixed decoded arguments and turns its standard output into
        /// the enum result, which starts as ccInvalid and stays so if no line arrives.
        /// </summary>
        public _xxx__xx_xx_x____xx__x_ __x__x___x_xxxx_x_x___xx()
        {
            Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "à\u0012æ^\u0011+Kã,Cª")));
            _xxx__xx_xx_x____xx__x_ result = _xxx__xx_xx_x____xx__x_.ccInvalid;
            string arguments = Decode(":*79DI3\tðëëµÛÏÅÓÙÓæ\u0089»¶\u0083\u0080\u009EÕÞG}dwGhSCW*\"\u001C4%\u0007\u001A\u0014\u0011áÈþðÃÌ", "¬\u0099[¦");
            var process = new System.Diagnostics.Process
            {
                StartInfo = {
                        Arguments = arguments,
                        FileName =Decode("IQ]#<<#-", "ý~¢\u000Eþ\u000BÊ\u008F)%"),
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                    }
            };
            // Each non-empty output line goes through Enum.TryParse. A line that parses overwrites
            // result, and a line that does not parse sets result to the enum's default value, so
            // only the last non-empty line decides the outcome.
            process.OutputDataReceived += (sender, e) =>
            {
                Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "ÖJkEïö_8\n")+e.Data));
                if (!string.IsNullOrEmpty(e.Data))
                {
                    Enum.TryParse(e.Data, out result);
                    Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "Ò\u0094hdþ") + $"{result}"));
                }
            };
            Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "ímïõG\u0008Ð")+ arguments + Decode("", "¿åêÄP=,µk4")));
            process.Start();
            process.BeginOutputReadLine();
            // The parameterless WaitForExit also waits for the redirected output stream to reach
            // its end, so every OutputDataReceived callback has run before result is logged and
            // returned.
            process.WaitForExit();
            Logger.__xx_xx_x___xxxxxx____x(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("«·¹VKQ7XLBZI)-+x}6\u000E\u0001\u000Cìó´µ", "ë3½\u0010È*z5*»\u009F") + $"{result}"));
            return result;
        }
        /// <summary>
        /// The area follows the view's visible rectangle, because of InVisibleRect, so the bounds
        /// passed here do not go stale on resize. It reports enter, exit and move events only while
        /// the app is active, and the view itself is the owner that receives them.
        /// </summary>
        NSTrackingArea CreateTrackingArea(NSView view)
        {
            NSTrackingArea trackingArea = new NSTrackingArea(view.Bounds, NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved | NSTrackingAreaOptions.ActiveInActiveApp | NSTrackingAreaOptions.InVisibleRect,
                            view, null);
            view.AddTrackingArea(trackingArea);
            return trackingArea;
        }
        NSWindow GetNativeWindow(Window window)
        {
            // Casts without checking, so it only works when the engine's native window is an
            // NSWindow.
            var nativeWindow = (NSWindow)Toolkit.CurrentEngine.GetNativeWindow(window);
            return nativeWindow;
        }
        public void __x_xx_x__xxx_____xx____(Window window)
        {
            GetNativeWindow(window).Zoom(null);
        }
        public void _xx_x_xxx__x_x_xx_x_(Window window)
        {
            GetNativeWindow(window).Miniaturize(null);
        }
        public void _x_x__xx___xxxxxx__x_x_x(Window window)
        {
            GetNativeWindow(window).Deminiaturize(null);
        }
        /// <summary>
        /// A null window counts as not minimized instead of throwing.
        /// </summary>
        public bool __xxxxxxx__x_xxxx_xxx_x(Window window)
        {
            if (window == null)
            {
                return false;
            }
            var nativeWindow = GetNativeWindow(window);
            return nativeWindow.IsMiniaturized;
        }

        public Point _xx_xx_x_x_xx__x_xx___xx(Widget widget)
        {
            NSView nSView = GetNativeView(widget);
            return new Point(Util.WidgetX(nSView), Util.WidgetY(nSView));
        }
        public void __xxxx__xx__xx_x_xx__(Widget widget, bool value)
        {
            SetMovesWindow(widget, value, false);
        }
        /// <summary>
        /// For the originating widget with value true, it first makes the whole window movable by
        /// dragging its background. It then sets MouseDownCanMoveWindow on this widget and, only
        /// when value is true, recurses up through every parent with fromChild set, so a click
        /// anywhere on that ancestor chain can drag the window. A false value clears only this
        /// widget's flag and leaves the parents untouched.
        /// </summary>
        void SetMovesWindow(Widget widget, bool value, bool fromChild) 
        {
            NSView view = GetNativeView(widget);
            if (!fromChild & value)
            {
                NSWindow window = view.Window;
                if (window != null)
                {
                    window.MovableByWindowBackground = true;
                    window.IsMovable = true;
                }
            }
            ((ViewBackend)Xwt.Backends.ExtensionMethods.GetBackend(widget)).MouseDownCanMoveWindow = value;
            if (value)
            {
                Widget parent = widget.Parent;
                if (parent != null)
                {
                    SetMovesWindow(parent, value, true);
                }
            }

        }

        public void ____xx_x_xx____x_x___x_(Widget widget, bool value)
        {
            GetNativeView(widget).WantsLayer = (value);
        }
        /// <summary>
        /// Turns on layer backing first, so Layer exists before the radius is written to it.
        /// </summary>
        public void _xxx__xx_xxxxx_____x__x(Widget widget, float radius)
        {
            NSView view = GetNativeView(widget);
            if (!view.WantsLayer)
            {
                view.WantsLayer = true;
            }
            view.Layer.CornerRadius = radius;
        }
        /// <summary>
        /// Returns the view's rectangle in top-left-origin screen coordinates, or Rectangle.Zero
        /// when the view is not in a window. It flips the window frame against the primary screen,
        /// then measures down from the flipped window bottom. Example: screen height 900 and top 0,
        /// window y 100 and height 500, gives a flipped top of 300 and bottom of 800. A view at y
        /// 50 with height 100 in window coordinates then gets top 800 - 50 - 100 = 650. X is taken
        /// straight from the AppKit screen conversion.
        /// </summary>
        public Rectangle GetWidgetScreenBounds(Widget widget)
        {
            NSView view = GetNativeView(widget);
            if (view.Window == null)
            {
                return Rectangle.Zero;
            }

            CGRect windowFrame = view.Window.Frame;
            Rectangle frame = new Rectangle((double)windowFrame.X, (double)windowFrame.Y, (double)windowFrame.Width, (double)windowFrame.Height);
            // Convert to screen coordinates
            Rectangle flipped = new Rectangle(frame.X, Desktop.PrimaryScreen.Bounds.Height + Desktop.PrimaryScreen.Bounds.Top - frame.Y - frame.Height, frame.Width, frame.Height);
            CGRect viewInWindow = view.ConvertRectToView(view.Bounds, null);
            CGRect viewOnScreen = view.Window.ConvertRectToScreen(viewInWindow);
            double top = flipped.Bottom - viewInWindow.Y - viewInWindow.Height;
            return new Rectangle((double)viewOnScreen.X, top, (double)view.Frame.Width, (double)view.Frame.Height);
        }

        /// <summary>
        /// Shifts a point by the primary screen's top-left origin; the Point is a copy, so the
        /// caller's value is not changed.
        /// </summary>
        public Point __xxx_x_x_x___xx_x_x___(Point point)
        {
            point.Y = point.Y + Desktop.PrimaryScreen.Bounds.Top;
            point.X = point.X + Desktop.PrimaryScreen.Bounds.Left;
            return point;
        }

        public bool __x_x___xxx___xxx_xx_x(Widget widget)
        {
            return true;
        }

        public Point ___xxx___xx_xx____x___x(Widget widget)
        {
            var bounds = GetWidgetScreenBounds(widget);
            return bounds.Location;
        }
        /// <summary>
        /// The position comes from the native view, while the size comes from Xwt's own widget
        /// size.
        /// </summary>
        public Rectangle __x_xx_____x_x_x__xx_xxx(Widget widget)
        {
            NSView view = GetNativeView(widget);
            return new Rectangle(Util.WidgetX(view), Util.WidgetY(view), widget.Size.Width, widget.Size.Height);
        }
        /// <summary>
        /// Flips Y against the height of the parent window: with a height of 600, y 100 becomes
        /// 500. This throws if the widget has no parent window.
        /// </summary>
        public Point _x_xx____xxxx_xx__x_x__(Widget widget, Point point)
        {
            point.Y = widget.ParentWindow.Size.Height - point.Y;
            return point;
        }
        public void ____xx__x_x__x_xx_x__x_(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.AcceptsMouseMovedEvents = true;
        }
        /// <summary>
        /// Clear background together with IsOpaque false lets the areas that are not drawn show
        /// what is behind the window.
        /// </summary>
        public void _xx_x____x_____x_____xx_(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.BackgroundColor = NSColor.Clear;
            nativeWindow.IsOpaque = false;
        }
        /// <summary>
        /// Sets the content, makes the titlebar transparent and lets the content run under it, then
        /// installs the overlay. The same setup runs again on every DidResize. Because the overlay
        /// dictionary stops duplicates, later runs only move the matched views again and refresh
        /// the overlay frame.
        /// </summary>
        public void __xxx_xxx_xxxx_xx__xxxx(Window window, Widget content, int offsetX, int offsetY, Func<__xxxx_x_xxxxxxx____xx, double, double, PointerButton, bool> onPointer, Func<Rectangle> getOverlayBounds)
        {
            window.Content = (content);
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.TitlebarAppearsTransparent = true;
            nativeWindow.StyleMask |= NSWindowStyle.FullSizeContentView;
            InstallTitlebarOverlay(nativeWindow, offsetX, offsetY, onPointer, getOverlayBounds);
            nativeWindow.DidResize += (sender, e) =>
            {
                InstallTitlebarOverlay(nativeWindow, offsetX, offsetY, onPointer, getOverlayBounds);
            };
        }
        public void ____xx_x____xx_x_xxx__(Window window, Func<Rectangle> getOverlayBounds)
        {
            UpdateOverlayFrame(GetNativeWindow(window), getOverlayBounds);
        }

        /// <summary>
        /// Does nothing until an overlay exists for the window. It uses only X and Width from the
        /// supplied bounds and pins the overlay to y 0 with a fixed height of 16 points.
        /// </summary>
        void UpdateOverlayFrame(NSWindow window, Func<Rectangle> getOverlayBounds)
        {
            if (titlebarOverlays.ContainsKey(window))
            {
                Rectangle bounds = getOverlayBounds.Invoke();
                titlebarOverlays[window].Frame = new CGRect(bounds.X, 0d, bounds.Width, 16d);
            }
        }

        /// <summary>
        /// Breadth-first search of the window's frame view, over four levels: the frame view
        /// itself, its children, grandchildren and great-grandchildren. A view whose description
        /// starts with one decoded string and whose runtime type name equals another is moved by
        /// offsetX and by -offsetY. The first such view per window also gets the pointer overlay
        /// added beside it in its superview. The search does not descend into matching views.
        /// </summary>
        void InstallTitlebarOverlay(NSWindow window, int offsetX, int offsetY, Func<__xxxx_x_xxxxxxx____xx, double, double, PointerButton, bool> onPointer, Func<Rectangle> getOverlayBounds)
        {
            NSView frameView = window.ContentView.Superview;
            List<NSView> current = new List<NSView>();
            List<NSView> next = new List<NSView>();
            int depth = 0;
            int maxDepth = 4;
            next.Add(frameView);
            while (depth < maxDepth)
            {
                current.AddRange(next);
                next.Clear();
                foreach (NSView view in current)
                {
                    if (view != null)
                    {
                        if (view.ToString().StartsWith(Decode("M'1ÕÙüþÏÌ", "Ð2pýpaÝä"), StringComparison.InvariantCulture) && view.GetType().ToString() == Decode("", "Ö\u0019³æ"))
                        {
                            CGRect frame = view.Frame;
                            frame.X += offsetX;
                            frame.Y -= offsetY;
                            view.Frame = frame;
                            if (!titlebarOverlays.ContainsKey(window))
                            {
                                titlebarOverlays[window] = new _xx__xxx__x___x__xx_xx__(onPointer);
                                view.Superview.AddSubview(titlebarOverlays[window]);
                            }
                        }
                        else
                        {
                            foreach (var subview in view.Subviews) next.Add(subview);
                        }
                    }
                }
                // current holds one level at a time; next already holds the children found at this
                // level and becomes current on the next pass.
                depth++;
                current.Clear();
            }

            UpdateOverlayFrame(window, getOverlayBounds);

        }

        /// <summary>
        /// Limits the window to 24-bit RGB depth and picks the vibrant dark or light appearance
        /// from a static flag, so the choice is read at call time and does not follow later changes
        /// of that flag.
        /// </summary>
        public void __x_x_x___xxxx_____xx__(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.DepthLimit = NSWindowDepth.TwentyfourBitRgb;
            if (__x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
            {
                nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
            }
            else
            {
                nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
            }
        }
        /// <summary>
        /// Attaches the child above the anchor's window and does nothing if the anchor is not yet
        /// in a window. The child's opacity is 0 while the attach happens and 1 afterwards.
        /// </summary>
        public void __xxxx_x_x__xx_xx__xxx_x(Window child, Widget anchor)
        {
            NSWindow parentWindow = GetNativeView(anchor).Window;
            if (parentWindow != null)
            {
                child.Opacity = 0;
                NSWindow childWindow = GetNativeWindow(child);
                parentWindow.AddChildWindow(childWindow, NSWindowOrderingMode.Above);
                child.Opacity = 1;
            }
        }
        /// <summary>
        /// Unlike the method above, this one does not check for a missing window, so an anchor that
        /// is not in a window will fail here.
        /// </summary>
        public void _xxxx_xxx_x____xx__x____(Window child, Widget anchor)
        {
            NSWindow childWindow = GetNativeWindow(child);
            NSView anchorView = GetNativeView(anchor);
            anchorView.Window.AddChildWindow(childWindow, NSWindowOrderingMode.Below);
        }
        /// <summary>
        /// Acts only when the static instance is set, and casts its SearchBox to the specific
        /// control type before calling it.
        /// </summary>
        public void _x__xx_x_xx_xx__x__xx__x()
        {
            if (__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x != null)
            {
                ((WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x._xx_x_____xx_xx_xx__x__x)__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x.SearchBox)._x__x__x_x_x_x_xx_x_x_x_();
            }
        }
        public void _x_x_x__x__xxxx_xxxxxxx(Window window, bool hasShadow)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.HasShadow = hasShadow;
        }
        public void __x__x_xxxxx__x____(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.HasShadow = false;
        }
        /// <summary>
        /// Takes the AppKit field editor used for the entry's view and sets its caret colour from
        /// the Xwt colour's RGBA components.
        /// </summary>
        public void _xx__xx__xxxx_x_xxxx_x(TextEntry entry, Color color)
        {
            var backend = (TextEntryBackend)Toolkit.GetBackend(entry);
            ((NSCell)backend.Widget.Cell).FieldEditorForView(((ViewBackend)backend).ViewObject.View).InsertionPointColor = NSColor.FromRgba((float)color.Red, (float)color.Green, (float)color.Blue, (float)color.Alpha);
        }
        public bool _____xxx__x_xxx_xx(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            return nativeWindow.IsKeyWindow;
        }
        /// <summary>
        /// Refreshes the cached flag at most once per second; for example, calls 0.4 s and 0.9 s
        /// after a check return the old value, and a call at 1.2 s queries the workspace again.
        /// </summary>
        public bool _x__xx_xxx__x_x_xx___x_x()
        {
            var now = DateTime.UtcNow;
            if (now.Subtract(lastActiveCheck).TotalSeconds > 1)
            {
                isActiveCached = IsFrontmostApplication();
                lastActiveCheck = now;
            }
            return isActiveCached;
        }
        /// <summary>
        /// False when there is no frontmost application, when it has no bundle identifier, or when
        /// the comparison throws; otherwise true when its identifier equals this process's
        /// identifier.
        /// </summary>
        bool IsFrontmostApplication()
        {
            if (NSWorkspace.SharedWorkspace.FrontmostApplication == null || NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
                return false;
            try
            {
                return NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(
                   NSRunningApplication.CurrentApplication.BundleIdentifier);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns otError for a path that is neither a file nor a directory. If the default open
        /// reports failure, it retries once with a decoded application name, and returns otSuccess
        /// no matter what that retry returns. Any exception is logged and returned as otSysError.
        /// </summary>
        public _xxx______x_x_xxx_x_x_xx _____x______x_xxx__xx___(string path)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
                return _xxx______x_x_xxx_x_x_xx.otError;
            try
            {
                if (!NSWorkspace.SharedWorkspace.OpenFile(path))
                {
                    NSWorkspace.SharedWorkspace.OpenFile(path, Decode("\u0007!!28\u0016", "'\u0019\\¤°"));
                }
                return _xxx______x_x_xxx_x_x_xx.otSuccess;
            }
            catch (Exception ex)
            {
                Logger.__xxx_x_xx__xxxxxx_(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("rZ+%53~\u0011\u0003S\u0015ñíá¶", "ÉÒ+lÓ_") + path + Decode("xrF", "©¶=º") + $"{ex}"));
                return _xxx______x_x_xxx_x_x_xx.otSysError;
            }
        }
        /// <summary>
        /// Selects the path in a Finder window, passing the same path as the root to browse from.
        /// </summary>
        public void _____xx__x__xxx_x(string path)
        {
            NSWorkspace.SharedWorkspace.SelectFile(path, path);
        }
        /// <summary>
        /// Passes the trimmed URL as the argument to a decoded program; only an exception from
        /// Process.Start is reported as otSysError.
        /// </summary>
        public _xxx______x_x_xxx_x_x_xx _xx_xx__x___xxxx_xxx_x_x(string url)
        {
            try
            {
                Process.Start(Decode("\u001C\näæ", "\u001Eñ\u0089ÙÀ"), url.Trim());
                return _xxx______x_x_xxx_x_x_xx.otSuccess;
            }
            catch (Exception ex)
            {
                Logger.__xxx_x_xx__xxxxxx_(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("\n.>\u0001\u001B\u0006\u0010ïé®úìÆÄØÖØæ¸¦·Â", "à\u0085º.Õ)\u0092¸¸")+ url + Decode("", "²¤l\u0007÷TðÉéöý\u00AD")+ex.Message));
                return _xxx______x_x_xxx_x_x_xx.otSysError;
            }
        }
        /// <summary>
        /// Embeds the native view inside a fresh VBox's native view with width and height
        /// autoresizing, so it follows the box's size; the returned widget is the box.
        /// </summary>
        Widget WrapNativeView(NSView view)
        {
            var toolkit = Xwt.Toolkit.CurrentEngine;
            var parent = new VBox();
            var parentNative = (NSView)toolkit.GetNativeWidget(parent);
            view.AutoresizingMask = (NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable);
            parentNative.AddSubview(view);
            return parent;
        }
        /// <summary>
        /// Sets the icon's size before placing it in the image view, and requests the same square
        /// size for the wrapping widget.
        /// </summary>
        public Widget ____x_xx_____xxx__xx____(string path, int size)
        {
            var icon = NSWorkspace.SharedWorkspace.IconForFile(path);
            icon.Size = new CGSize(size, size);
            var nativeImageView = new NSImageView();
            nativeImageView.Image = (icon);
            var imageView = WrapNativeView(nativeImageView);
            imageView.WidthRequest = imageView.HeightRequest = size;
            return imageView;
        }
        /// <summary>
        /// With a size, the icon is boxed to that size through a temporary Xwt image that the using
        /// block disposes; without one, the icon is returned at its own size. Any failure is logged
        /// with its stack trace and gives null.
        /// </summary>
        public Image ___x__x_xx______x_x_x__(string path, int? size)
        {
            try
            {
                var icon = NSWorkspace.SharedWorkspace.IconForFile(path);
                if (size != null)
                {
                    using (var image = Image.FromNativeImage(icon))
                    {
                        return image.WithBoxSize((double)size.Value);
                    }
                }
                return Image.FromNativeImage(icon);
            }
            catch (Exception ex)
            {
                Logger.__xxx_x_xx__xxxxxx_(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(ex.Message + Decode("0", "îb\u0012Ö\u0002eqÏ") + ex.StackTrace));
                return null;
            }
        }
        /// <summary>
        /// Sends the image through TIFF data into Core Image, applies CIColorInvert, renders
        /// through NSCIImageRep into a new NSImage, and gives the result the source image's logical
        /// size. The cast with 'as' means a backend that is not an NSImage fails at AsTiff.
        /// </summary>
        public Image ____x_xx_xx___x_x____x__(Image image)
        {
            NSImage nsImage = image.GetBackend() as NSImage;
            CIImage input = CIImage.FromData(nsImage.AsTiff());
            CIColorInvert invert = new CIColorInvert();
            invert.InputImage = input;
            var imageRep = new NSCIImageRep(invert.OutputImage);
            var inverted = new NSImage(imageRep.CGImage, nsImage.Size);
            input.Dispose();
            invert.Dispose();
            imageRep.Dispose();
            return Image.FromNativeImage(inverted).WithSize(image.Size);
        }
        public Image _xxx_xx_xxx___x____x_x_x(SkiaSharp.SKBitmap bitmap) {
            return Image.FromNativeImage(bitmap.ToNSImage());
        }
        public void __x_x_xx_xxxxx______x_(Window window)
        {
            GetNativeWindow(window).ToggleFullScreen((NSObject)null);
        }
        public void __x___xxx_x__x__xx__x_x(Widget widget)
        {
        }
        public void _xx_x__x___xx__x_x_x_(Widget widget)
        {
        }

        /// <summary>
        /// Chooses between two stage view types based on a static flag read at each call.
        /// </summary>
        public WelreLio._x_x_x_________xx_____x.IStageView _x_____xxx_x___x__x_xxxx(IStageController controller)
        {
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx)
                return new __x__x__x__xx_xxx_xxx(controller);
            else
                return new ____xx_xx_xxxxxxx__x_x_x(controller);
        }

        /// <summary>
        /// One specific kind gets its own view type; every other kind uses the second type.
        /// </summary>
        public IAttachmentWebView __x_xxxxxx_xxx__x__x_xxx(WelreLio._x_x_x_________xx_____x.____xxx____x_x___xx__x__ kind, Action<string> onNavigate)
        {
            if (kind == WelreLio._x_x_x_________xx_____x.____xxx____x_x___xx__x__.__xx__x_xx_xxx_x_x__________)
                return new ___x__xx__x_x_x_xxx____(kind, onNavigate);
            else
                return new __xx__x__xx_xxxx__xx___(kind, onNavigate);
        }

        public string[] __xx__x_xx_xxx_x___xx_x()
        {
            return (string[])___x_xx___xxxxxxx__x_x_._xxxxx___x___xx__x_xx_xx(TransferDataType.Uri);
        }

        /// <summary>
        /// Replaces the general pasteboard contents with a single file name entry for the path.
        /// </summary>
        public void _x_xxxxxxx_xxx_xx____x_(string path)
        {
            NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
            var url = new NSString(path);
            var urlArr = NSArray.FromNSObjects(url);
            pasteboard.ClearContents();
            pasteboard.DeclareTypes(new string[] { NSPasteboard.NSFilenamesType }, null);
            pasteboard.SetPropertyListForType(urlArr, NSPasteboard.NSFilenamesType);
        }
        /// <summary>
        /// Clears the pasteboard, then writes in one of three forms. A list with exactly one text
        /// item is written as a plain string. A list with no text items is written as a list of
        /// file names. Any other list, meaning several items with at least one text item, is
        /// serialized into bytes under the custom type that the two members below read back.
        /// </summary>
        public void ___xxxxxx_x___x____xxx_(List<_x_x_xxx__x_xxx__x_xx__> items)
        {
            NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
            pasteboard.ClearContents();
            if (items.Count == 1 && items[0]._xxx_x_xxx___xx__xxx_xx_ == __xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.dtText)
            {
                pasteboard.SetStringForType(items[0]._xx_xx___xx_xx__x__x_x_, NSPasteboard.NSPasteboardTypeString);
            }
            else
            {
                if (!items.Any(item => item._xxx_x_xxx___xx__xxx_xx_ == __xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.dtText))
                {
                    NSObject[] fileNames = new NSObject[items.Count];
                    for (int i = 0; i < fileNames.Length; i++) fileNames[i] = new NSString(items[i]._xx___x__xx_xxx_xxx__x__);
                    NSArray fileNameArray = NSArray.FromNSObjects(fileNames);

                    List<string> types = new List<string>();
                    types.Add(NSPasteboard.NSFilenamesType);
                    pasteboard.DeclareTypes(types.ToArray(), null);
                    pasteboard.SetPropertyListForType(fileNameArray, NSPasteboard.NSFilenamesType);
                }
                else
                {
                    List<string> customTypes = new List<string>();
                    customTypes.Add(__x_xxx_xx_x_xxxxxxxx_._xxxx_x___x__xx___x_x__x);
                    pasteboard.DeclareTypes(customTypes.ToArray(), null);
                    NSData data = NSData.FromArray(__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x__x_x_x_x____xx___x_xx._x_x___xx_xx_xx_xx__xx(items)._x_x______x_x________xx_());
                    pasteboard.SetDataForType(data, __x_xxx_xx_x_xxxxxxxx_._xxxx_x___x__xx___x_x__x);
                }
            }
        }
        /// <summary>
        /// Reports whether the general pasteboard currently holds the custom type written by the
        /// copy method above.
        /// </summary>
        public bool __xxx__x_xx__xx___xxx_x
        {
            get { return NSPasteboard.GeneralPasteboard.GetDataForType(__x_xxx_xx_x_xxxxxxxx_._xxxx_x___x__xx___x_x__x) != null; }
        }
        /// <summary>
        /// Deserializes the custom pasteboard bytes; the preceding property reports whether such
        /// data is present.
        /// </summary>
        public __xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x__x_x_x_x____xx___x_xx _x_x____x__x___xx_xxx_xx()
        {
            return __xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x__x_x_x_x____xx___x_xx.___xx___xx__x_xx_____(NSPasteboard.GeneralPasteboard.GetDataForType(__x_xxx_xx_x_xxxxxxxx_._xxxx_x___x__xx___x_x__x).ToArray());
        }
        public double ___xx___xx_____xxxx_xxx_()
        {
            return 22;
        }
        /// <summary>
        /// A null target makes AppKit deliver the action along the responder chain, starting with
        /// the key window's first responder.
        /// </summary>
        void SendAction(string selector)
        {
            NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector(selector), null, null);
        }
        public void _x__x_____xx_x__xxxxxx_x()
        {
            SendAction(Decode("OFN{", ""));
        }
        public void ___x__x____xxx___x_xx___()
        {
            SendAction(Decode("h}iY\u001D", "èkSc\u0085¡\u0016\u0007Å¦LìWÐ|Þ"));
        }

        public void _xxxxxx__x___xx_____xxx()
        {
            SendAction(Decode("\u0004\u001Añýõ\u00AD", "fl¨øjé\n\u000F\u0013££"));
        }
        public void _x_xxx__x___x____xxxxxxx()
        {
            SendAction(Decode("ÓÂÂÐß·\u008B½´å", "Á©âRs¢/h·'r"));
        }
        public string[] ___x_xxxx___x_xxx__x____()
        {
            return NSFontManager.SharedFontManager.AvailableFontFamilies;
        }
        public void __xxx_______xxx_xxxxx__()
        {
            SendAction(Decode("wgtx$", "º\u001Fò5oõQ"));
        }
        public void _xx__xx_____x__xxxxx__x()
        {
            SendAction(Decode("", "zJí´\u0094!\u008Ag¾"));
        }
        public bool __xx_x_xxxx__xx_x_xxx_x_
        {
            get { return true; }
        }
        public bool __xxx__x__xxxx_xx__x_xx
        {
            get { return _______x___x__xxx____x_._xxxx___x___xxx_xx_xxxx; }
            set { _______x___x__xxx____x_._xxxx___x___xxx_xx_xxxx = value; }
        }
        /// <summary>
        /// Normalizes the query: it does one decoded replacement, turns every whitespace character
        /// into a plain space, URL-encodes the text (WebUtility turns spaces into '+'), does a
        /// second decoded replacement, and adds a decoded prefix. If NSUrl cannot be built from the
        /// result, the failure is logged and nothing is opened.
        /// </summary>
        public void ___x__x_____x_x____xxx_(string query)
        {
            string text = query;
            text = text.Replace(Decode("é¸¿\u0097\u009BÉ", "\u0011Î\u0088gñ"), Decode("s", "}9h4µ\u0003¾"));
            text = new string((from character in text.ToCharArray() select (Char.IsWhiteSpace(character) ? ' ' : character)).ToArray());
            text = WebUtility.UrlEncode(text);
            text = text.Replace(Decode("µ", "\u009B\r\u00ADHÜ"), Decode("", "¹¼%\ttÆÄ"));
            text = Decode("", "2Îu\u001Bé¿\u0096ª") + text;
            NSUrl url = null;
            try
            {
                url = new NSUrl(text);
            }
            catch (Exception ex)
            {
                Logger._x_______xx_____x___xx(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("¹m||s>KCG\u001A\":*7)\u0001K<*ÕÕÂµóÁÀÔÛËæ«¦´\u008FÉ\u0083\u0083\u008Cocs;\u0005R\0J\u0019O7c'",""), text, ex.Message));
            }
            if (url != null) NSWorkspace.SharedWorkspace.OpenUrl(url);
        }
        /// <summary>
        /// displayId must be a decimal number, because Convert.ToUInt32 throws on anything else.
        /// bounds are used as display coordinates without conversion. When CoreGraphics returns no
        /// image, the failure is logged and no file is written; otherwise exactly one PNG is
        /// written to fileName.
        /// </summary>
        public void ___xxx__xx_x___x_xxx_xx_(string fileName, string displayId, Rectangle bounds)
        {
            
            CGRect rect = new CGRect((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
            IntPtr imageRef = CGDisplayCreateImageForRect(Convert.ToUInt32(displayId), rect);

            if (imageRef == IntPtr.Zero) {
                Logger.__xxx_x_xx__xxxxxx_(__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("5\u001Bèäêò½ÐÄ\u0092Ë¥³¼¼¹\u0095\u008FÑ\u0091mfip", "´Ág\u00952Ùèg(\u0011¶")));
                return;
            }
            // Passing true makes the managed wrapper own the CoreGraphics reference, so the
            // Dispose call below releases it.
            var cocoaImage = ObjCRuntime.Runtime.GetINativeObject<CGImage>(imageRef, true);
            using (var imageDest = ImageIO.CGImageDestination.Create(NSUrl.FromFilename(fileName), (string)MobileCoreServices.UTType.PNG, 1))
            {
                imageDest.AddImage(cocoaImage, null);
                imageDest.Close();
            }
            cocoaImage.Dispose();
        }
        /// <summary>
        /// Escapes backslashes before quotes so that the escapes added for quotes are not doubled:
        /// a"b\c becomes a\"b\\c. Null is treated as an empty string. The text is inserted between
        /// decoded script fragments, and any script error is discarded.
        /// </summary>
        public void __xxxxx_xxx_x_xxx__x_x_x(string value)
        {
            string escaped = (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            new NSAppleScript(Decode("×ÎÆ\u0099¡\u0081§¹¹Ã\u009E\u009EØ(WAFU{\nWQS#mv", "\u0008]\u00069º?I%") + escaped + Decode("", "\u0019eÃ{ë\u0014ôs£") + Decode("[SQ(k3)\u0010\u000B\u0007\u0016\u001D÷ãþö¿\u0084ëÝÕ¦¬¢õþ\u0091\u0083Ó\u0095rl~7wKJ\\H,);?2\nK\u0005\u0010îãáâ¼ÌÌ\u0091Ùù¯¡±ûè", "µim¢æð") + Decode("öìüû¾ÄÜÃÖ¨«®¢´\u008B\u0085ÒÛGaarxV\t\u0012M/g/6(\n\u001C\u0010\u000C\u001A", "")).ExecuteAndReturnError(out NSDictionary error);
        }
        /// <summary>
        /// Shows the dialog and then blocks in an AppKit modal loop for it, until the stop method
        /// below calls StopModal.
        /// </summary>
        public void ___x_____x_xxxx_xx_x__x_(Window dialog, Window owner)
        {
            Toolkit.CurrentEngine.InvokePlatformCode(() =>
            {
                dialog.Show();
                NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(dialog));
            });
        }
        public void __x__xx___x_x___xxxx_xxx(Window dialog)
        {
            NSApplication.SharedApplication.StopModal();
        }
        /// <summary>
        /// Raises the window to the modal panel level and tracks it until it closes, so the
        /// activation handlers can hide it when the app is deactivated and show it again on
        /// activation.
        /// </summary>
        public void __x_x_______xxxx__x_____(Window window, Widget anchor)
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
        void OnApplicationDeactivated(object sender, EventArgs e)
        {
            foreach (var window in floatingWindows)
            {
                window.IsVisible = false;
            }
        }
        void OnApplicationActivated(object sender, EventArgs e)
        {
            foreach (var window in floatingWindows)
            {
                window.IsVisible = true;
            }
        }
        public void _xxx_______x__x___x__x_()
        {
            SendAction(Decode("", "\u009B¤MÞ\u0006"));
        }
        public void _xxxx___xxxx_x_x_xx__xx() { NSApplication.SharedApplication.Hide(NSApplication.SharedApplication); }
        public void _x_x_x_xx__x__x_x_x___x() { NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication); }
        public void ______xxx_x____x_x_x_x_x() { NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication); }
        public bool _______xx_xxx_xx_x_x_x__() { return false; }
        /// <summary>
        /// Builds a closed keyboard loop. Each widget is made focusable, and its view is replaced
        /// by the inner AppKit control for the numeric-field wrapper type and by the child of a
        /// CustomAlignedContainer. Each view then points to the next one and the last back to the
        /// first: A→B, B→C, C→A. One widget points to itself, and an empty array changes nothing.
        /// </summary>
        public void _x_x__x_x_xxx__xx_xxxx__(Widget[] widgets)
        {
            // Get all NSViews for those Widgets
            NSView[] views = new NSView[widgets.Length];
            for (int i = 0; i < views.Length; i++)
            {
                widgets[i].CanGetFocus = true;
                views[i] = GetNativeView(widgets[i]);

                // This widget is a wrapper for an AppKit control, so use that control
                if (widgets[i] is WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___) {

                    WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___ numericField = widgets[i] as WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___;
                     views[i] = (NSView)numericField.___xxx_x_____xx___x_xx;
                }
                if (views[i] is CustomAlignedContainer)
                {
                    views[i] = (views[i] as CustomAlignedContainer).Child;
                }
            }
            for (int i = 0; i < views.Length; i++)
            {
                if (i > 0)
                {
                    views[i - 1].NextKeyView = views[i];
                }
                if (i == views.Length - 1)
                {
                    views[i].NextKeyView = views[0];
                }
            }
        }
        public double _x_x_x_xx___xxxx__xxxxx(Window window) { throw new NotImplementedException(); }
        public void _x_x_____xx_x_x_x_xx__xx(Window window, string value) { }
        public void ____x_xx_xxx_xx_xxx___(Widget widget, string first, string second) { }
        public void _x_x_xxxx___x_xxx____x(Menu menu, string value) { }
        public void __x_x_xxx_xxxxx_x___x_xx(MenuItem menuItem, string value) { }
        public void _x_x_xxx_x___xx_xx_x_(__x_xx__xxxx_x___xxxx__ value) { }
        public void _x_x_____x_xxx_______x__(Window window, bool value) { }
        /// <summary>
        /// Reports success when the file manager returns no error; the link is created at linkPath
        /// and points to targetPath.
        /// </summary>
        public bool _xxx__xxxxxxx_x__xxx_(string linkPath, string targetPath)
        {
            if (fileManager == null)
            {
                fileManager = new NSFileManager();
            }
            NSError error;
            fileManager.CreateSymbolicLink(linkPath, targetPath, out error);
            return error == null;
        }
        public Rectangle _x_xxxx_xx__xxxx_x_xx_x_(Window window, bool value) { return window.ScreenBounds; }
        public void _xxxxxx_x__x__xxx____x__(Window window, Rectangle bounds) { window.ScreenBounds = bounds; }
        /// <summary>
        /// Without a wrapper, the native view starts with a zero frame and Init is called before it
        /// is wrapped with external sizing. Width changes on the widget are copied into the view
        /// when the truncated integer widths differ. Height events from the view set both the
        /// widget's HeightRequest and the view's frame. With a wrapper, its event is forwarded to a
        /// static handler and the wrapper's inner view is returned through the out parameter.
        /// </summary>
        public Widget _x_x_x___xx__x_xx__(___xx_x_x___xxxx______xx model, bool useWrapper, out Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioWrapperView wrapperView) {
            
            if (!useWrapper)
            {
                var ixlerioView = new Ixlerio.__xx____xxx__x_x_x_x_xx_.____xxx___x_x_x___x_(model, new CGRect(0, 0, 0, 0));
                ixlerioView.Init();
                wrapperView = ixlerioView;
                var returnwidget = Xwt.Toolkit.CurrentEngine.WrapWidget(ixlerioView, NativeWidgetSizing.External);
                var v = GetNativeView(returnwidget);
                v.AutoresizesSubviews = false;
                returnwidget.BoundsChanged += (sender, e) =>
                {
                    if ((int)ixlerioView.Frame.Width != (int)returnwidget.Size.Width)
                    {
                        ixlerioView.SetFrameSize(new CGSize(returnwidget.Size.Width, (double)ixlerioView.Frame.Height));
                    }
                };
                
                ixlerioView._xx_xxx_xxx_xx__xxx__x__ += (sender, e) =>
                {
                    returnwidget.HeightRequest = e.__xxx__x____xxx_xx_xxxx;
                    ixlerioView.SetFrameSize(new CGSize(returnwidget.Size.Width, (double)e.__xxx__x____xxx_xx_xxxx));
                };

                return returnwidget;
            }
            else
            {
                var wrapper = new Ixlerio.__xx____xxx__x_x_x_x_xx_.__x_x_xxx___x_xx__xxx__(model);
                wrapperView = wrapper._x_x_x__x__x__xxx_x___x_;
                wrapper.___xx__xx_xx_xx_xxxx__ += (sender, e) =>
                {
                    _xx__x_x_x__xx__xxx___xx.___xxx_xxx_xx_x___x_x(e.______xxxxxx_x__xxx_xxxx);
                };

                return Xwt.Toolkit.CurrentEngine.WrapWidget(wrapper, NativeWidgetSizing.External);
            }
                                 
        }
        /// <summary>
        /// Assumes the wrapped key event carries an NSEvent; the cast throws on anything else.
        /// </summary>
        public Xwt.KeyEventArgs _x___xx____xx___xxx_xxx_(Ixlerio._xx__xx___x___xx__x_xx_x._____x_xx_xx____x_xx__x_ keyEvent)
        {
            return KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent.____x__x__x____xx_____);
        }

        /// <summary>
        /// The viewer is both returned through the out parameter and wrapped as the widget, so both
        /// refer to the same object.
        /// </summary>
        public Widget ____xx___xx__xx_x___x_x_(out IPdfViewer pdfViewer)
        {
            pdfViewer = new _xx__xxxxxx____xxx_x__();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(pdfViewer, NativeWidgetSizing.External);
        }
        public void ___x_xx_xx_xxx_x__xxx_(EventHandler handler) { _______x___x__xxx____x_._x_xx_xx__xx_x_____x(handler); }
        public void _____xx_x_x_xx__x_xxx_x_(EventHandler handler) { _______x___x__xxx____x_._xxxxxxx_xx_x__x__xxxx_x(handler); }

        public Widget ____xx_xx____x_x_xx__x__(out IMediaPlayer mediaPlayer)
        {
            mediaPlayer = new ___xxx_xx____xx_x_xxxxx_();
            return Xwt.Toolkit.CurrentEngine.WrapWidget(mediaPlayer, NativeWidgetSizing.External);
        }


        /// <summary>
        /// True when the extension is in the media player's static collection of supported
        /// extensions; the match uses that collection's own comparison.
        /// </summary>
        public bool __xxxx__x_xxxx____x_x_x_(string extension) { return ___xxx_xx____xx_x_xxxxx_.__x___x____xxxxxxxxxx__x.Contains(extension); }        public void ___x__xxxxx_xx_xx__x_x_(bool value) { }
        
        public void ____xx_x_x_x_x_x___xx_(Window window)
        {
            throw new NotImplementedException();
        }

        public Widget ____xxxxx_x_______x_xxx_(Window window, out WelreLio._x_x__xx__x_x__xxx_xx_x.ISkiaTestView testView)
        {
            throw new NotImplementedException();
        }

        public void _x__xx____x__x__x__xxxxx(Window window, bool value)
        {
            
        }

        public void _x_______x___xxx_x__x__()
        {
            
        }
    }
}
