/*
 * Bridges Xwt widgets and windows to AppKit so the shared desktop-utilities interface works on
 * macOS. Most members look up the native NSView or NSWindow behind an Xwt object and set AppKit
 * properties on it; others start external processes, read or write the general pasteboard, or call
 * CoreGraphics and AppleScript. Instance state is kept across calls: a tracking area per widget,
 * one titlebar overlay per native window, a list of floating windows, a once-per-second cached
 * frontmost check and a file manager created on first use. The constructor subscribes to
 * application activation events so floating windows are shown and hidden with the app. Several
 * interface members throw NotSupportedException or do nothing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using AppKit;
using Foundation;
using SkiaSharp.Views.Mac;

namespace LorroTo
{
	/// <summary>
	/// One instance owns all the maps and lists below; its constructor ties the floating-window
	/// list to the application's Activated and Deactivated events.
	/// </summary>
	internal sealed class ____xxxx___xxx_xx_xx_ : WelreLio._x_xx_xxxxxxx__xxxx__x__.INativeDesktopUtilities
	{
		/// <summary>
		/// Created on the first symbolic-link request and reused after that.
		/// </summary>
		private NSFileManager fileManager;
		/// <summary>
		/// Keeps one tracking area per widget, so refreshing a widget replaces its old area instead
		/// of stacking a new one on the view.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<Xwt.Widget, AppKit.NSTrackingArea> trackingAreas = new System.Collections.Generic.Dictionary<Xwt.Widget, AppKit.NSTrackingArea>();
		/// <summary>
		/// Keeps at most one overlay view per native window: AdjustTitlebarButtons adds it once,
		/// and LayoutTitlebarOverlay only resizes it.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<AppKit.NSWindow, AppKit.NSView> titlebarOverlayViews = new System.Collections.Generic.Dictionary<AppKit.NSWindow, AppKit.NSView>();

		 [DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
		public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
		 private static extern bool CGDisplayIsMain(uint display);

		/// <summary>
		/// Returns a CGImage reference the caller owns, or IntPtr.Zero on failure; the screenshot
		/// method checks for zero and then wraps it with ownership so disposing it releases the
		/// image.
		/// </summary>
		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
		 private static extern IntPtr CGDisplayCreateImageForRect(uint display, CoreGraphics.CGRect rect);

		public ____xxxx___xxx_xx_xx_()
		{
			// These handlers show and hide every window in floatingWindows as the application
			// gains and loses focus.
			Xwt.Application.Activated += OnApplicationActivated;
			Xwt.Application.Deactivated += OnApplicationDeactivated;
		}

		public static void _x___xxxx_xx____x_xxxxx_()
		{
			var retainedNativeViewDictionary = new NSMutableDictionary ();
			retainedNativeViewDictionary.LowlevelSetObject(IntPtr.Zero, IntPtr.Zero);
		}

		public bool _x_x_____x__xx_x_x_x__()
		{
			return false;
		}

		public bool __xxxx_x_x_x_xx_x_____xx()
		{
			// StringForKey gives null when the default is not set, so an unset key makes this
			// false.
			return NSUserDefaults.StandardUserDefaults.StringForKey(Decode("\r#*\r\r&\u0018\táùôøÃÂýÁÅ¯¯", "½~\u001Fð³")) == Decode("Lndv", "");
		}

		/// <summary>
		/// The key character is the sum of the first four key characters, and any further key
		/// characters are ignored; each text character is XORed with (keyChar + 7*i) % 255. For
		/// example, with a key sum of 300, the character at i = 2 is XORed with (300 + 14) % 255 =
		/// 59. Applying the same key twice gives back the input.
		/// </summary>
		private static string Decode(string text, string key) { char keyChar = (char)(key[0] + key[1] + key[2] + key[3]); char[] xored = text.ToCharArray(); for (int i = 0; i < xored.Length; i++) xored[i] = (char)(xored[i] ^ ((keyChar + (i * 7 )) % 255)); return new string(xored);
		}

		public bool _________xx_xxxxxx_x_x__()
		{
			// Passes 10.14 to the helper below, so any 10.14.x release or later gives true.
			return IsOperatingSystemAtLeast(10, 14);
		}

		public bool __x__x_x_xx_xx_xx_____xx(bool value)
		{
			// The follow-up call runs on the application thread only after the new process has
			// been started; value is passed through with the other arguments fixed.
			if (StartNewInstance())
			{
				Xwt.Application.ExecuteOnApplicationThread(() =>
					{
						WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._xx_xxx__x_x____xx_x_x_(true, value, true, true, false);
					}, true);
				return true;
			}
			return false;
		}

		private bool StartNewInstance()
		{
			// Cuts the entry assembly path at the decoded marker and keeps the four characters
			// that start there. For example, a marker found at index 20 keeps characters 0 to 23.
			var exeApp = System.Reflection.Assembly.GetEntryAssembly().Location;
			exeApp = exeApp.Substring(0, exeApp.IndexOf(Decode("¶þÖÝ\u009B", ",Ïè³")) + 4);
			// The format receives three values in this order: a constant from another class, this
			// process's id, and the shortened path.
			var arg = string.Format(Decode("\u008DÍ\u008D¹éòôÍ\u0086\u009C\u0092\u008F$JqmIH@\u0008n&9%9-\u0012M$\tíêõäíìÈ\u008EÁðµï\u0097\u00AD\u0094\u0087\u009B\u009A`|fystJFQ}e5g!A", "x÷\u0011.&"), __x_______xx_x__x__xxx__._x__xxxxxxx___x____x_xxx, System.Diagnostics.Process.GetCurrentProcess().Id, exeApp);
			// With UseShellExecute false, the named program is started directly with arg as its
			// command line.
			var info = new ProcessStartInfo(Decode("ËÛ××", "Ó9ô¢\u0019s\u0090"), arg)
			{
				UseShellExecute = false,
			};
			var proc = new System.Diagnostics.Process()
			{
				StartInfo = info,
			};
			proc.Start();
			// Returns true as soon as Start returns; it does not wait for the new process or check
			// how it ends.
			return true;
		}

		/// <summary>
		/// Reading this property always throws NotSupportedException, like the other unsupported
		/// members in this class.
		/// </summary>
		public System.Collections.Generic.IReadOnlyCollection<string> __x___xxx_xxx__x____xx_
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		private static bool IsOperatingSystemAtLeast(int major, int minor)
		{
			// The patch component is 0, so for example (10, 14) matches every 10.14.x release.
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion (major, minor, 0));
		}

		public string _x_xxx___xxxx____xx___xx()
		{
			return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
		}

		public string _xxx___xx_xx_xxx__xxx_()
		{
			// Keeps only the interfaces whose name equals one decoded name.
			var interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Where(networkInterface => networkInterface.Name == Decode("ÆÄ\u0081", ""));
			var second = interfaces.FirstOrDefault();
			if (second != null) {
				// PhysicalAddress.ToString gives uppercase hex digits with no separators.
				return second.GetPhysicalAddress().ToString();
			}
			else {
				// When no interface matches, another class supplies the value, and an empty result
				// is turned into an exception.
				string result = _x_x_x_____x_x_xx_______._x______x_x_____x__x_xx();
				if (result == "")
				{
					throw new Exception(Decode("öÄÐÚÓ£í\u00A0´Â\u008C\u0083\u0083\u009Fda}hJ\t]V]-%=?A\u001B\u0006\u0011\u0013åÿçëÅ", "Ðn*:k}q"));
				}
				return result;
			}
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__.IInteractiveFilePreview _x___xxxx___x____x__x___(Xwt.Window window)
		{
			throw new NotSupportedException();
		}

		public bool __x__xx__xxx_xx____x__xx(IntPtr handle)
		{
			throw new NotSupportedException(Decode("7\u0007\u001E\u0012\u001DàÿàûÓÑ\u008FÂÒä¾¡¼À°\u0087\u009BÏ6+SIiT\u000EZRc\u00070;\u007F)>T#", "_4xV\u009D-"));
		}

		public bool ___xx_xx_x_xx_x_x_x___x()
		{
			throw new NotSupportedException(Decode(",\t\u000CV\u000EìäçõÄ\u0087ÀÚÈã¤´½»Æ\u0099\u009C\u0092p*PHV\u0006\0\u0019\u001B\u0015 >31\u0012\u001F^\tñíìÿûÍÈ\u0092Ûµ\u00A0î³µ\u009B", "×\u009E<®´"));
		}

		private AppKit.NSView GetNativeView(Xwt.Widget widget)
		{
			// The cast throws InvalidCastException when the widget's backend is not an
			// Xwt.Mac.ViewBackend; every widget helper below relies on it.
			var backend = (Xwt.Mac.ViewBackend)Xwt.Toolkit.GetBackend(widget);
			return backend.Widget;
		}

		public void _x__x__xx_xx___xxxxxx__(Xwt.Widget widget)
		{
			var nsview = GetNativeView(widget);
			// Removes the old area from the view before registering a new one, so the view ends up
			// with exactly one area from this class.
			if (trackingAreas.ContainsKey(widget))
			{
				nsview.RemoveTrackingArea(trackingAreas[widget]);
				trackingAreas[widget] = null;
			}
			var trackingArea = CreateTrackingArea(nsview);
			trackingAreas[widget] = trackingArea;
		}

		private AppKit.NSTrackingArea CreateTrackingArea(AppKit.NSView view)
		{
			// InVisibleRect makes AppKit follow the view's visible rectangle, so the initial
			// bounds matter little. ActiveInActiveApp limits events to times when this app is
			// active, and the view itself is the owner that receives the enter, exit and move
			// events.
			var trackingArea = new AppKit.NSTrackingArea(view.Bounds,
				AppKit.NSTrackingAreaOptions.MouseEnteredAndExited
				| AppKit.NSTrackingAreaOptions.MouseMoved
				| AppKit.NSTrackingAreaOptions.ActiveInActiveApp
				| AppKit.NSTrackingAreaOptions.InVisibleRect,
				view, null);
			view.AddTrackingArea(trackingArea);
			return trackingArea;
		}

		private AppKit.NSWindow GetNativeWindow(Xwt.Window window)
		{
			return (AppKit.NSWindow)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);
		}

		public void _xx_x_xxxx___x__xxx____x(Xwt.Window window)
		{
			// Zoom switches the window between its standard and its user-set frame, as the green
			// title-bar button does.
			GetNativeWindow(window).Zoom(null);
		}

		public void ____x__xx_xxxx_xxx_x__x_(Xwt.Window window)
		{
			GetNativeWindow(window).Miniaturize(null);
		}

		public void ____xxxx__x_xx______x___(Xwt.Window window)
		{
			GetNativeWindow(window).Deminiaturize(null);
		}

		public bool __xxxxxxx_xx_x__xxxx_x_x(Xwt.Window window)
		{
			// A null window is reported as not minimized instead of throwing.
			if (window == null)
			{
				return false;
			}
			return GetNativeWindow(window).IsMiniaturized;
		}

		public Xwt.Point _xx__x_x_x_xxx___xx__x_(Xwt.Widget widget)
		{
			var view = GetNativeView(widget);
			return new Xwt.Point(Xwt.Mac.Util.WidgetX(view), Xwt.Mac.Util.WidgetY(view));
		}

		public void __x_x___xxxxx_xx_xxxx___(Xwt.Widget widget, bool value)
		{
			SetMovableByBackground(widget, value, false);
		}

		/// <summary>
		/// When movable is true, the first (non-parent) call also makes the whole window draggable
		/// by its background. The call then sets MouseDownCanMoveWindow on this widget and, only
		/// when movable is true, on each ancestor up to the root. Turning it off clears only this
		/// widget and leaves its ancestors and the window unchanged.
		/// </summary>
		private void SetMovableByBackground(Xwt.Widget widget, bool movable, bool isParent)
		{
			var view = GetNativeView(widget);
			if (!isParent & movable)
			{
				var window = view.Window;
				if (window != null)
				{
					window.MovableByWindowBackground = true;
					window.IsMovable = true;
				}
			}
			((Xwt.Mac.ViewBackend)Xwt.Backends.ExtensionMethods.GetBackend(widget)).MouseDownCanMoveWindow = movable;
			if (movable)
			{
				var parent = widget.Parent;
				if (parent != null)
				{
					SetMovableByBackground(parent, movable, true);
				}
			}
		}

		public void ___x___x_xxxxxx_xx___x_x(Xwt.Widget widget, bool value)
		{
			GetNativeView(widget).WantsLayer = value;
		}

		/// <summary>
		/// Corner radius needs a backing layer, so layer backing is switched on first when it is
		/// off.
		/// </summary>
		public void __xx_x___x_x_____x_xx__x(Xwt.Widget widget, float radius)
		{
			var view = GetNativeView(widget);
			if (!view.WantsLayer)
			{
				view.WantsLayer = true;
			}
			view.Layer.CornerRadius = radius;
		}

		public Xwt.Rectangle ___xx__x__xx_xxxxx_xxx__(Xwt.Widget widget)
		{
			var view = GetNativeView(widget);
			// A view not yet in a window has no screen position, so an empty rectangle is
			// returned.
			if (view.Window == null)
			{
				return Xwt.Rectangle.Zero;
			}
			var windowFrame = view.Window.Frame;
			var windowRect = new Xwt.Rectangle((double)windowFrame.X, (double)windowFrame.Y, (double)windowFrame.Width, (double)windowFrame.Height);
			// Converts the window frame from AppKit's bottom-left origin to a top-left origin
			// using the primary screen. For example, screen height 900 and top 0 with a window at
			// Y 100 and height 500 gives a flipped Y of 900 - 100 - 500 = 300.
			var flippedWindowRect = new Xwt.Rectangle(windowRect.X, Xwt.Desktop.PrimaryScreen.Bounds.Height + Xwt.Desktop.PrimaryScreen.Bounds.Top - windowRect.Y - windowRect.Height, windowRect.Width, windowRect.Height);
			var rectInWindow = view.ConvertRectToView(view.Bounds, null);
			var rectOnScreen = view.Window.ConvertRectToScreen(rectInWindow);
			// Measures down from the flipped window's bottom edge. Continuing the example, the
			// window bottom is 800; a view at window Y 50 with height 20 gets y = 800 - 50 - 20 =
			// 730.
			double y = flippedWindowRect.Bottom - (double)rectInWindow.Y - (double)rectInWindow.Height;
			// X comes from AppKit's screen conversion, while width and height come from the view
			// frame.
			return new Xwt.Rectangle((double)rectOnScreen.X, y, (double)view.Frame.Width, (double)view.Frame.Height);
		}

		public Xwt.Point __xxxx__x_xx_x_x___x_(Xwt.Point point)
		{
			// Shifts the point by the primary screen's origin; with an origin of (0, 0) the point
			// comes back unchanged.
			point.Y = point.Y + Xwt.Desktop.PrimaryScreen.Bounds.Top;
			point.X = point.X + Xwt.Desktop.PrimaryScreen.Bounds.Left;
			return point;
		}

		public bool __x_xx_xxx_x_x_x_x__xx(Xwt.Widget widget)
		{
			return true;
		}

		public Xwt.Point __xxxx___x__xx_x_x_x_x_x(Xwt.Widget widget)
		{
			return ___xx__x__xx_xxxxx_xxx__(widget).Location;
		}

		public Xwt.Rectangle __x_x_x___x_xx__x_xx_(Xwt.Widget widget)
		{
			var view = GetNativeView(widget);
			// The position is read from the native view, but the size is Xwt's widget size.
			return new Xwt.Rectangle(Xwt.Mac.Util.WidgetX(view), Xwt.Mac.Util.WidgetY(view), widget.Size.Width, widget.Size.Height);
		}

		public Xwt.Point _xxxx___xx___x_______x__(Xwt.Widget widget, Xwt.Point point)
		{
			// Flips Y against the parent window's height. For example, with height 600, y 100
			// becomes 500.
			point.Y = widget.ParentWindow.Size.Height - point.Y;
			return point;
		}

		public void __x_xxxxxxx_x__xxx_x__(Xwt.Window window)
		{
			GetNativeWindow(window).AcceptsMouseMovedEvents = true;
		}

		public void __x__x_x_x_x_x___xx__x__(Xwt.Window window)
		{
			// A clear background and a non-opaque window let transparent areas of the content show
			// whatever is behind the window.
			var nswindow = GetNativeWindow(window);
			nswindow.BackgroundColor = AppKit.NSColor.Clear;
			nswindow.IsOpaque = false;
		}

		public void __x___xx_xxxx_xxx____(Xwt.Window window, Xwt.Widget content, int offsetX, int offsetY, Func<WelreLio._x_xx_xxxxxxx__xxxx__x__.__x_xx_x_xx__x__x_x__x_x, double, double, Xwt.PointerButton, bool> buttonHandler, Func<Xwt.Rectangle> overlayBounds)
		{
			// FullSizeContentView lets the content reach under the now transparent titlebar. The
			// titlebar buttons are adjusted right away and again after each resize; each call to
			// this method adds one more DidResize handler.
			window.Content = content;
			var nswindow = GetNativeWindow(window);
			nswindow.TitlebarAppearsTransparent = true;
			nswindow.StyleMask |= AppKit.NSWindowStyle.FullSizeContentView;
			AdjustTitlebarButtons(nswindow, offsetX, offsetY, buttonHandler, overlayBounds);
			nswindow.DidResize += (sender, e) =>
			{
				AdjustTitlebarButtons(nswindow, offsetX, offsetY, buttonHandler, overlayBounds);
			};
		}

		public void __x__x__x__xx_xx__xx(Xwt.Window window, Func<Xwt.Rectangle> overlayBounds)
		{
			LayoutTitlebarOverlay(GetNativeWindow(window), overlayBounds);
		}

		/// <summary>
		/// Does nothing until AdjustTitlebarButtons has created an overlay for this window. After
		/// that, the overlay's X and width come from the callback, with Y fixed at 0 and height at
		/// 16.
		/// </summary>
		private void LayoutTitlebarOverlay(AppKit.NSWindow nswindow, Func<Xwt.Rectangle> overlayBounds)
		{
			if (titlebarOverlayViews.ContainsKey(nswindow))
			{
				var bounds = overlayBounds();
				titlebarOverlayViews[nswindow].Frame = new CoreGraphics.CGRect(bounds.X, 0d, bounds.Width, 16d);
			}
		}

		private void AdjustTitlebarButtons(AppKit.NSWindow nswindow, int offsetX, int offsetY, Func<WelreLio._x_xx_xxxxxxx__xxxx__x__.__x_xx_x_xx__x__x_x__x_x, double, double, Xwt.PointerButton, bool> buttonHandler, Func<Xwt.Rectangle> overlayBounds)
		{
			// Breadth-first search that starts at the content view's superview and checks four
			// levels (depth 0 to 3). A view that passes both decoded string tests is moved and is
			// not searched further; any other view queues its subviews for the next level.
			var themeFrame = nswindow.ContentView.Superview;
			var currentLevel = new System.Collections.Generic.List<AppKit.NSView>();
			var nextLevel = new System.Collections.Generic.List<AppKit.NSView>();
			int depth = 0;
			int maxDepth = 4;
			nextLevel.Add(themeFrame);
			while (depth < maxDepth)
			{
				// The next level becomes the current one and its list is emptied to collect the
				// children found during this pass.
				currentLevel.AddRange(nextLevel);
				nextLevel.Clear();
				foreach (var view in currentLevel)
				{
					if (view != null)
					{
						if (view.ToString().StartsWith(Decode("©ÃíùåÐÚ«¨", "X/õ\u0018´¾@E¥\u0018ïÚ,Ø"), StringComparison.InvariantCulture) && view.GetType().ToString() == Decode("", "(\u001DldØ\u0091"))
						{
							var frame = view.Frame;
							// Moves the matched view right by offsetX and lowers its frame Y by
							// offsetY, starting from its current frame each time this runs.
							frame.X += offsetX;
							frame.Y -= offsetY;
							view.Frame = frame;
							// The overlay is built from buttonHandler and added beside the first
							// matched view, only once per window.
							if (!titlebarOverlayViews.ContainsKey(nswindow))
							{
								titlebarOverlayViews[nswindow] = new ____x_xxxx_xxx_x_xx___xx(buttonHandler);
								view.Superview.AddSubview(titlebarOverlayViews[nswindow]);
							}
						}
						else
						{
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
			LayoutTitlebarOverlay(nswindow, overlayBounds);
		}

		public void _xx__x_x__xx_xx__x_x_xxx(Xwt.Window window)
		{
			var nswindow = GetNativeWindow(window);
			// The appearance depends on one flag: vibrant dark when it is set, vibrant light
			// otherwise.
			nswindow.DepthLimit = AppKit.NSWindowDepth.TwentyfourBitRgb;
			if (WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._xxx_______x_____x__xxx)
			{
				nswindow.Appearance = AppKit.NSAppearance.GetAppearance(AppKit.NSAppearance.NameVibrantDark);
				return;
			}
			nswindow.Appearance = AppKit.NSAppearance.GetAppearance(AppKit.NSAppearance.NameVibrantLight);
		}

		public void _x_x_xxxxx___xxx_x_x__xx(Xwt.Window childWindow, Xwt.Widget anchor)
		{
			var parentWindow = GetNativeView(anchor).Window;
			// When the anchor is not in a window, nothing is attached. Otherwise the child is
			// hidden with zero opacity while it is attached above the parent, then made fully
			// visible again.
			if (parentWindow != null)
			{
				childWindow.Opacity = 0d;
				var nschild = GetNativeWindow(childWindow);
				parentWindow.AddChildWindow(nschild, AppKit.NSWindowOrderingMode.Above);
				childWindow.Opacity = 1d;
			}
		}

		public void __xxx_xxxxxxxx__x_x_x_(Xwt.Window childWindow, Xwt.Widget anchor)
		{
			var nschild = GetNativeWindow(childWindow);
			// Unlike the method above, this one does not check that the anchor has a window before
			// attaching the child below it.
			GetNativeView(anchor).Window.AddChildWindow(nschild, AppKit.NSWindowOrderingMode.Below);
		}

		public void _xxx_x____x___xxx__xx_()
		{
			if (WelreLio._x_xx_xxxxxxx__xxxx__x__._xxxx__x__x___xx_xxx____.___x________x____xxx__x_ != null)
			{
				((WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.__x__xx____x___xxxxxxxx_)WelreLio._x_xx_xxxxxxx__xxxx__x__._xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_xx__xx_xxxxx_xx__x___)._______xx_xxxxx______x();
			}
		}

		public void ____xxxxxx__x____x__x_xx(Xwt.Window window, bool hasShadow)
		{
			GetNativeWindow(window).HasShadow = hasShadow;
		}

		public void _x_x______________xxxxx_(Xwt.Window window)
		{
			GetNativeWindow(window).HasShadow = false;
		}

		public void _xxxx__x_xx___x__xxx_xx_(Xwt.TextEntry textEntry, Xwt.Drawing.Color color)
		{
			var backend = (Xwt.Mac.TextEntryBackend)Xwt.Toolkit.GetBackend(textEntry);
			((AppKit.NSCell)backend.Widget.Cell).FieldEditorForView(backend.ViewObject.View).InsertionPointColor = AppKit.NSColor.FromRgba((float)color.Red, (float)color.Green, (float)color.Blue, (float)color.Alpha);
		}

		public bool _x__x_x__x____x_x____x_x(Xwt.Window window)
		{
			return GetNativeWindow(window).IsKeyWindow;
		}

		public async System.Threading.Tasks.Task<string> ____xx_____xxxxxx(string filePath, int size, long timeoutMilliseconds)
		{
			string outputPath = null;

			string exportPath = WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x______xxxxxx_x_xx_xx_x(Decode("ÛÀÜ¶®«¢¯", "@¸v<S\u0008|Â\"\u0094¤ïU¥n\u008F\t"));
			// Makes sure the export folder exists before the external tool writes into it.
			System.IO.Directory.CreateDirectory(exportPath);

			var arguments = Decode("", "") + filePath + Decode("RWSö¬", "²¿&×¬`IÌ¢¾û³&Ä¿UÈó") + size.ToString() + Decode("ÒÔn(-", "Mm\u0086±è\u0094fþ\u008A\níAJ") + exportPath + Decode("1", "\u0086×Mgj>g");

			var process = System.Diagnostics.Process.Start(Decode("ÖÂØÝ\u00AD«¶½", "<Ö+i\u0003úlßÝY4\u0080"), arguments);

			long elapsed = 0;
			// Polls every 20 ms and counts only the delays, not wall time. For example, with a 100
			// ms timeout the process is killed when elapsed first goes over 100, at 120.
			while (!process.HasExited)
			{
				await System.Threading.Tasks.Task.Delay(20);
				elapsed += 20;

				if (elapsed > timeoutMilliseconds)
				{
					process.Kill();
					break;
				}
			}

			Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("ÙÎÅßÚØ°®¶ù§\u0082\u009A¼\u0091elwIRBX\\Y4j86\u007F", "ã\u0094n³àRÐø\u0002°;Ùµn") + elapsed), 189);
			process.Close();

			// The result is looked for as the source file name plus a decoded suffix inside the
			// export folder; null is returned when no such file is there.
			outputPath = System.IO.Path.Combine(exportPath, System.IO.Path.GetFileName(filePath) + Decode("}*\u000F\u000F", "\u0014?&Ù\u0006%"));

			if (System.IO.File.Exists(outputPath))
			{
				return outputPath;
			}
			return null;
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__.__x_xx_____x__x_x_xxx_xx __xxx_______xxx___x_x()
		{
			Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "")), 204);

			var osAppearance = WelreLio._x_xx_xxxxxxx__xxxx__x__.__x_xx_____x__x_x_xxx_xx.Undetermined;

			var arguments = Decode("æþÃÍ\u0090\u0095ÿµ¼¿¿Á¯\u0083\u0099\u009Fd`3^NEN_Sfk\u0013)\u0010\u000B\u000B4\u001F÷ãþöÐÈéÛÎ\u00A0¥µ\u0094²\u008C\u008F\u0098", "\u0016|-Ô");
			// Output is redirected so each line can be read by the handler below while the process
			// runs.
			var process = new System.Diagnostics.Process()
			{
				StartInfo =
				{
					Arguments = arguments,
					FileName = Decode("", ""),
					UseShellExecute = false,
					RedirectStandardOutput = true,
				}
			};
			process.OutputDataReceived += (sender, e) =>
			{
				Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("RX`~sy\u001F\t8 +\u0017\u001DJW", "") + e.Data), 214);

				if (!string.IsNullOrEmpty(e.Data))
				{
					// Each non-empty line is parsed into the enum, so the last line wins. When
					// parsing fails, TryParse sets the enum's default value, which replaces any
					// earlier result.
					Enum.TryParse(e.Data, out osAppearance);

					Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("\b\u001E\u0003\u000F;ÚðÜ\u009C½¾¸½", "Ù''ü7L") + $"{osAppearance}"), 217);
				}
			};

			Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode(";ÇÉÅÚÞ\u0086ýÆÔ¡¬£¤äÅË", "") + arguments + Decode("", "")), 220);
			process.Start();
			process.BeginOutputReadLine();
			// Blocks the caller until the process ends; the parameterless WaitForExit also waits
			// for the redirected output to finish being read.
			process.WaitForExit();

			Log.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "") + $"{osAppearance}"), 224);
			return osAppearance;
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_ _x__xxxx_________x__x(string path)
		{
			// A path that is neither a file nor a directory returns NotFound without touching
			// NSWorkspace.
			if (!System.IO.File.Exists(path) && !System.IO.Directory.Exists(path))
			{
				return WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_.NotFound;
			}
			try
			{
				// When the default application cannot open the path, a second try names a specific
				// application. Opened is returned whatever that second call gives; only an
				// exception leads to Failed.
				if (!NSWorkspace.SharedWorkspace.OpenFile(path))
				{
					NSWorkspace.SharedWorkspace.OpenFile(path, Decode("ÒòÌÍÕÅ", "¨^~\u000Fa:"));
				}
				return WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_.Opened;
			}
			catch (Exception e)
			{
				Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "sqÎ#\u009BÐí*Ì4\u0019B³~7r") + path + Decode("51\u0003", "%s[!«Ò") + $"{e}"), 540);
				return WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_.Failed;
			}
		}

		public void _x_x__x__x___x_x__xxxxx_(string path)
		{
			// Passing the path as both arguments selects the item in a Finder window for that
			// path.
			NSWorkspace.SharedWorkspace.SelectFile(path, path);
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_ _xxx_x_xx_x__x__xxx_x_xx(string url)
		{
			try
			{
				// ArgumentList passes the trimmed URL as one argument, so spaces in it do not
				// split it; Opened means only that the process started.
				Process.Start(new ProcessStartInfo(Decode("üÜ9½ß|×éíøå", "ó3ý<Löj")) { ArgumentList = { url.Trim() } });

				return WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_.Opened;
			}
			catch (Exception e)
			{
				Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("wA#\">!5\u000C\u0004Q\u0017\u000FããýõÅ\u0089ÅÅÒå", "") + url + Decode("Ü", "") + e.Message), 555);
				return WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_xx_x___x_____xx_.Failed;
			}
		}

		private Xwt.Widget WrapNativeView(AppKit.NSView view)
		{
			var container = new Xwt.VBox();
			var container_nativeObject = (AppKit.NSView)Xwt.Toolkit.CurrentEngine.GetNativeWidget(container);

			// The native view fills its container through autoresizing only; no frame is set here.
			view.AutoresizingMask = AppKit.NSViewResizingMask.WidthSizable
				| AppKit.NSViewResizingMask.HeightSizable
				;
			container_nativeObject.AddSubview(view);

			return container;
		}

		public Xwt.Widget _xxx_xxx_xxx__x_x__x_xx_(string path, int size)
		{
			var wantedImage = AppKit.NSWorkspace.SharedWorkspace.IconForFile(path);
			// Setting Size scales the icon to a size-by-size square, and the container requests
			// the same size in both directions.
			wantedImage.Size = new CoreGraphics.CGSize((float)size, (float)size);

			var nsiv = new AppKit.NSImageView();
			nsiv.Image = wantedImage;

			var container = WrapNativeView(nsiv);

			container.WidthRequest = container.HeightRequest = size;

			return container;
		}

		public Xwt.Drawing.Image _xx_xx______x_x__xxxxx__(string path, int? size)
		{
			try
			{
				var result = AppKit.NSWorkspace.SharedWorkspace.IconForFile(path);
				if (size.HasValue)
				{
					// When a size is given, the intermediate wrapper is disposed after WithBoxSize
					// creates the resized image. Any exception is logged and null is returned.
					using (var image = Xwt.Drawing.Image.FromNativeImage(result))
					{
						return image.WithBoxSize(size.Value);
					}
				}

				return Xwt.Drawing.Image.FromNativeImage(result);
			}
			catch (Exception ex)
			{
				Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(ex.Message + Decode("\u0081", "³;°ë\u0086Ý") + ex.StackTrace), 589);
				return null;
			}
		}

		public Xwt.Drawing.Image _____xxxx___x___x_xxxx_x(Xwt.Drawing.Image source)
		{
			var image = Xwt.Backends.ExtensionMethods.GetBackend(source) as NSImage;
			// Goes from the NSImage through TIFF data to a CIImage, inverts the colors with
			// CIColorInvert, then builds a new NSImage from the filter output at the source size.
			// The intermediate Core Image objects are disposed before returning.
			var ciImage = CoreImage.CIImage.FromData(image.AsTiff());
			var colorInvertFilter = new CoreImage.CIColorInvert() { InputImage = ciImage };
			var ciimageRep = new AppKit.NSCIImageRep(colorInvertFilter.OutputImage);
			var invertedImage = new AppKit.NSImage(ciimageRep.CGImage, image.Size);
			ciImage.Dispose();
			colorInvertFilter.Dispose();
			ciimageRep.Dispose();
			return Xwt.Drawing.Image.FromNativeImage(invertedImage).WithSize(source.Size);
		}

		public Xwt.Drawing.Image ______x__x__x_x_xxx_x(SkiaSharp.SKBitmap bitmap)
		{
			return Xwt.Drawing.Image.FromNativeImage(bitmap.ToNSImage());
		}
		public void _x__x_x_x_x_xx__xxx_x_x(Xwt.Window window)
		{
			NSWindow nswindow = GetNativeWindow(window);
			nswindow.ToggleFullScreen(null);
		}

		public void _x_xxxx_x_x__xx_x___xx(Xwt.Widget widget)
		{
		}

		public void _xx_xxx_xx_xxxx_________(Xwt.Widget widget)
		{
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__.IStageView _x_x_x_xxx___xxxxxxx_xxx(WelreLio.__x__xxxxx_x_xx__x______.IStageController controller)
		{
			// One static flag chooses between the two stage-view classes.
			if (WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_)
			{
				return new ___x_x_x_xx__x_x_xx_xx_(controller);
			}

			return new __x_x_x_x______xx__xxx_x(controller);
		}

		public WelreLio._x_xx_xxxxxxx__xxxx__x__.IAttachmentWebView _____xx_x__x_x___x_(WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x kind, Action<string> callback)
		{
			// Only the Default kind uses the newer view; every other kind gets
			// LegacyAttachmentWebView.
			if (kind == WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x.Default)
			{
				return new __x_x_x_x_____x_xxx__xx_(kind, callback);
			}
			else
			{
				return new LegacyAttachmentWebView(kind, callback);
			}
		}

		public string[] __xxx_xxx________x_xx__()
		{
			return WelreLio._x_xx_xxxxxxx__xxxx__x__._x_xx_xxx_xxx_____x__xxx.___xx_x______x_xx__x_x_(Xwt.TransferDataType.Uri);
		}

		public void ____xx____xxxx_xxx____xx(string path)
		{
			var pasteboard = NSPasteboard.GeneralPasteboard;
			var items = NSArray.FromNSObjects(
				new NSString(path)
			);
			// Clears the pasteboard and declares the filenames type before writing the single path
			// as a one-item property list.
			pasteboard.ClearContents();
			pasteboard.DeclareTypes(new string[] { NSPasteboard.NSFilenamesType }, null);
			pasteboard.SetPropertyListForType(items, NSPasteboard.NSFilenamesType);
		}

		public void _x_x_____x_xxx_x_x__xxx_(System.Collections.Generic.List<WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____> items)
		{
			var pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents();

			// Chooses one of three formats. A single text item is written as a plain string. A
			// list with no text items is written as file names. Any other mix, such as [text,
			// file] or two text items, is serialized into the app's own pasteboard type. An empty
			// list has no text items, so it takes the file-name branch with an empty array.
			if (items.Count == 1 && items[0]._x_x_____xx___x___xxx___ == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Text)
			{
				pasteboard.SetStringForType(items[0].__x_x____x___xxx___x_, NSPasteboard.NSPasteboardTypeString);
			}
			else if (!items.Any(item => item._x_x_____xx___x___xxx___ == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Text))
			{
				NSObject[] fileNames = new NSObject[items.Count];
				for (int i = 0; i < fileNames.Length; i++)
				{
					fileNames[i] = new NSString(items[i]._x____xx__xxxx);
				}
				var propertyList = NSArray.FromNSObjects(
					fileNames
				);

				var pasteboardTypes = new System.Collections.Generic.List<string>();
				pasteboardTypes.Add(NSPasteboard.NSFilenamesType);
				pasteboard.DeclareTypes(pasteboardTypes.ToArray(), null);
				pasteboard.SetPropertyListForType(propertyList, NSPasteboard.NSFilenamesType);
			}
			else
			{
				var pasteboardTypes = new System.Collections.Generic.List<string>();
				pasteboardTypes.Add(WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._____xxx_xxx_xx_xx___x_x);
				pasteboard.DeclareTypes(pasteboardTypes.ToArray(), null);

				NSData data = NSData.FromArray(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.___x_xx______x__x_x_x_.___x__xxxxx_x______xx(items)
					.__xx__xx_xxxx_xxx_xxxx_());
				pasteboard.SetDataForType(data, WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._____xxx_xxx_xx_xx___x_x);
			}
		}

		public bool _xx__xxxxx___xx_x_xx__x
		{
			get
			{
				// True only when data of the app's own type is on the general pasteboard.
				return NSPasteboard.GeneralPasteboard.GetDataForType(WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._____xxx_xxx_xx_xx___x_x) != null;
			}
		}

		public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.___x_xx______x__x_x_x_ _x___x____xx__xx_x_xx___()
		{
			// Reads the app's own pasteboard type and deserializes its bytes into the clipboard
			// item list.
			return WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.___x_xx______x__x_x_x_._x__xx_x_x_xxxxxx_xx__x_(NSPasteboard.GeneralPasteboard.GetDataForType(WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x._____xxx_xxx_xx_xx___x_x).ToArray());
		}

		public double ___x_xx_xxx__x_x__xx_xxx()
		{
			return 22;
		}

		/// <summary>
		/// A null target sends the selector along the responder chain, starting at the first
		/// responder that handles it.
		/// </summary>
		void SendAction(string selectorName)
		{
			NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector(selectorName), null, null);
		}

		public void __xx__x__xxx_x_xxx_____()
		{
			// Each of these action methods decodes its selector name with Decode on every call.
			SendAction(Decode("Ü³¹î", "ªör«\r\u009CþsÜ"));
		}

		public void _____x_x_xxx_xxx_xxxxx_x()
		{
			SendAction(Decode("þËÛË\u0083", "\u001Bº¨\u001Fö"));
		}

		public void _x_x__x____xx_xx___xx_xx()
		{
			SendAction(Decode("ÂªáøÆ", "µ«\u0004{\u0007"));
		}

		public void _x_x___xxxxx__xx_x___xx()
		{
			SendAction(Decode("zu{{FXrV-r", "\u0099=ßR\u001B"));
		}

		public string[] _x_x_____xx__xxxxx__xx_()
		{
			return AppKit.NSFontManager.SharedFontManager.AvailableFontFamilies;
		}

		public void __xxx____x_x_xxx___xxx__()
		{
			SendAction(Decode("UIJZ\u0006", "RÝýñ"));
		}

		public void __x__xx__xx_xx__xxx____x()
		{
			SendAction(Decode("ZJRR~", "õ\u0015ú\"úà2\u0001"));
		}

		public bool ____x_xx__xx_______x___x
		{
			get { return true; }
		}

		public bool _xx_xx_x_xxxx__xxx_xx__
		{
			// Reads and writes static FrameTimer state, so the value is shared by every instance.
			get { return FrameTimer.___xxx___xxxx___xxx__xxx; }
			set { FrameTimer.___xxx___xxxx___xxx__xxx = value; }
		}

		public void ____x_x_xx_x_xx___x__xx_(string searchText)
		{
			var query = searchText;

			query = query.Replace(Decode(".atnT\u0010", ""), Decode("\u0016", ""));
			// Every whitespace character, including tabs and newlines, becomes a plain space
			// before URL encoding. For example, "a\tb" becomes "a b" and then "a+b".
			query = new string(query.ToCharArray().Select(character => char.IsWhiteSpace(character) ? ' ' : character).ToArray());
			query = System.Net.WebUtility.UrlEncode(query);
			query = query.Replace(Decode("£", "\u0083Ê\u0081¸²\u0084RW$bM(ypl"), Decode("QI²", "å*6.\u0094Ç\u0095RÎ}Xõ½"));

			string url = Decode("xJIE\u0002\u0010i", "1è\u009Bf´\u0083") + query;
			NSUrl nsurlweb = null;
			try
			{
				// When the NSUrl cannot be built, the error is logged with the URL and nothing is
				// opened.
				nsurlweb = new NSUrl(url);
			}
			catch (Exception ex)
			{
				Log._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("ÝÊÙßÞá¦\u00A0¢ý\u0087\u0099\u0097\u0098um/XNqy~\u0019/%$0?\u0017J\u0017\n\u0010ë\u00ADçïÐÀÞÐ\u009Eâ·ã§Æâ\u0094Æ\u0080", ""), new object[] { url, ex.Message }), 766);
			}
			if (nsurlweb != (NSUrl)null)
			{
				NSWorkspace.SharedWorkspace.OpenUrl(nsurlweb);
			}
		}

		public void _xx__xx_x_x___xx_x__x_(string path, string displayId, Xwt.Rectangle rect)
		{
			// The display id comes as a string; Convert.ToUInt32 throws FormatException when it is
			// not a number.
			var uInt32DisplayId = System.Convert.ToUInt32(displayId);
			var cGRect = new CoreGraphics.CGRect((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);

			// The rectangle coordinates are narrowed to float before the capture.
			IntPtr imageRef = CGDisplayCreateImageForRect(uInt32DisplayId, cGRect);

			if (imageRef == IntPtr.Zero)
			{
				Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("iWT(.6y\u0014\u0008N\u0007\u0019÷øøýéÃ\u008DÝÖ£®µ", " \u009A³Àâ<y)")), 787);
				return;
			}
			// Taking ownership here means the Dispose call below releases the image that the
			// capture call created.
			CoreGraphics.CGImage image = ObjCRuntime.Runtime.GetINativeObject<CoreGraphics.CGImage>(imageRef, true);
			// Writes exactly one PNG image to the file at path.
			using (var destination = ImageIO.CGImageDestination.Create(NSUrl.FromFilename(path), MobileCoreServices.UTType.PNG, 1))
			{
				destination.AddImage(image);
				destination.Close();
			}
			image.Dispose();
		}

		public void _xxxxx_x_x___xx_xx_x(string value)
		{
			NSDictionary errorInfo;
			// The value is escaped before it is placed between fixed script parts; any script
			// error is returned in errorInfo and is not checked.
			new NSAppleScript(Decode("\u008Ad|/w[MGW\u00194(n}\u000C,98 _àäøþ\u0082\u008B", "") + EscapeAppleScriptString(value) + Decode("zvF\u000C\u0007[ãåùöí\u0085¦", "ç¿¥\u000BnöL") + Decode("ôââù¼ÂÚÁÔÖ¥¬\u00A0²\u008D\u0087ÐÕ¸ocp~P\u000B\u0010CQe##?\u000FH\u0006\u0018\u001BëùÿøÔÎÁÛ\u009C´£¿¼°\u0091Í\u009B\u009D#kWqsC\r>", "ã\u000Ec+¥") + Decode("²¨¸·Â\u0088\u0080\u0087\u0092onuoKF^\u0017\u001C\u0003%=>\u0004\u001AMV\të«óúÔÎØÔÈ¦", "")).ExecuteAndReturnError(out errorInfo);
		}

		private static string EscapeAppleScriptString(string value)
		{
			if (value == null)
			{
				return value;
			}
			// Backslashes are doubled first, so the backslashes added in front of quotes are not
			// doubled again. For example, a"b\ becomes a\"b\\.
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		public void __xx___x_x_xx___x_x_x__x(Xwt.Window modalWindow, Xwt.Window parentWindow)
		{
			Xwt.Toolkit.CurrentEngine.InvokePlatformCode(() =>
				{
					modalWindow.Show();
					// RunModalForWindow blocks inside this platform call until StopModal is
					// called.
					NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(modalWindow));
				});
		}

		public void _xxxxxxxx____xx_x__x(Xwt.Window window)
		{
			// Stops whatever modal session is running; the window argument is not used.
			NSApplication.SharedApplication.StopModal();
		}

		public void _x__xx__xxxxxx__x___x__x(Xwt.Window window, Xwt.Widget widget)
		{
			window.Show();

			var tempWindow = GetNativeWindow(window);

			// ModalPanel level keeps the window above normal windows. The window is tracked until
			// it closes, so activation changes can show and hide it.
			tempWindow.Level = NSWindowLevel.ModalPanel;
			floatingWindows.Add(tempWindow);
			tempWindow.WillClose += (sender, e) =>
			{
				floatingWindows.Remove(tempWindow);
			};
		}

		/// <summary>
		/// Filled by the floating-window method and read by the two activation handlers.
		/// </summary>
		private readonly System.Collections.Generic.List<NSWindow> floatingWindows = new System.Collections.Generic.List<NSWindow>();

		private void OnApplicationDeactivated(object sender, EventArgs e)
		{
			foreach (var floatingWindow in floatingWindows)
			{
				floatingWindow.IsVisible = false;
			}
		}

		/// <summary>
		/// Starts with true, so the first second after construction reports the app as active
		/// without asking AppKit.
		/// </summary>
		private System.DateTime lastActiveCheck = DateTime.UtcNow;
		private bool isActiveCached = true;

		public bool _x__xxx____xx_x_x__xx_x_()
		{
			var utcNow = DateTime.UtcNow;
			// Asks AppKit again only when more than one second has passed. For example, with the
			// last check at t = 0, a call at 0.5 s returns the cached value and a call at 1.2 s
			// checks again.
			if (utcNow.Subtract(lastActiveCheck).TotalSeconds > 1)
			{
				isActiveCached = IsFrontmostApplication();
				lastActiveCheck = utcNow;
			}
			return isActiveCached;
		}

		private bool IsFrontmostApplication()
		{
			// With no frontmost application or no bundle id, the answer is false.
			if (NSWorkspace.SharedWorkspace.FrontmostApplication == null || NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
			{
				return false;
			}
			try
			{
				// Compares bundle identifiers, so another process with the same bundle id also
				// counts as this app; an exception counts as not frontmost.
				return NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(NSRunningApplication.CurrentApplication.BundleIdentifier);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void OnApplicationActivated(object sender, EventArgs e)
		{
			foreach (var floatingWindow in floatingWindows)
			{
				floatingWindow.IsVisible = true;
			}
		}

		public void _x_xxxx_x___x_xx__x_()
		{
			SendAction(Decode("¸µìÚ", ""));
		}

		public void ______xxx___xx_xx_xx__xx()
		{
			NSApplication.SharedApplication.Hide(NSApplication.SharedApplication);
		}

		public void _x__x_x___x_____xx_x___x()
		{
			NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication);
		}

		public void __x________xxx_____xxxxx()
		{
			NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication);
		}

		public bool _____xxx_xx__xx_x_xxxx()
		{
			return false;
		}

		public void __xx_xx__xxxxx_xxx_xx_x(Xwt.Widget[] widgets)
		{
			var views = new NSView[widgets.Length];
			for (int i = 0; i < views.Length; i++)
			{
				// Each widget is made focusable, and its native view is replaced by a custom
				// widget's inner view or by a CustomAlignedContainer's child where those apply.
				widgets[i].CanGetFocus = true;

				views[i] = GetNativeView(widgets[i]);
				var customWidget = widgets[i] as WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_;
				if (customWidget != null)
				{
					views[i] = customWidget._xx_x_xx__x_xx_x__x_x;
				}
				if (views[i] is Xwt.Mac.CustomAlignedContainer)
				{
					views[i] = (views[i] as Xwt.Mac.CustomAlignedContainer).Child;
				}
			}

			// Links the views in array order and links the last one back to the first. For
			// example, [A, B, C] gives A→B, B→C, C→A; a single view points to itself, and an empty
			// array changes nothing.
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

		public double _xxx___x_xx_x_xxx__x___(Xwt.Window window)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// This and the other empty members below do nothing on this platform.
		/// </summary>
		public void ___x__x_xx__xxxx__xx__xx(Xwt.Window window, string text)
		{
		}

		public void _____x_xxxxxx_xxx_x_x_x(Xwt.Widget widget, string first, string second)
		{
		}

		public void _xxx_x_xx__xx____xx__xxx(Xwt.Menu menu, string text)
		{
		}

		public void _xx__x_xxx__x__x_xxx__x_(Xwt.MenuItem menuItem, string text)
		{
		}

		public void ___x_x_x_x__xxxxx__x_xx_(WelreLio._x_xx_xxxxxxx__xxxx__x__._xxxx__x__x___xx_xxx____ item)
		{
		}

		public void __x___xxxx_____xxx__xx__(Xwt.Window window, bool value)
		{
		}

		public bool _______x_____xxx_x__x_(string path, string destination)
		{
			if (fileManager == null)
			{
				fileManager = new NSFileManager();
			}
			NSError error;
			// NSFileManager creates the link at path pointing to destination; success is judged
			// only by whether error is null.
			fileManager.CreateSymbolicLink(path, destination, out error);
			return error == null;
		}

		public Xwt.Rectangle __xx_x__x____x_xx_____xx(Xwt.Window window, bool value)
		{
			// Returns the current screen bounds; the value argument is not used.
			return window.ScreenBounds;
		}

		public void _xxx__xxxx__x_xx_xxx___(Xwt.Window window, Xwt.Rectangle bounds)
		{
			window.ScreenBounds = bounds;
		}

		public Xwt.Widget ___xx__x___xxxx____x____(Ixlerio.DocumentKind source, bool useWrapper, out Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioWrapperView wrapperView)
		{
			if (!useWrapper)
			{
				// The editor starts with a zero frame. Autoresizing is turned off on the wrapping
				// view, so the two handlers below keep the sizes in step by hand.
				var nativeView = new Ixlerio.MacEditor.IxlerioEditorView(source, new CoreGraphics.CGRect(0f, 0f, 0f, 0f));
				nativeView.__x__x_x__xx_____xxxxx_x();
				var widget = Xwt.Toolkit.CurrentEngine.WrapWidget(nativeView, Xwt.NativeWidgetSizing.External, true);
				GetNativeView(widget).AutoresizesSubviews = false;
				widget.BoundsChanged += (sender, e) =>
				{
					// Compares whole-number widths, so fractional differences do not cause the
					// frame to be set again.
					if ((int)nativeView.Frame.Width != (int)widget.Size.Width)
					{
						nativeView.SetFrameSize(new CoreGraphics.CGSize(widget.Size.Width, (double)nativeView.Frame.Height));
					}
				};
				nativeView.EditorResized += (sender, e) =>
				{
					// When the editor reports a new height, that height becomes the widget's
					// height request and the editor frame is resized to the widget's current
					// width.
					widget.HeightRequest = (double)e.Height;
					nativeView.SetFrameSize(new CoreGraphics.CGSize(widget.Size.Width, (double)e.Height));
				};
				wrapperView = nativeView;
				return widget;
			}

			var wrapper = new Ixlerio.MacEditor._x_x__x_______xxx_x___xx(source);
			wrapperView = wrapper._xx_xx__xxxx_xxx_____;
			// In wrapper mode, the wrapper's event value is passed on to a static handler in
			// another class.
			wrapper._xx_xx_xx__x__x__xx__x += (sender, e) =>
			{
				WelreLio._x_xx_xxxxxxx__xxxx__x__.__xx_xxx_____xx___xxxxxx._x_xx___xx_x_xx____xxxx_(e.________xx_x____xxxx__x);
			};
			return Xwt.Toolkit.CurrentEngine.WrapWidget(wrapper, Xwt.NativeWidgetSizing.External, true);
		}

		public Xwt.KeyEventArgs _x__xxx_x__x_x_____xxxx_(Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs keyEvent)
		{
			// The stored event object must be an NSEvent, because the cast throws otherwise.
			return Xwt.Mac.KeyboardUtil.ToXwtKeyEventArgs((AppKit.NSEvent)keyEvent.__x_xxx_x_x__xx__xx_xxxx);
		}

		public Xwt.Widget _____x__xx_xx__xx_xx_x_x(out WelreLio._x_xx_xxxxxxx__xxxx__x__.IPdfViewer pdfViewer)
		{
			// The object returned through pdfViewer is the same one wrapped as the widget.
			pdfViewer = new __x_x_x_x___x_xx_____x_();
			return Xwt.Toolkit.CurrentEngine.WrapWidget(pdfViewer, Xwt.NativeWidgetSizing.External, true);
		}

		public void ___x_xxx_x_xx__xxx(EventHandler handler)
		{
			FrameTimer._x__x___x_x_xx_(handler, null);
		}

		public void ___xx_xx__xx_xxxxx_x____(EventHandler handler)
		{
			FrameTimer._xxx_xxx___xx_xx__x_x_x_(handler, null);
		}

		public Xwt.Widget ___xxxx_xx___xxx_x_xx__x(out WelreLio._x_xx_xxxxxxx__xxxx__x__.IMediaPlayer mediaPlayer)
		{
			// As with the PDF viewer, the media player returned through the out parameter is also
			// the wrapped native widget.
			mediaPlayer = new ____xxx____x___xxx_xxxx_();
			return Xwt.Toolkit.CurrentEngine.WrapWidget(mediaPlayer, Xwt.NativeWidgetSizing.External, true);
		}

		public bool _x__x_____x_xxxxx___xx_x(string extension)
		{
			// Membership is checked against a static collection on the media player class.
			return ____xxx____x___xxx_xxxx_.____xx___xxx___x_x____.Contains(extension);
		}

		public void _xx_x__________x___x_x_x(bool value)
		{
		}

		public void _xxxxxx_____xx____(Xwt.Window window)
		{
			throw new NotSupportedException();
		}

		public Xwt.Widget __x__xx_xx_x_x___xx___x_(Xwt.Window window, out WelreLio._x___x__xxx_x_x_x____x_x.ISkiaTestView testView)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Shared by all instances; its name is decoded once, when the type is initialized.
		/// </summary>
		private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("\t\u000C\u000E0\u000BáîàØýÀ\u0084üÙÜ\u0088¬\u00A0²\u0094\u008C´\u0092\u008Dmy{kw]Y[W1%6)", "J{\u008E\tÙ]lí¡¿Å"));

		public void _x___xxx_xxxxxxx_x_x_x__(Xwt.Window window, bool value)
		{
		}

		public void ___x_xx_x__x__x_____x__x()
		{
		}

	}
}
