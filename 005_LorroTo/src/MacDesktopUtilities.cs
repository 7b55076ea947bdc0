/*
 * Implements the macOS side of a desktop-utilities interface for an Xwt application by mapping
 * each request onto AppKit, CoreGraphics, Core Image, the pasteboard or a spawned process. Most
 * methods turn an Xwt Window or Widget into its native NSWindow or NSView through the toolkit
 * backend, then set a property or send a message on it. Per-instance state is a
 * widget-to-tracking-area map, a window-to-titlebar-view map, a list of panel-level windows that
 * follow application activation, and a one-second cache of whether the app is frontmost. Most text
 * literals pass through Decode before use. The constructor must run for the activation handlers to
 * be attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using AppKit;
using CoreGraphics;
using Foundation;
using Xwt;
using WelreLio;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Linq;
using ObjCRuntime;
using Xwt.Drawing;
using System.Net.NetworkInformation;
using ImageIO;
using CoreImage;
using Xwt.Mac;
using Xwt.Backends;
using System.Net;
using System.Reflection;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using MobileCoreServices;

namespace LorroTo
{
	/// <summary>
	/// Every native lookup casts Xwt backends to the Mac backend types, so these methods work only
	/// while the Xwt Mac engine is the current toolkit.
	/// </summary>
	internal sealed class MacDesktopUtilities : WelreLio.___x__xx_xx____x___x_xx_.INativeDesktopUtilities
	{
		/// <summary>
		/// Shared by all instances; its category name is decoded once, when the type is
		/// initialized.
		/// </summary>
		private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger logger =
WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089£\u0094\u009F*FsznFZ\\J&\u000E4+4\u0012\u0002\u0004.öàüþêÌÉÀ"
, "\u00A0c³þ\u0094"));

		/// <summary>
		/// Created on the first symbolic-link request and reused for later ones.
		/// </summary>
		private NSFileManager fileManager;


		/// <summary>
		/// Direct objc_msgSend binding for a receiver, a selector and three pointer arguments with
		/// no return value.
		/// </summary>
		[DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
		public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

		/// <summary>
		/// Returns a CGImageRef owned by the caller, or IntPtr.Zero; the screenshot method takes
		/// ownership of it so that disposing the managed wrapper releases it.
		/// </summary>
		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
		private static extern IntPtr CGDisplayCreateImageForRect(uint displayId, CGRect rect);


		/// <summary>
		/// Holds one tracking area per widget, so a repeated install can remove the previous area
		/// from the view before adding a new one.
		/// </summary>
		private readonly Dictionary<Widget, NSTrackingArea> trackingAreas = new Dictionary<Widget, NSTrackingArea>();
		/// <summary>
		/// Holds at most one overlay titlebar view per native window; the key's presence stops
		/// resize-driven reinstalls from adding a second overlay.
		/// </summary>
		private readonly Dictionary<NSWindow, NSView> titlebarViews = new Dictionary<NSWindow, NSView>();


		/// <summary>
		/// Cache for the frontmost-application check. It starts as true, so queries within the
		/// first second after construction report active without asking the workspace.
		/// </summary>
		private DateTime lastActiveCheck = DateTime.UtcNow;
		private bool isActiveCached = true;
		/// <summary>
		/// Binding that reports whether a CoreGraphics display ID is the main display.
		/// </summary>
		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
		private static extern bool CGDisplayIsMain(uint displayId);

		/// <summary>
		/// Windows raised to panel level by the non-blocking modal method. They are removed on
		/// WillClose and hidden or shown as the application deactivates or activates.
		/// </summary>
		private List<NSWindow> modalWindows = new List<NSWindow>();

		/// <summary>
		/// Subscribes to the application-wide activation events, whose handlers walk modalWindows.
		/// </summary>
		public MacDesktopUtilities()
		{
			Application.Activated += OnApplicationActivated;
			Application.Deactivated += OnApplicationDeactivated;
		}

		public static void _xx_xx___xxxx_xx_____x()
		{
			NSMutableDictionary x = new NSMutableDictionary();
			x.LowlevelSetObject(IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Constant answer on this platform.
		/// </summary>
		public bool _xx__x_xxxx_xxxxx____xx()
		{
			return false;
		}

		public bool ____x___x__xx__x_xx_xxxx()
		{
			// True only when the user-defaults string equals the decoded constant. A missing key
			// makes StringForKey return null, which compares unequal.
			return (NSUserDefaults.StandardUserDefaults.StringForKey(Decode("", "")) == Decode("", "\u0086\u000cd^7*óa»F°\u009b_"));
		}

		public bool _x_x___x__x__x___xxxxxxx()
		{
			// The patch component is 0, so any 10.14.x release or later passes.
			return IsOsAtLeast(10, 14);
		}

		/// <summary>
		/// The helper process is started first; only then is the shutdown call queued on the
		/// application thread, with the caller's restart flag passed through as the second
		/// argument.
		/// </summary>
		public bool __xx____xxx_x____x_xx__(bool restart)
		{
			if (RelaunchApplication())
			{
				Application.ExecuteOnApplicationThread(() =>
				{
					WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__._xx_xx_____x_x__x_xx__(true, restart, true, true, false);
				}, true);
				return true;
			}
			return false;
		}

		private bool RelaunchApplication()
		{
			string path = Assembly.GetEntryAssembly().Location;
			// Keeps the path up to four characters past the start of the decoded marker; for a
			// marker found at index 20 the path keeps 24 characters. If the marker is absent,
			// IndexOf returns -1 and only the first three characters remain.
			int dirIndex = path.IndexOf(Decode("Z\u001aòù¿", "")) + 4;
			path = path.Substring(0, dirIndex);
			// The current process ID and the truncated path are inserted into the decoded argument
			// template together with a value from another type.
			string arguments = string.Format(Decode("\u001c>|.xAEB\u0017\u000fãø²ØÃÓÇÚÒþ\u0098´««\u0087\u009f\u0080ÛSx~{zU^}_\u007f2a*~$\u001c\u0003\u0016èëîâôËÅâØ´¯ó÷§Ñ\u0097Ó", "")
, ___x___x______x__x_x_xx_.__xxx_x_x____x_x____x__x, Process.GetCurrentProcess().Id, path);
			// UseShellExecute is false, so the decoded executable runs directly. The returned
			// Process is not kept and the child is not awaited.
			var startInfo = new ProcessStartInfo(Decode("úìÆÄ", "¥¾}³ø\u0082m"), arguments)
			{
				UseShellExecute = false
			};
			Process.Start(startInfo);
			return true;
		}

		private static bool IsOsAtLeast(int major, int minor)
		{
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}

		/// <summary>
		/// XOR with a key that changes by position. The key is the sum of the first four salt
		/// characters; later salt characters are ignored. Each character is XORed with (key + i*7)
		/// % 255, so with key 100 the character at index 2 uses 114. Because XOR undoes itself,
		/// applying the same salt twice returns the input.
		/// </summary>
		private static string Decode(string value, string salt)
		{
			// The sum is computed as an int and then cast to char, so only its low 16 bits are
			// kept.
			char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
			var chars = value.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}

			return new string(chars);
		}

		public string _xxxx__x___xx_____xxxx()
		{
			return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
		}

		public string _x_xx_x____xxxx____xx___()
		{
			// Picks the first interface whose name equals the decoded name.
			// PhysicalAddress.ToString renders the address as uppercase hex with no separators.
			var firstNetworkInterface = NetworkInterface.GetAllNetworkInterfaces().Where(networkInterface => networkInterface.Name == Decode("\u001aè½", "")).FirstOrDefault();
			if (firstNetworkInterface == null)
			{
				// Fallback used when no such interface exists. An empty result is treated as
				// failure and raises an exception instead of returning an empty ID.
				string id = _x___x___x____xxxxxxxxx.___x_xx_xx____x_x_x__xxx();
				if (id == "")
				{
					throw new Exception(Decode("\u000f\u000f\t\r\u001a\u0018¤ÿý¹ÅÔÚÔÞ¯£¢°ÿ\u008b\u008c\u0097\u0093jdt8lOJZZ6<\"2", "\u0016<J½é3N"));
				}

				return id;
			}

			return firstNetworkInterface.GetPhysicalAddress().ToString();
		}

		public bool _x________x__x_xx__xx___(IntPtr handle)
		{
			throw new NotImplementedException(Decode("¸\u009a\u0095fitklG_M\u001b6&p\"-\0L$\u0013ï»½¶ÜôâÁ\u0099¯©î\u0098½\u0080Ê¾« _", "\u00ADX}jôn\u001e"));
		}

		public bool _xx_xxx__xxxxx_x_xx_x_x()
		{
			throw new NotImplementedException(Decode(
"Z\u007fF\u000c@R.=#2}\n\u0004\u0006Yîâëñ¼×ÂØË\u009f\u0087\u009d\u009dûÏÄÐ\u00a0\u0097hi{lQ\u0004CG[&%53\u0002H\r\u0003\u001a¤íûá",
 "ÀÙØ£S\u0002ë\u0082\u00A0\u001A{½@]Æ"));
		}

		/// <summary>
		/// Throws InvalidCastException for widgets whose backend is not a ViewBackend.
		/// </summary>
		private NSView GetNativeView(Widget widget)
		{
			return ((ViewBackend) Toolkit.GetBackend(widget)).Widget;
		}

		/// <summary>
		/// Replaces rather than adds, so calling this repeatedly on one widget leaves exactly one
		/// tracking area on its view. The null assignment is overwritten a few lines later.
		/// </summary>
		public void __xx_xx___xx_xxxxx_x__(Widget widget)
		{
			var view = GetNativeView(widget);
			bool hasTrackingArea = trackingAreas.ContainsKey(widget);
			if (hasTrackingArea)
			{
				view.RemoveTrackingArea(trackingAreas[widget]);
				trackingAreas[widget] = null;
			}

			var trackingArea = AddTrackingArea(view);
			trackingAreas[widget] = trackingArea;
		}

		/// <summary>
		/// Runs a decoded external command on filePath and polls it every 20 ms until it exits or
		/// the accumulated delay exceeds timeout. With timeout 100 the process is killed after the
		/// sixth wait (120 &gt; 100). totalDelay counts only the delays, not the real elapsed time.
		/// Success is judged solely by whether the expected output file exists afterwards: its path
		/// is returned, otherwise null.
		/// </summary>
		public async Task<string> __x___x___x__xx__xx__(string filePath, int size, long timeout)
		{
			string targetFile = null;

			// Output folder comes from a helper and is created if missing; CreateDirectory does
			// nothing when it already exists.
			var folder = WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x(Decode("\u008aplf~{R_", "Éø~¹üð\u0005\u000BTô"));
			Directory.CreateDirectory(folder);
			// Arguments are built by plain concatenation of decoded pieces with the file path, the
			// size and the folder.
			string swiftArguments = Decode("Ã\u0081Ü&", "G\u0002®ö\u0011<") + filePath + Decode("°¹\u008DÔ\u008E", "\u000B^ì<ü\u0017") + size.ToString() + Decode("ÃÇ\u009EØ\"", "º¥á¡Ã") + folder + Decode("a", "");

			var process = Process.Start(Decode("ÒÆÜÙÑ§ª±", "\u0092=|W7Æ\u00881"), swiftArguments);
			long totalDelay = 0;
			while (!process.HasExited)
			{
				await Task.Delay(20);
				totalDelay += 20;

				if (totalDelay > timeout)
				{
					process.Kill();
					break;
				}
			}

			// Logs the accumulated delay, which is 0 when the process had already exited before
			// the first poll.
			logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("Af}gr@XV^a\u000F*\"\u0014\t\n\u0015\u001cÐõëãõÆÝ\u0091ÑÑæ", "") + totalDelay.ToString()
, new object[] { }), 189);

			process.Close();



			// Expected output name is the input's file name plus a decoded suffix, placed in the
			// output folder; a killed or failed run simply leaves this file absent.
			targetFile = Path.Combine(folder, Path.GetFileName(filePath) + Decode("\u0002CT&", ""));
			bool fileExists = File.Exists(targetFile);
			if (fileExists) return targetFile;
			return null;
		}

		/// <summary>
		/// Runs a decoded command synchronously and turns its standard output into an enum result,
		/// which stays at the default when nothing parses.
		/// </summary>
		public WelreLio.___x__xx_xx____x___x_xx_._x_xxxx__x__xxxx____x _xxx____x____xx____xx___()
		{
			logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", ""), new object[] { }), 204);
			WelreLio.___x__xx_xx____x___x_xx_._x_xxxx__x__xxxx____x result = default(WelreLio.___x__xx_xx____x___x_xx_._x_xxxx__x__xxxx____x);
			string swiftArguments = Decode("%;\u0004\u0008SXÀøÿúø\u0084ìÞÖ¢¦¢õ\u0098\u008c\u0087\u0090\u0091n%.TlSFTy\\2$;5-\u00074\u0018\u000BçàöÙÍÁÌÝ", "");

			var process = new Process();
			process.StartInfo = new ProcessStartInfo
			{
				Arguments = swiftArguments,
				FileName = Decode("", "Â^¡\u00933]W"),
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			// Runs on a thread-pool thread for each output line. e.Data is null at end of stream,
			// which the emptiness check skips.
			process.OutputDataReceived += (sender, e) =>
			{
				logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "S³[¼q\u0082D0\u0012") + e.Data, new object[] { }), 214);
				if (!string.IsNullOrEmpty(e.Data))
				{
					// Every non-empty line overwrites result. TryParse sets the default value on
					// failure, so the outputs "A" then "junk" end with the default, not A.
					Enum.TryParse(e.Data, out result);

					logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("\u009a\u00a0¨¦»@(]snQGF\u0003`", "Ê.þå(\u008F6\u009Fç") + $"{result}"
, new object[] { }), 217);
				}
			};
			logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("¥\u00ad³£¼G-DiMJUDM\u007flt", "!Ý\u008FT\u0089,ê") + swiftArguments + Decode("", "Ò=êK"
), new object[] { }), 220);
			process.Start();
			process.BeginOutputReadLine();
			// With asynchronous output redirection, the parameterless WaitForExit also waits for
			// the output stream to end, so every line has been handled before result is returned.
			// The calling thread blocks until then.
			process.WaitForExit();

			logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("´¾A]RV>cE]S2 *2sD9\u0017\nõëú¯¼", "î$0°ìºW\u0008") + $"{result}", new object[] { }), 224);
			return result;
		}

		/// <summary>
		/// With InVisibleRect, AppKit ignores the given rectangle and follows the view's visible
		/// rect, so resizing needs no update. Events reach the view only while the application is
		/// active.
		/// </summary>
		private NSTrackingArea AddTrackingArea(NSView view)
		{
			var trackingArea = new NSTrackingArea(view.Bounds, NSTrackingAreaOptions.InVisibleRect | NSTrackingAreaOptions.ActiveInActiveApp | NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved, view, null);
			view.AddTrackingArea(trackingArea);
			return trackingArea;
		}

		/// <summary>
		/// The cast throws if the engine returns anything other than an NSWindow.
		/// </summary>
		private NSWindow GetNativeWindow(Window window)
		{
			return (NSWindow)Toolkit.CurrentEngine.GetNativeWindow(window);
		}

		public void _xxxx___x_xxx_x__x_x__xx(Window window)
		{
			// Zoom toggles between the standard frame and the user's last frame.
			GetNativeWindow(window).Zoom(null);
		}

		public void ___x_x___xxxx__x___x_x_(Window window)
		{
			GetNativeWindow(window).Miniaturize(null);
		}

		public void _x___xx__xx___x__xxx_x(Window window)
		{
			GetNativeWindow(window).Deminiaturize(null);
		}

		public bool ____x___x_____xxx_x__x_(Window window)
		{
			// A null window reports not minimized instead of throwing.
			if (window == null)
				return false;

			bool isMinimized = GetNativeWindow(window).IsMiniaturized;
			return isMinimized;
		}

		public Xwt.Point __xx_x_xx_xxx_xxx__xx_x(Widget widget)
		{
			var view = GetNativeView(widget);
			return new Xwt.Point(Util.WidgetX(view), Util.WidgetY(view));
		}

		public void _x_xxxx_xx_xx_xx__x_x_(Widget widget, bool value)
		{
			SetMovable(widget, value, false);
		}

		/// <summary>
		/// Enabling walks up the parent chain, marking every ancestor's backend as able to move the
		/// window. Window-level movability is set only at the first level, where fromChild is
		/// false. Disabling changes only this widget; ancestors keep their setting.
		/// </summary>
		private void SetMovable(Widget widget, bool movable, bool fromChild)
		{
			var view = GetNativeView(widget);

			if (!fromChild && movable)
			{
				var window = view.Window;
				if (window != null)
				{
					window.MovableByWindowBackground = true;
					window.IsMovable = true;
				}
			}


			((ViewBackend) widget.GetBackend()).MouseDownCanMoveWindow = movable;

			// The recursion stops at the root, where Parent is null.
			if (movable)
			{
				var parent = widget.Parent;
				if (parent != null)
				{
					SetMovable(parent, movable, true);
				}
			}
		}

		public void _xxx__xxxxxxx_x________x(Widget widget, bool value)
		{
			var view = GetNativeView(widget);
			// Turns layer backing for the view on or off.
			view.WantsLayer = value;
		}

		public void _xx__x_xx_xx___x_xx_x_(Widget widget, float radius)
		{
			var view = GetNativeView(widget);
			// Layer backing must be on before Layer is touched, otherwise Layer may be null.
			if (!view.WantsLayer)
				view.WantsLayer = true;
			view.Layer.CornerRadius = radius;
		}

		/// <summary>
		/// Converts the view's bounds to a top-left-origin screen rectangle. It returns
		/// Rectangle.Zero when the view is not in a window.
		/// </summary>
		public Rectangle _xxx___x_xxxx____xxxx(Widget widget)
		{
			var view = GetNativeView(widget);
			if (view.Window == null)
			{
				return Rectangle.Zero;
			}

			var windowFrame = view.Window.Frame;
			var windowRect = new Rectangle(windowFrame.X, windowFrame.Y, windowFrame.Width, windowFrame.Height);
			// Flips the Cocoa bottom-left window frame into top-left coordinates using the primary
			// screen. With screen height 900, top 0, window Y 100 and height 400, the flipped top
			// is 900 - 100 - 400 = 400.
			var flippedWindowRect = new Rectangle(windowRect.X, Desktop.PrimaryScreen.Bounds.Height + Desktop.PrimaryScreen.Bounds.Top - windowRect.Y - windowRect.Height, windowRect.Width, windowRect.Height);
			var rectInWindow = view.ConvertRectToView(view.Bounds, null);
			var rectOnScreen = view.Window.ConvertRectToScreen(rectInWindow);
			// Measures down from the window's flipped bottom. Continuing the example, the bottom
			// is 800; a view at Y 50 with height 100 gives 800 - 50 - 100 = 650. X comes from the
			// screen conversion and the size from the view's frame.
			double top = flippedWindowRect.Bottom - rectInWindow.Y - rectInWindow.Height;

			return new Rectangle(rectOnScreen.X, top, view.Frame.Width, view.Frame.Height);
		}

		/// <summary>
		/// Shifts the point by the primary screen's top-left corner, moving it from
		/// primary-screen-relative to desktop coordinates.
		/// </summary>
		public Point _________xxx___x_xx_x(Point point)
		{
			point.Y = point.Y + Desktop.PrimaryScreen.Bounds.Top;
			point.X = point.X + Desktop.PrimaryScreen.Bounds.Left;
			return point;
		}

		public bool __xxxxxx_xx_xx_x_x_x___x(Widget widget)
		{
			return true;
		}

		public Point ____xx__x__x__xx_xx_x_x(Widget widget)
		{
			// Shares the flipping rules and the Rectangle.Zero case of the screen-rectangle
			// method.
			return _xxx___x_xxxx____xxxx(widget).Location;
		}

		public Rectangle _xx___x___x__xxx___xx__(Widget widget)
		{
			var w = GetNativeView(widget);
			return new Rectangle(Util.WidgetX(w), Util.WidgetY(w), widget.Size.Width, widget.Size.Height);
		}

		public Point _xx___xxx_xx____x_x____(Widget widget, Point point)
		{
			// Mirrors Y against the parent window's height: with height 600, Y 100 becomes 500.
			point.Y = widget.ParentWindow.Size.Height - point.Y;
			return point;
		}

		public void _xx_x_____xx_x__xxx__xxx(Window window)
		{
			GetNativeWindow(window).AcceptsMouseMovedEvents = true;
		}

		public void _x_xxx__xxxx_x_xx__xx_x(Window window)
		{
			// Both steps are needed for see-through windows: a clear background alone still draws
			// as opaque.
			var win = GetNativeWindow(window);
			win.BackgroundColor = NSColor.Clear;
			win.IsOpaque = false;
		}

		/// <summary>
		/// Sets the content, makes the titlebar transparent and lets the content extend beneath it,
		/// then installs the overlay titlebar view. The install runs again on every DidResize; the
		/// dictionary check in InstallTitlebarView stops a second overlay from being added.
		/// </summary>
		public void __xx___x__xxxx__x_x__xx(Window window, Widget content, int offsetX, int offsetY, Func<WelreLio.___x__xx_xx____x___x_xx_.__xx_xx_x_xx___x___x___, double, double, PointerButton, bool> mouseHandler, Func<Rectangle> titlebarBounds)
		{
			window.Content = content;
			var nativeWindow = GetNativeWindow(window);
			nativeWindow.TitlebarAppearsTransparent = true;
			nativeWindow.StyleMask |= NSWindowStyle.FullSizeContentView;
			InstallTitlebarView(nativeWindow, offsetX, offsetY, mouseHandler, titlebarBounds);
			nativeWindow.DidResize += (sender, e) =>
			{
				InstallTitlebarView(nativeWindow, offsetX, offsetY, mouseHandler, titlebarBounds);
			};
		}

		public void __x_xxx__xx_x__xxxxx__x(Window window, Func<Rectangle> titlebarBounds)
		{
			UpdateTitlebarView(GetNativeWindow(window), titlebarBounds);
		}


		/// <summary>
		/// Does nothing until InstallTitlebarView has registered an overlay for the window. Only X
		/// and width come from the callback; Y is fixed at 0 and height at 16.
		/// </summary>
		private void UpdateTitlebarView(NSWindow window, Func<Rectangle> titlebarBounds)
		{
			if (titlebarViews.ContainsKey(window))
			{
				var bounds = titlebarBounds();
				titlebarViews[window].Frame = new CGRect(bounds.X, 0f, bounds.Width, 16f);
			}
		}

		/// <summary>
		/// Searches the subtree under the content view's superview breadth-first, four levels deep
		/// (levels 0 to 3), for views whose description and type name match decoded values. Each
		/// match is shifted by offsetX and, through subtracting Y, by offsetY, and its children are
		/// not searched further. The first match also receives the overlay view as a sibling.
		/// </summary>
		private void InstallTitlebarView(NSWindow window, int offsetX, int offsetY, Func<WelreLio.___x__xx_xx____x___x_xx_.__xx_xx_x_xx___x___x___, double, double, PointerButton, bool> mouseHandler, Func<Rectangle> titlebarBounds)
		{
			var contentViewSuperview = window.ContentView.Superview;
			var currentViews = new List<NSView>();
			var nextSubViews = new List<NSView>();

			int windowLevel = 0;
			int maxWindowLevel = 4;

			nextSubViews.Add(contentViewSuperview);

			while (windowLevel < maxWindowLevel)
			{
				// currentViews is emptied at the end of each pass, so each level holds exactly the
				// children gathered in the previous one.
				currentViews.AddRange(nextSubViews);
				nextSubViews.Clear();

				foreach (var subView in currentViews)
				{
					if (subView != null)
					{
						if (subView.ToString().StartsWith(Decode("É£JXFqEJK", "Ð´\u0080ïvæ"), StringComparison.InvariantCulture) && subView.GetType().ToString() == Decode("", ""))
						{
							var frame = subView.Frame;
							frame.X += offsetX;
							frame.Y -= offsetY;
							subView.Frame = frame;

							if (!titlebarViews.ContainsKey(window))
							{
								titlebarViews[window] = new ___x__xx___x_x_x_x___xx(mouseHandler);
								subView.Superview.AddSubview(titlebarViews[window]);
							}
						}
						else
						{
							foreach (var child in subView.Subviews)
								nextSubViews.Add(child);
						}
					}
				}

				++windowLevel;
				currentViews.Clear();
			}

			UpdateTitlebarView(window, titlebarBounds);
		}

		public void ______xxxxx_x_xxxx____xx(Window window)
		{
			var nativeWindow = GetNativeWindow(window);
			// Caps the window's backing depth at 24-bit RGB. The appearance is then chosen between
			// vibrant dark and vibrant light by a shared flag.
			nativeWindow.DepthLimit = NSWindowDepth.TwentyfourBitRgb;

			if (WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x)
				nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
			else
				nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
		}

		/// <summary>
		/// Attaches the child above the owner's native window. If the owner is not in a window,
		/// nothing happens and the child stays unattached.
		/// </summary>
		public void _x__xx____xx__x______xxx(Window childWindow, Widget ownerWidget)
		{
			var parentWindow = GetNativeView(ownerWidget).Window;

			if (parentWindow != null)
			{
				// Opacity is zeroed around AddChildWindow and then set to 1, so any earlier
				// opacity value is not restored.
				childWindow.Opacity = 0;

				var nativeChild = GetNativeWindow(childWindow);
				parentWindow.AddChildWindow(nativeChild, NSWindowOrderingMode.Above);

				childWindow.Opacity = 1;
			}
		}

		public void _x_____xxxxx_xxx_x_x___(Window childWindow, Widget ownerWidget)
		{
			var win = GetNativeWindow(childWindow);
			var parentWindow = GetNativeView(ownerWidget).Window;
			// Orders the child below its parent, unlike the method above.
			parentWindow.AddChildWindow(win, NSWindowOrderingMode.Below);
		}

		public void _xxxx__xx_xx_x__x_xx_x_()
		{
			// Calls through a static only when it is non-null; otherwise this is a no-op.
			if (WelreLio.___x__xx_xx____x___x_xx_.__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null)
			{
				((WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._xx__xxxx__xxx_x_xxx___)WelreLio.___x__xx_xx____x___x_xx_.__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._x_x_xxx_x___xx___xx_x__).
				_x__xxxxxxxx___xx_x_();
			}
		}

		public void _______x_xxxxxx__xx__x(Window window, bool hasShadow)
		{
			GetNativeWindow(window).HasShadow = hasShadow;
		}

		public void __xxxxx_xx__x__x________(Window window)
		{
			GetNativeWindow(window).HasShadow = false;
		}

		public void _x__x_x__x____xxx_x___(TextEntry textEntry, Color color)
		{
			var backend = (TextEntryBackend) Toolkit.GetBackend(textEntry);
			// The caret belongs to the shared field editor that the cell uses for this view, not
			// to the text field itself, so the colour is set on that NSTextView.
			var fieldEditor = ((NSTextFieldCell) backend.Widget.Cell).FieldEditorForView(backend.ViewObject.View);
			((NSTextView) fieldEditor).InsertionPointColor = NSColor.FromRgba((nfloat) color.Red, (nfloat) color.Green, (nfloat) color.Blue, (nfloat) color.Alpha);
		}

		public bool _x_xx__xx_x_x_xx__xxx__(Window window)
		{
			var w = GetNativeWindow(window);
			bool isKeyWindow = w.IsKeyWindow;
			return isKeyWindow;
		}

		/// <summary>
		/// Re-queries the workspace at most once per second. After construction, calls at 0.5 s
		/// return the cached value; a call at 1.2 s refreshes it and restarts the interval.
		/// </summary>
		public bool __x___x_x__xxx_x_xx__x_x()
		{
			DateTime regTime = DateTime.UtcNow;
			if ((regTime.Subtract(lastActiveCheck).TotalSeconds > 1))
			{
				isActiveCached = IsFrontmostApplication();
				lastActiveCheck = regTime;
			}
			return isActiveCached;
		}

		/// <summary>
		/// Compares bundle identifiers. A missing frontmost application or identifier, or any
		/// exception, counts as not frontmost.
		/// </summary>
		private bool IsFrontmostApplication()
		{
			if (NSWorkspace.SharedWorkspace.FrontmostApplication == null || NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
			{
				return false;
			}

			try
			{
				var currentBundleId = NSRunningApplication.CurrentApplication.BundleIdentifier;
				bool isFrontmost = NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(currentBundleId);
				return isFrontmost;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___ __xxxx_x____xx_x___x_xxx(string path)
		{
			// A path that is neither a file nor a directory gives the not-found result without
			// touching the workspace.
			if (!File.Exists(path) && !Directory.Exists(path))
			{
				return WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___.______x_x_xxxx___x_x__xx;
			}

			try
			{
				var bSuccess = NSWorkspace.SharedWorkspace.OpenFile(path);
				if (!bSuccess)
				{
					// Retries with a decoded application name. The retry's result is not checked,
					// so success is reported whenever no exception is thrown.
					NSWorkspace.SharedWorkspace.OpenFile(path, Decode("", ""));
				}

				return WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___.__x_xx_xx___xxx_x_xx__x;
			}
			catch (Exception x)
			{
				logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "Ü»ª\u0015Ó6E\u007F}L¦") + path + Decode("ëÿù", "") + $"{x}"
, new object[] { }), 540);

				return WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___.__xx____x___xxxx_x_xx_;
			}
		}

		public void _x___x__x_xx__x___x_____(string path)
		{
			// Passing the same path as root asks the workspace to reveal the item in a viewer
			// rooted at that path.
			NSWorkspace.SharedWorkspace.SelectFile(path, path);
		}

		public WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___ ___x_xx_x____xxxxx_x_x_x(string target)
		{
			try
			{
				// ArgumentList passes the trimmed target as a single argument with no shell
				// parsing. Success means only that the process started.
				Process.Start(new ProcessStartInfo(Decode("", "ÉmñÂWþ\u0087z>:")) { ArgumentList = { target.Trim() } });
				return WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___.__x_xx_xx___xxx_x_xx__x;
			}
			catch (Exception x)
			{
				logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("þºªµ§ª\u008C\u0083\u009DÚmyuywKK\u0013O3$o", "(ñ\u00A0\u00014X;") + target + Decode("\u001CPAXAX'\"tu", "uj\u008D¨ò]ÂV\u0007o") + x.Message, new object[] { }), 555);
				return WelreLio.___x__xx_xx____x___x_xx_._x_xx_x_x_x__x__x___x___.__xx____x___xxxx_x_xx_;
			}
		}

		/// <summary>
		/// Places a native view inside an empty VBox's native view with width and height
		/// autoresizing, so it follows the box's size while Xwt handles layout.
		/// </summary>
		private Widget WrapNativeView(NSView nativeView)
		{
			var box = new VBox();
			var boxView = (NSView) Toolkit.CurrentEngine.GetNativeWidget(box);
			nativeView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			boxView.AddSubview(nativeView);
			return box;
		}

		public Widget __xxxxxx_xxxxx_____x_x_(string path, int size)
		{
			var image = NSWorkspace.SharedWorkspace.IconForFile(path);
			// Sizes the icon image square before display, and the wrapping box requests the same
			// square size.
			image.Size = new CGSize(size, size);
			NSImageView imageView = new NSImageView();
			imageView.Image = image;

			var box = WrapNativeView(imageView);
			box.WidthRequest = box.HeightRequest = size;

			return box;
		}

		public Image __xxxx___xxx___x_xx___x(string path, int? size)
		{
			try
			{
				var nativeImage = NSWorkspace.SharedWorkspace.IconForFile(path);

				// With a size, the icon is fitted inside a size-by-size box and the temporary full
				// image is disposed. Without one, the icon keeps its native size. Failures are
				// logged and return null.
				if (size != null)
				{
					using (var tmp = Image.FromNativeImage(nativeImage))
						return tmp.WithBoxSize(size.Value);
				}

				return Image.FromNativeImage(nativeImage);
			}
			catch (Exception ex)
			{
				logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(ex.Message + Decode("^", "\u000CÉó\u008Aþ") + ex.StackTrace
, new object[] { }), 589);
				return null;
			}
		}

		/// <summary>
		/// Inverts colours by going NSImage to TIFF to CIImage, through CIColorInvert, then back to
		/// a CGImage-backed NSImage of the same size. It requires an NSImage backend; otherwise img
		/// is null.
		/// </summary>
		public Image __x_x__xx__x_x_xx___x__(Image image)
		{
			var img = image.GetBackend() as NSImage;
			var ciInput = CIImage.FromData(img.AsTiff());
			var ciFilter = new CIColorInvert()
			{
				InputImage = ciInput
			};
			var ciRep = new NSCIImageRep(ciFilter.OutputImage);
			var nsImage = new NSImage(ciRep.CGImage, img.Size);

			ciInput.Dispose();
			ciFilter.Dispose();
			ciRep.Dispose();

			// Intermediate Core Image objects are disposed before this point; the result keeps the
			// input's logical size.
			return Image.FromNativeImage(nsImage).WithSize(image.Size);
		}

		public Image _xxx__x_x___x__xxx(SKBitmap bitmap)
		{
			return Image.FromNativeImage(bitmap.ToNSImage());
		}

		public void __x_x_xxxxx___xx_x_x___(Window window)
		{
			// Toggles between full screen and windowed.
			GetNativeWindow(window).
			ToggleFullScreen(null);
		}

		public void __xxxx_xx_xx__x___xx__xx(Widget widget)
		{
		}

		public void ____xx_x_x___xx_xx_x_x_x(Widget widget)
		{
		}

		public WelreLio.___x__xx_xx____x___x_xx_.IStageView _x_xxxx_xx_x___x_xxx_x(WelreLio._xx__xx__xxxx_xxxxx_xxx_.IStageController controller)
		{
			// A shared flag chooses between two stage-view implementations, and both receive the
			// same controller.
			if (WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x)
			{
				return new __x__x__xxxx_xxx_xxx_x(controller);
			}

			return new _x_x_x_x___xxxx_xx_x_x_x(controller);
		}

		public WelreLio.___x__xx_xx____x___x_xx_.IAttachmentWebView _xxx_x___x_x_xxx__xx__x(WelreLio.___x__xx_xx____x___x_xx_.____x__xx___xxxxx_x_x__ kind, Action<string> callback)
		{
			// Only the one matching kind gets the first implementation; every other kind falls to
			// the second.
			if (kind == WelreLio.___x__xx_xx____x___x_xx_.____x__xx___xxxxx_x_x__.___x__xx_xx___x_xx____x)
			{
				return new _xxx_x_xxx___x__x___x_x(kind, callback);
			}

			return new _x_xxx___________x____(kind, callback);
		}

		public string[] __x__xx_x__xx__xx_x_()
		{
			return (string[])WelreLio.___x__xx_xx____x___x_xx_._x__x___xxxxxx__x_xxxxxx.__xxx_x__xx__x_x_xx_xx(Xwt.TransferDataType.Uri);
		}

		public void _xx__xxxxxx___x_____x__(string path)
		{
			// Clears the pasteboard before declaring the filenames type, so only this one-path
			// list remains on it.
			var dataString = NSArray.FromNSObjects(new NSObject[] { new NSString(path) });
			var pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents();
			pasteboard.DeclareTypes(new string[] { NSPasteboard.NSFilenamesType }, null);
			pasteboard.SetPropertyListForType(dataString, NSPasteboard.NSFilenamesType);
		}

		/// <summary>
		/// Chooses one of three formats. A single item of the marked kind becomes plain text. A
		/// list with no items of that kind becomes a filenames list. A mixed list, such as one
		/// marked item and one other, is serialized whole into the app's own pasteboard type. An
		/// empty list takes the filenames branch and writes an empty array.
		/// </summary>
		public void __xx__x__x_x_x_x___x_x(List<WelreLio._xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx> items)
		{
			var pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents();

			if (items.Count == 1 && items[0].___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x________xx___x_xx_)
			{
				pasteboard.SetStringForType(items[0].__xxx_xxxx__x____, NSPasteboard.NSPasteboardTypeString);
				return;
			}

			if (!items.Any(item => item.___x___x_x___x____xxxxx ==
			 WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x________xx___x_xx_))
			{
				var arr = new NSObject[items.Count];
				for (int i = 0; i < arr.Length; i++)
				{
					arr[i] = new NSString(items[i]._xxxx__x__x_x_xx_x_x____);
				}

				var nsArray = NSArray.FromNSObjects(arr);
				var paths = new List<string>();

				paths.Add(NSPasteboard.NSFilenamesType);

				pasteboard.DeclareTypes(paths.ToArray(), null);
				pasteboard.SetPropertyListForType(nsArray, NSPasteboard.NSFilenamesType);
				return;
			}


			var dataTypes = new List<string>();
			dataTypes.Add(WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__.___x__x___xxx_x_xxxxxxx_);
			pasteboard.DeclareTypes(dataTypes.ToArray(), null);

			NSData data = NSData.FromArray(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_.__x___xx_x___x_________(items).__x_xxx_xxxxx_xxxxx___xx());
			pasteboard.SetDataForType(data, WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__.___x__x___xxx_x_xxxxxxx_);
		}

		public bool _____xxxxxxx_x___xxxxx_x
		{
			get
			{
				// True when the app's own pasteboard type is present, which is the precondition
				// for the read method below.
				return NSPasteboard.GeneralPasteboard.GetDataForType(WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__.___x__x___xxx_x_xxxxxxx_) != null;
			}
		}

		public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_ ___x__x_____xx_xx___()
		{
			// data is null when that type is absent, so callers should check the property above
			// first.
			var data = NSPasteboard.GeneralPasteboard.GetDataForType(WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__.___x__x___xxx_x_xxxxxxx_);

			return WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_.___xxx_x__xxxxx_xx_x_x(data.ToArray());
		}

		public double _xx__xxx__x__xxx_x_x___()
		{
			return 22;
		}

		/// <summary>
		/// A null target sends the selector along the responder chain starting at the first
		/// responder. Whether any responder handled it is not reported.
		/// </summary>
		private void SendApplicationAction(string selector)
		{
			NSApplication.SharedApplication.SendAction(new Selector(selector), null, null);
		}

		public void _x__xx_xx_x_x__x_x_x()
		{
			SendApplicationAction(Decode("+:\"g", "\u009C\u0083HßWïRocÕ"));
		}

		public void ____x_xxx__x___xx__x__x()
		{
			SendApplicationAction(Decode(",9-\u001DQ", ""));
		}

		public void _x_x_xx_____xxx___xxx_xx()
		{
			SendApplicationAction(Decode("ÀÖÍ±©é", "\u0087½K \u0002"));
		}

		public void _xx_x_xx___xxx__x_____()
		{
			SendApplicationAction(Decode("CRR /'\u001B\r\u0004U", "A\u0005\rÜhþ%\n`wÐ"));
		}

		public string[] _xxx_xxxxx_xx_xxxxx_xxx_()
		{
			return NSFontManager.SharedFontManager.AvailableFontFamilies;
		}

		public void __x__x_xxx_x___xxx_x__x_()
		{
			SendApplicationAction(Decode("UIJZ\u0006", "[æ\u007F^bªU"));
		}

		public void ____xx_x_x_xx_xx_xxx()
		{
			SendApplicationAction(Decode("¼°¸\u008CÐ", "»\u008F[(i\u008F)£{"));
		}

		public bool __xx_x_x____xx____xx__xx { get { return true; } }

		/// <summary>
		/// Reads and writes a static field on another type, so all instances share this value.
		/// </summary>
		public bool _xx_x__xxx_xxxx__xx__x__
		{
			get
			{
				return _x__xx_xx_x_xxx___x__xxx._xxx__x___xx_x_x__x___;
			}
			set
			{
				_x__xx_xx_x_xxx___x__xxx._xxx__x___xx_x_x__x___ = value;
			}
		}

		public void _x__xx_xx_x_x_x__x__x___(string text)
		{
			string query = text;
			// Replaces a decoded substring, then maps every whitespace character to a plain space
			// before encoding.
			query = query.Replace(Decode("O\u001E\u0015\rõ·", ">TúÛRu"), Decode("Ã", "7\u000C\u0084\u001C7«W"));
			query = new string(query.ToCharArray().Select(c => char.IsWhiteSpace(c) ? ' ' : c).ToArray());
			// WebUtility.UrlEncode encodes spaces as '+', which the next replacement then
			// rewrites.
			query = WebUtility.UrlEncode(query);
			query = query.Replace(Decode("\u0007", "ý¢\u0018sMè5Zß"), Decode("¢¼¥", ""));
			query = Decode("PR!=jxq", "Ì\u00ADÌìéÅ6Í\u0017ù\u0002û") + query;
			NSUrl nsurl = null;
			try
			{
				// The URL is built inside try so malformed input is logged with the query and the
				// error, and nothing is opened.
				nsurl = new NSUrl(query);
			}
			catch (Exception ex)
			{
				logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("9îýãò½ÊÄÆ\u0099£µ«´¨\u0086Ê¿«UUB5sA@T[Kf+&4\u000FI\u0003\u0003\u000Cìâôº\u0086Ó\u009FË\u009AÎ°â¤", "")
				, new object[] { query, ex.Message }), 766);
			}
			if (nsurl != null)
				NSWorkspace.SharedWorkspace.OpenUrl(nsurl);
		}

		public void ____x__x__x_xx_x__xx_x__(string filePath, string displayId, Rectangle area)
		{
			// Convert.ToUInt32 throws for a non-numeric display ID. The area is cast to float for
			// the CGRect.
			uint display = Convert.ToUInt32(displayId);
			var rect = new CGRect((float) area.X, (float) area.Y, (float) area.Width, (float) area.Height);
			var ptr = CGDisplayCreateImageForRect(display, rect);
			// A zero pointer means the capture failed; the error is logged and no file is written.
			if (ptr == IntPtr.Zero)
			{
				logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "/°ø\u0099ø"
), new object[] { }), 787);
				return;
			}
			// true transfers ownership of the returned CGImage to the wrapper, which is disposed
			// after the PNG is written.
			var image = ObjCRuntime.Runtime.GetINativeObject<CGImage>(ptr, true);
			// A destination for exactly one PNG image; Close writes the file.
			using (var destination = CGImageDestination.Create(NSUrl.FromFilename(filePath), UTType.PNG, 1))
			{
				destination.AddImage(image, (CGImageDestinationOptions) null);
				destination.Close();
			}
			image.Dispose();
		}

		public void _x__x__x_xx___x_xx_____x(string text)
		{
			NSDictionary errorInfo;
			// Builds the script from decoded pieces around the escaped text and runs it. errorInfo
			// is not inspected, so script errors are not reported.
			new NSAppleScript(Decode("", "à\u0090\\\u0083Á/P|k¨")
				+ EscapeAppleScriptString(text) + Decode("I[Yáô®ôðÊËÂ\u0098µ", "")
				+ Decode("çÿÍÄ\u008F×Í´§»º\u0081\u0093\u0087\u009A\u0092$)TpNCKG\u001Ec>>x0\u0016\u0008\u001A[ëçöøìÈÍÇÓ®¦ï¡´\u008A\u008F\u009D\u008E!gi6|bB^\\`M", "")
				+ Decode("", "P\u009D=~ñ")).
ExecuteAndReturnError(out errorInfo);
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped: a"b\c becomes a\"b\\c. In the other
		/// order the backslash added before each quote would be doubled too.
		/// </summary>
		private static string EscapeAppleScriptString(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		public void _____x__x____x___xxxxx__(Window window, Window owner)
		{
			// RunModalForWindow blocks until StopModal is called.
			Toolkit.CurrentEngine.InvokePlatformCode(() =>
			{
				window.Show();
				NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(window));
			});
		}

		public void __x____x____xx_xx___xx_(Window window)
		{
			// Ends the current modal session whatever window is passed.
			NSApplication.SharedApplication.StopModal();
		}

		/// <summary>
		/// Non-blocking alternative to the modal run: the window is shown at panel level and
		/// tracked until it closes.
		/// </summary>
		public void ____xxxx_xx__x_xxx_x_xx_(Window window, Widget owner)
		{
			window.Show();
			var nativeWindow = GetNativeWindow(window);
			nativeWindow.Level = NSWindowLevel.ModalPanel;

			modalWindows.Add(nativeWindow);
			nativeWindow.WillClose += (sender, e) =>
			{
				modalWindows.Remove(nativeWindow);
			};
		}

		/// <summary>
		/// Hides every tracked panel-level window while another application is active.
		/// </summary>
		private void OnApplicationDeactivated(object sender, EventArgs e)
		{
			foreach (var window in modalWindows)
			{
				window.IsVisible = false;
			}
		}

		/// <summary>
		/// Shows the tracked windows again once the application regains focus.
		/// </summary>
		private void OnApplicationActivated(object sender, EventArgs e)
		{
			foreach (var window in modalWindows)
			{
				window.IsVisible = true;
			}
		}

		public void __x___xxxxx_____xx_____x()
		{
			SendApplicationAction(Decode("YO . \u001f\u0012\u0008\0\u0001?ëëãùüÒÈÆë£¥µ£ª\u0080Ö", "o¯õ!7"));
		}

		public void ____xxxx_x_xx_xxx_x_xx()
		{
			// Hides this application.
			NSApplication.SharedApplication.Hide((NSObject) NSApplication.SharedApplication);
		}

		public void ___xxx__xxxx_x_x____x__()
		{
			// Hides every other application.
			NSApplication.SharedApplication.HideOtherApplications((NSObject) NSApplication.SharedApplication);
		}

		public void _xx___x_x__x_xx___xxxxxx()
		{
			// Unhides all hidden applications.
			NSApplication.SharedApplication.UnhideAllApplications((NSObject) NSApplication.SharedApplication);
		}

		public bool __xxx_x__xx_xxxx_xxxxx_()
		{
			return false;
		}

		/// <summary>
		/// Builds a closed keyboard-focus loop through the widgets in array order. Each widget
		/// becomes focusable, and its native view is swapped for a wrapper's inner view or a
		/// CustomAlignedContainer's child so focus reaches the real control.
		/// </summary>
		public void ___xxxxxx________xx_xxxx(Widget[] widgets)
		{
			var views = new NSView[widgets.Length];
			for (int i = 0; i < views.Length; i++)
			{
				widgets[i].CanGetFocus = true;
				views[i] = GetNativeView(widgets[i]);
				if (widgets[i] is WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx)
				{
					var wrapper = widgets[i] as WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx;
					views[i] = (NSView) wrapper.______xxx___x_xx__xxx__;
				}

				if (views[i] is CustomAlignedContainer)
				{
					views[i] = (views[i] as CustomAlignedContainer).Child;
				}
			}

			// For A, B and C this links A to B, B to C and C back to A. A single view links to
			// itself, and an empty array does nothing.
			for (int i = 0; i < views.Length; i++)
			{
				if (i > 0)
					views[i - 1].NextKeyView = views[i];
				if (i == views.Length - 1)
					views[i].NextKeyView = views[0];
			}
		}

		public void _x_xx_xx__x_xx_xx__x__xx(Window window, string value)
		{
		}

		public void _xx_____x_xx_xx_xxxx____(Widget widget, string value1, string value2)
		{
		}

		public void _xxx__x_xxxxxx___x___x(Menu menu, string value)
		{
		}

		public void _xxxxxx____x_x__xxx_xx(MenuItem menuItem, string value)
		{
		}

		public void __x_xxx_x_xxxxxx_(WelreLio.___x__xx_xx____x___x_xx_.__x__xxx______x_x_x_____ value)
		{
		}

		public void _xx__x__xx_x_x____x_xxxx(Window window, bool value)
		{
		}

		/// <summary>
		/// Creates the link at path pointing to destination. True means no NSError was returned.
		/// </summary>
		public bool ___xx__xx_x__x_xx_xx_xx(string path, string destination)
		{
			if (fileManager == null)
				fileManager = new NSFileManager();
			NSError error;
			fileManager.CreateSymbolicLink(path, destination, out error);
			return error == null;
		}

		public Rectangle _x___x_x____x__x___x__(Window window, bool value)
		{
			// The flag does not affect the result.
			return window.ScreenBounds;
		}

		public void _x__xxx_x__xxxxx_____x_x(Window window, Rectangle bounds)
		{
			window.ScreenBounds = bounds;
		}

		/// <summary>
		/// Creates one of two native views over the same source and returns it wrapped with
		/// external sizing. The wrapper interface is handed back through the out parameter.
		/// </summary>
		public Widget _xx__xxx_x_x__x___x(Ixlerio.____x_x___xx_x__xx____ source, bool useAlternateView, out Ixlerio.__x_x__x__x_____xx_____.IIxlerioWrapperView wrapperView)
		{
			if (!useAlternateView)
			{
				// Starts with a zero frame; the handlers below give it the widget's width and the
				// reported height.
				var nativeView = new Ixlerio.__x_xxxxx_xxxx__x____x._xx___x_x___x__xxxx__x(source, new CGRect(0, 0, 0, 0));
				nativeView._x__xxxx___x_x__x_x_x_x();
				var widget = Toolkit.CurrentEngine.WrapWidget(nativeView, NativeWidgetSizing.External);
				GetNativeView(widget).AutoresizesSubviews = false;
				widget.BoundsChanged += (sender, e) =>
				{
					// Widths are compared as integers, so fractional changes do not trigger a
					// resize.
					if ((int)((NSView)nativeView).Frame.Width != (int)widget.Size.Width)
					{
						((NSView)nativeView).SetFrameSize(new CGSize(widget.Size.Width, ((NSView)nativeView).Frame.Height));
					}
				};
				nativeView.__xx_xxxx__x_x_xx_x_x_xx += (sender, e) =>
				{
					// Content height changes drive both the Xwt height request and the native
					// frame.
					widget.HeightRequest = e.__x__xx_x_x_xxxx_x_x____;
					((NSView)nativeView).SetFrameSize(new CGSize(widget.Size.Width, e.__x__xx_x_x_xxxx_x_x____));
				};
				wrapperView = nativeView;
				return widget;
			}
			else
			{
				var alternateView = new Ixlerio.__x_xxxxx_xxxx__x____x._xxx_xx_xxxxxx_xx__xxx__(source);
				wrapperView = alternateView.______xxx_xxx_xx_xxx____;
				alternateView._xxx_______xx_x__xxxxxx_ += (sender, e) =>
				{
					// Forwards the event's value to a static handler.
					WelreLio.___x__xx_xx____x___x_xx_._x_xx_xx____x_xxx_xx_xxx.__xxx__xxxxx_xx_xxxxxx_x(e.___x__x_____xxxxx__x_x_x);
				};
				return Toolkit.CurrentEngine.WrapWidget(alternateView, NativeWidgetSizing.External);
			}
		}

		public KeyEventArgs ___xx___xx_xxxxx__x__xx_(Ixlerio.__x_x__x__x_____xx_____.__x_x__x_x_x_x_x__xx_x_x keyEvent)
		{
			// The wrapped event object must be an NSEvent for the cast to succeed.
			return KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent.__x_xx_x_x_xx__xxx___x_x);
		}

		public Widget _xx___xxxx____x_xx_xxxx_(out WelreLio.___x__xx_xx____x___x_xx_.IPdfViewer pdfViewer)
		{
			// Hands the viewer out and returns the same object wrapped with external sizing.
			pdfViewer = new _xx___xxx_xx_xxxxxx_x___();
			return Toolkit.CurrentEngine.WrapWidget(pdfViewer, NativeWidgetSizing.External);
		}

		public void __xxxxx_x__x_xx__xxx__xx(EventHandler handler)
		{
			// Passes the handler with a null second argument to a static method on another type.
			_x__xx_xx_x_xxx___x__xxx.___x__x____x____xxxxxxx_(handler, null);
		}

		public void _x_x_x__x_x_xxxxx___x_(EventHandler handler)
		{
			// Same call shape as the method above, with a different static method.
			_x__xx_xx_x_xxx___x__xxx._xx___x__xx__xx_xxxxxx(handler, null);
		}

		public Widget ___x__xx_x_xx_xx_xxx(out WelreLio.___x__xx_xx____x___x_xx_.IMediaPlayer mediaPlayer)
		{
			// Hands the player out and returns the same object wrapped with external sizing.
			mediaPlayer = new _x_xx_x__xxx__xx_____();

			return Toolkit.CurrentEngine.WrapWidget(mediaPlayer, NativeWidgetSizing.External);
		}

		public bool ______xx__x_x_x_xx__x_x_(string extension)
		{
			// Looks the extension up in a static collection of the media player type.
			return _x_xx_x__xxx__xx_____.__xxxx_x_____x______xx__.Contains(extension);
		}

		public void _x_x_x_x___xxxxx___x(bool value)
		{
		}

		public void ____x______x___xx_xx_xx(Window window, bool value)
		{
		}

		public void _x__xxxx__x_x___x_x_x_x_()
		{
		}
	}
}
