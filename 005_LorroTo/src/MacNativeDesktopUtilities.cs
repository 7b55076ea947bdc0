/*
 * Implements the desktop utility interface on macOS by turning Xwt widgets and windows into their
 * AppKit views and windows (through GetNativeView and GetNativeWindow) and acting on those
 * directly: window chrome and titlebar, coordinate conversion, clipboard, opening files and links,
 * screen capture and helper processes. The instance keeps shared state across calls: the current
 * tracking area for each widget, one titlebar overlay view per window, a list of floating windows
 * that the application activation events hide and show, and a one-second cache of whether the app
 * is frontmost. String literals go through Decode at runtime before use. Several interface members
 * are empty or throw NotSupportedException on this platform.
 */
using AppKit;
using System;
using System.Runtime.InteropServices;
using System.IO;
using Foundation;
using System.Collections.Generic;
using ObjCRuntime;
using System.Diagnostics;
using CoreGraphics;
using ImageIO;
using MobileCoreServices;
using SkiaSharp.Views.Mac;
using Xwt.Backends;
using Xwt.Drawing;
using WelreLio;
using System.Net;
using System.Net.NetworkInformation;
using System.Linq;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using WelreLio.Diagnostics.Logging;
using WelreLio.Stage;
using WelreLio.Skia;
using WelreLio.Transfer;
using System.Threading.Tasks;
using System.Reflection;
using Ixlerio;
using Ixlerio.Mac;
using Ixlerio.Views;

namespace LorroTo
{
	internal sealed class MacNativeDesktopUtilities : INativeDesktopUtilities
	{
		/// <summary>
		/// Created on the first CreateSymbolicLink call and reused for every later call.
		/// </summary>
		private NSFileManager fileManager;
		[DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
		public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
		private static extern bool CGDisplayIsMain(uint display);

		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
		private static extern IntPtr CGDisplayCreateImageForRect(uint display, CGRect rect);

		/// <summary>
		/// Holds the tracking area currently installed on each widget's native view, so
		/// UpdateTrackingArea can remove it before adding a replacement.
		/// </summary>
		private readonly Dictionary<Xwt.Widget, NSTrackingArea> trackingAreas = new Dictionary<Xwt.Widget, NSTrackingArea>();
		/// <summary>
		/// One TitlebarEventView per native window; InstallTitlebarView adds an entry and
		/// UpdateTitlebarView only resizes windows that already have one.
		/// </summary>
		private readonly Dictionary<NSWindow, NSView> titlebarViews = new Dictionary<NSWindow, NSView>();
		/// <summary>
		/// Time of the last real frontmost-app query; together with lastActiveState this lets
		/// IsApplicationActive answer from cache within one second.
		/// </summary>
		private DateTime lastActiveCheck = DateTime.UtcNow;
		private bool lastActiveState = true;
		/// <summary>
		/// Windows shown through ShowFloatingWindow; each is removed when it closes, and the
		/// activation handlers toggle visibility over this list.
		/// </summary>
		private readonly List<NSWindow> floatingWindows = new List<NSWindow>();

		/// <summary>
		/// Subscribes to application activation so that floating windows hide when the app loses
		/// focus and reappear when it regains it.
		/// </summary>
		public MacNativeDesktopUtilities()
		{
			Xwt.Application.Activated += OnApplicationActivated;
			Xwt.Application.Deactivated += OnApplicationDeactivated;
		}

		public static void ClearNativeDictionary()
		{
			new NSMutableDictionary().LowlevelSetObject(IntPtr.Zero, IntPtr.Zero);
		}

		public bool IsLoginItemEnabled() => false;

		/// <summary>
		/// Reads a string from the standard user defaults and compares it with a fixed value; a
		/// missing key gives null, so the result is false.
		/// </summary>
		public bool IsDarkModeEnabled() => NSUserDefaults.StandardUserDefaults.StringForKey(Decode("\u008E¦\u00AD\u0088\u008E»\u0097um}p|GNaM9++", "")) == Decode("tVL.", "HÃÌWap¼¯¶¼\u008FåWJIAb^Ë");

		public bool IsMacOs10_14OrLater()
		{
			return IsOsAtLeast(10, 14);
		}

		/// <summary>
		/// Returns true once the helper process has been started; the shutdown is then queued on
		/// the application thread, so the caller gets its result before the app goes down.
		/// </summary>
		public bool RelaunchApplication(bool restart)
		{
			if (StartRelaunchHelper())
			{
				Xwt.Application.ExecuteOnApplicationThread(delegate
				{
					DesktopApp.Shutdown(true, restart, true, true, false);
				}, true);
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Cuts the entry assembly path just after a marker (its index plus 4 characters) to get
		/// the bundle root, then passes the bundle name, the current process id and that root to a
		/// helper process. Returns true whenever Process.Start does not throw.
		/// </summary>
		private bool StartRelaunchHelper()
		{
			var rootDir = Assembly.GetEntryAssembly().Location;
			var appBundleIndex = rootDir.IndexOf(Decode("»ýÓÚ\u009E", "")) + 4;
			rootDir = rootDir.Substring(0, appBundleIndex);

			var args = string.Format(Decode("O\u000FKÿ«°º³ÄÞÔÉá\u0089¬¢´\u008B\u0085Ï«d{{woP\u000BbK/$+&/*\u000EL\u0003Nû\u00ADÕëÒÅÙÔß±¥¼´±\u0089\u009B\u009EÀ'w!g\u0003", "i5\u0013»Æ9ØÓ"), AppInfo.BundleName, Process.GetCurrentProcess().Id, rootDir);
			Process.Start(new ProcessStartInfo(Decode("", "FIÞl"), args)
			{
				UseShellExecute = false,
			});

			return true;
		}

		public IReadOnlyCollection<string> SupportedFileTypes => throw new NotSupportedException();

		private static bool IsOsAtLeast(int major, int minor)
		{
			// See https://developer.apple.com/library/content/documentation/General/Reference/APIDiffsMacOS10_10SeedDiff/modules/Foundation.html
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}
		
		public string GetOsVersionString()
		{
			return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
		}

		/// <summary>
		/// Returns the physical address of the network interface with a fixed name, as .NET writes
		/// it: uppercase hex digits with no separators. With no such interface it falls back to the
		/// machine serial number and throws when that is empty.
		/// </summary>
		public string GetMacAddress()
		{
			var n = NetworkInterface.GetAllNetworkInterfaces()
	        .Where(nic => nic.Name == Decode("ûË\u009C", "¹¥ \u001Fù\u008C"))
	        .FirstOrDefault();

			if (n == null)
			{
				var serialNumber = SystemInfo.GetSerialNumber();
				if (serialNumber == "")
				{
					throw new Exception(Decode("\u0082°\u0084\u008E\u009F\u009F\"}\u007F7{VXRX-!<>}\t\n\u0011\u0011ééëµïÊÍßÙË³¿±", "Nö°á,AI:"));
				}
				return serialNumber;
			}
			

			return n.GetPhysicalAddress().ToString();
		}

		public IInteractiveFilePreview GetFilePreview(Xwt.Window window)
		{
			throw new NotSupportedException();
		}

		public bool CanHandleNativeView(IntPtr handle)
		{
			throw new NotSupportedException(Decode("", "Z\u0010Ìð"));
		}

		public bool IsTouchBarSupported()
		{
			throw new NotSupportedException(Decode("Jov<PB^MS\"m:4\u0016I\u001E\u0012\u001Bá¬çòÈÛ\u008F÷í\u008DëÿôÀ°\u0087\u009B\u0098k|a4SWKVU%#2x=\u0013\nT\u001Dëñ", "@í¼\u001C\rå\u0005Åî"));
		}

		private NSView GetNativeView(Xwt.Widget widget) => ((Xwt.Mac.ViewBackend)widget.GetBackend()).Widget;

		/// <summary>
		/// Replaces rather than adds: any earlier area for this widget is removed first, so the
		/// view never holds more than one area from this class.
		/// </summary>
		public void UpdateTrackingArea(Xwt.Widget widget)
		{
			NSView view = GetNativeView(widget);

			if (trackingAreas.ContainsKey(widget))
			{
				view.RemoveTrackingArea(trackingAreas[widget]);
				trackingAreas[widget] = null;
			}

			NSTrackingArea trackingArea = CreateTrackingArea(view);
			trackingAreas[widget] = trackingArea;
		}

		/// <summary>
		/// Starts an external tool on filePath and polls every 20 ms until it exits or the summed
		/// delays pass timeout. With timeout 100 the fifth delay gives elapsed 100, which does not
		/// exceed it; the sixth gives 120 and kills the process. Returns the expected output file
		/// in the subfolder, or null when the tool did not create it.
		/// </summary>
		public async Task<string> RunProcessWithTimeout(string filePath, int size, long timeout)
		{
			string outputFolder = DesktopApp.Paths.GetSubfolder(Decode("", "\u001Að\u0017£Ô^q"));
			Directory.CreateDirectory(outputFolder);
			var arguments = Decode(";i\u0004\t", "Ácá\u000Fü¥") + filePath + Decode("þÃÇ\u0082Ø", "") + size.ToString() + Decode("TVí©²", "") + outputFolder + Decode("f", "");
			var process = Process.Start(Decode("ÀÔÒ§£µ¼\u0087", "t\nõ=hm"), arguments);
			// Counts only the requested delays, not real wall-clock time, so the logged figure is
			// a multiple of 20.
			long elapsed = 0L;
			while (!process.HasExited)
			{
				await Task.Delay(20);
				elapsed += 20;
				if (elapsed > timeout)
				{
					process.Kill();
					break;
				}
			}
			Log.Info(LogMessage.Format(Decode("·\u0094nz}}kCI\u0014|'=\u0019:?\u0002\t#\u0008äþæóê\u0084ÂÜ\u0099", "Ë_Sv\u000F±hÜp.ùÌ") + elapsed, Array.Empty<object>()), 179);
			process.Close();

			// The output name is the input file name plus a fixed suffix, placed in the same
			// subfolder the tool was told to write to.
			var exportPath =
				Path.Combine(outputFolder,
					Path.GetFileName(filePath) + Decode("\u001BL--", "\u008F}¿h%\u0096fÙ"));
			if (File.Exists(exportPath))
			{
				return exportPath;
			}

			return null;
		}

		/// <summary>
		/// Runs a process with redirected standard output and parses each non-empty line as a
		/// ProcessExitCode name. A failed Enum.TryParse also overwrites exitCode with the enum's
		/// default value, so the last non-empty line decides the result.
		/// </summary>
		public ProcessExitCode GetProcessExitCode()
		{
			Log.Info(LogMessage.Format(Decode("okui\u0006\n|wN", "\u0082¶¬B\u0099ì±µ"), Array.Empty<object>()), 194);

			var exitCode = ProcessExitCode.None;

			var macServiceUpdateScriptPath = Decode("", "¾Ð_¹ï\u0097dÏ");
			Process process = new Process
			{
				StartInfo = new ProcessStartInfo
				{
					Arguments = macServiceUpdateScriptPath,
					FileName = Decode("", ""),
					UseShellExecute = false,
					RedirectStandardOutput = true,
				}
			};

			process.OutputDataReceived += (sender, e) =>
			{
				Log.Info(LogMessage.Format(Decode("'#-!>ÂªÞíëÖØÀ\u0081â", "") + e.Data, Array.Empty<object>()), 204);
				if (!string.IsNullOrEmpty(e.Data))
				{
					Enum.TryParse(e.Data, out exitCode);

					Log.Info(LogMessage.Format(Decode("", "Sòz\u008Aîï\u0092") + $"{exitCode}", Array.Empty<object>()), 207);
				}
			};

			Log.Info(LogMessage.Format(Decode("ÀÊÖÈáë\u0091èÍ©®±¨\u0091ÓÐÐ", "«)÷ºSê\u0006\u009F") + macServiceUpdateScriptPath + Decode("68lRLFO+'7ypK", "8Ê»R\u0091Çê]¥"), Array.Empty<object>()), 210);
			process.Start();
			// Asynchronous reading must start after Start; with redirected output, the
			// parameterless WaitForExit also waits until the output handler has seen every line,
			// so exitCode is final when it is returned.
			process.BeginOutputReadLine();

			process.WaitForExit();

			Log.Info(LogMessage.Format(Decode("", "¹:.\u000Cw") + $"{exitCode}", Array.Empty<object>()), 214);
			return exitCode;
		}

		/// <summary>
		/// Builds a key value x from the sum of the first four key characters, then XORs character
		/// i of text with (x + 7i) % 255; the modulus binds tighter than the XOR. For a key sum of
		/// 300, index 0 uses 45 and index 1 uses 52. Applying the same key twice restores the
		/// input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char[] toXor = text.ToCharArray();
			char x = (char)(key[0] + key[1] + key[2] + key[3]);
			for (int i = 0; i < toXor.Length; i++)
			{
				toXor[i] = (char)(toXor[i] ^ (x + (i * 7)) % 255);
			}
			return new string(toXor);
		}

		/// <summary>
		/// With InVisibleRect, AppKit ignores the given rect and follows the view's visible rect,
		/// so the area tracks resizes until it is replaced.
		/// </summary>
		private NSTrackingArea CreateTrackingArea(NSView view)
		{
			var trackingArea = new NSTrackingArea(view.Bounds, NSTrackingAreaOptions.ActiveInActiveApp | NSTrackingAreaOptions.InVisibleRect | NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved, view, null);
			view.AddTrackingArea(trackingArea);
			return trackingArea;
		}

		private NSWindow GetNativeWindow(Xwt.Window window) => (NSWindow)Xwt.Toolkit.CurrentEngine.GetNativeWindow(window);

		public void ZoomWindow(Xwt.Window window)
		{
			var nativeWindow = GetNativeWindow(window);

			nativeWindow.Zoom(null);
		}

		public void MinimizeWindow(Xwt.Window window)
		{
			GetNativeWindow(window).Miniaturize(null);
		}

		public void RestoreWindow(Xwt.Window window)
		{
			GetNativeWindow(window).Deminiaturize(null);
		}

		/// <summary>
		/// A null window counts as not minimized, so no native window lookup happens.
		/// </summary>
		public bool IsWindowMinimized(Xwt.Window window)
		{
			if (window == null)
			{
				return false;
			}
			return GetNativeWindow(window).IsMiniaturized;
		}

		public Xwt.Point GetWidgetLocation(Xwt.Widget widget)
		{
			var view = GetNativeView(widget);
			// Converts native widget coordinates to parent window coordinates
			 return new Xwt.Point(
				Xwt.Mac.Util.WidgetX(view),
				Xwt.Mac.Util.WidgetY(view)
			 );
		}

		public void SetMouseDownCanMoveWindow(Xwt.Widget widget, bool value)
		{
			this.SetMouseDownCanMoveWindow(widget, value, false);
		}

		/// <summary>
		/// When canMove is true the flag is set up the whole parent chain, because a parent that
		/// cannot move the window would block dragging. The window-level flags are set only for the
		/// widget first passed in. Clearing the flag affects only that widget; its parents keep
		/// their value.
		/// </summary>
		private void SetMouseDownCanMoveWindow(Xwt.Widget widget, bool canMove, bool isParent)
		{
			var view = this.GetNativeView(widget);
			if (!isParent && canMove)
			{
				NSWindow window = view.Window;
				if (window != null)
				{
					window.MovableByWindowBackground = true;
					window.IsMovable = true;
				}
			}
			((Xwt.Mac.ViewBackend)widget.GetBackend()).MouseDownCanMoveWindow = canMove;
			if (canMove)
			{
				Xwt.Widget parent = widget.Parent;
				if (parent != null)
				{
					SetMouseDownCanMoveWindow(parent, canMove, true);
				}
			}
		}

		public void SetWantsLayer(Xwt.Widget widget, bool value)
		{
			GetNativeView(widget).WantsLayer = value;
		}

		public void SetCornerRadius(Xwt.Widget widget, float radius)
		{
			// Make the content view's 'layer' backed in order for corner radius to take effect
			NSView view = GetNativeView(widget);
			if (!view.WantsLayer)
			{
				view.WantsLayer = true;
			}

			view.Layer.CornerRadius = radius;
		}

		/// <summary>
		/// Returns the view's rectangle in top-left-origin screen space, or Rectangle.Zero when the
		/// view is not in a window. Example: primary screen height 900 and top 0, window frame Y
		/// 100 and height 400, so the flipped window top is 900 - 100 - 400 = 400 and its bottom is
		/// 800. A view at Y 50 and height 100 inside the window gets y = 800 - 50 - 100 = 650.
		/// </summary>
		public Xwt.Rectangle GetWindowRectangle(Xwt.Widget widget)
		{
			NSView view = this.GetNativeView(widget);
			if (view.Window == null)
			{
				return Xwt.Rectangle.Zero;
			}

			var windowFrame = view.Window.Frame;
			var frameRectangle = new Xwt.Rectangle((double)windowFrame.X,
				(double)windowFrame.Y,
				(double)windowFrame.Width,
				(double)windowFrame.Height);
			var flippedFrame = new Xwt.Rectangle(frameRectangle.X,
				Xwt.Desktop.PrimaryScreen.Bounds.Height + Xwt.Desktop.PrimaryScreen.Bounds.Top -
				frameRectangle.Y - frameRectangle.Height,
				frameRectangle.Width, frameRectangle.Height);

			var rectInWindow = view.ConvertRectToView(view.Bounds, null);
			// Only X is taken from the screen conversion; y is derived from the flipped frame
			// because AppKit screen Y grows upward.
			var rectOnScreen = view.Window.ConvertRectToScreen(rectInWindow);
			double y = flippedFrame.Bottom - (double)rectInWindow.Y -
			                                         (double)rectInWindow.Height;

			return new Xwt.Rectangle((double)rectOnScreen.X,
				y,
				(double)view.Frame.Width,
				(double)view.Frame.Height);
		}

		/// <summary>
		/// Shifts a point by the primary screen's top-left corner; with the screen at (0, 0) the
		/// point is returned unchanged.
		/// </summary>
		public Xwt.Point ToScreenCoordinates(Xwt.Point point)
		{
			point.Y = point.Y + Xwt.Desktop.PrimaryScreen.Bounds.Top;
			point.X = point.X + Xwt.Desktop.PrimaryScreen.Bounds.Left;
			return point;
		}

		public bool IsWidgetRealized(Xwt.Widget widget)
		{
			return true;
		}

		public Xwt.Point GetWidgetScreenLocation(Xwt.Widget widget)
		{
			return GetWindowRectangle(widget).Location;
		}

		public Xwt.Rectangle GetWidgetBounds(Xwt.Widget widget)
		{
			var value = GetNativeView(widget);
			// Converts native widget coordinates to parent window coordinates
			return new Xwt.Rectangle(Xwt.Mac.Util.WidgetX(value), Xwt.Mac.Util.WidgetY(value),
				widget.Size.Width, widget.Size.Height);
		}

		/// <summary>
		/// Mirrors y within the parent window's height: in a 600-high window, y 100 becomes 500.
		/// Requires the widget to have a parent window.
		/// </summary>
		public Xwt.Point FlipPointY(
			Xwt.Widget widget,
			Xwt.Point point
		)
		{
			// Flip y coordinates
			point.Y = widget.ParentWindow.Size.Height - point.Y;
			return point;
		}

		public void EnableMouseMovedEvents(Xwt.Window window)
		{
			GetNativeWindow(window).AcceptsMouseMovedEvents = true;
		}

		public void MakeWindowTransparent(Xwt.Window window)
		{
			NSWindow nativeWindow = GetNativeWindow(window);
			nativeWindow.BackgroundColor = NSColor.Clear;
			// This could be a performance issue, being non-opaque
			nativeWindow.IsOpaque = false;
		}

		/// <summary>
		/// Content must be set before the native window is fetched and changed. A transparent
		/// titlebar with a full-size content view lets the content extend under the titlebar area.
		/// The overlay is installed now and again after every resize.
		/// </summary>
		public void SetupCustomTitlebar(
			Xwt.Window window,
			Xwt.Widget content,
			int offsetX,
			int offsetY,
			Func<IPointerHandler, double, double, Xwt.PointerButton, bool> pointerHandler,
			Func<Xwt.Rectangle> getTitlebarBounds
		)
		{
			window.Content = content;
			NSWindow nativeWindow = GetNativeWindow(window);
			nativeWindow.TitlebarAppearsTransparent = true;
			nativeWindow.StyleMask |= NSWindowStyle.FullSizeContentView;
			InstallTitlebarView(nativeWindow, offsetX, offsetY,
				pointerHandler, getTitlebarBounds);

			nativeWindow.DidResize += (sender, e) =>
			{
				InstallTitlebarView(nativeWindow, offsetX, offsetY,
					pointerHandler, getTitlebarBounds);
			};
		}

		public void UpdateTitlebarView(Xwt.Window window, Func<Xwt.Rectangle> getTitlebarBounds)
		{
			UpdateTitlebarView(GetNativeWindow(window), getTitlebarBounds);
		}

		/// <summary>
		/// Only windows already holding an overlay are resized; the overlay is laid at y 0 with a
		/// fixed height of 16, taking x and width from the callback.
		/// </summary>
		private void UpdateTitlebarView(NSWindow nativeWindow, Func<Xwt.Rectangle> getTitlebarBounds)
		{
			int index = titlebarViews.ContainsKey(nativeWindow) ? 0 : -1;
			if (index >= 0)
			{
				Xwt.Rectangle bounds = getTitlebarBounds();
				titlebarViews[nativeWindow].Frame = new CGRect(bounds.X, 0.0, bounds.Width, 16.0);
			}
		}

		/// <summary>
		/// Walks the window's view tree breadth-first from the content view's superview for four
		/// levels, root included. A view whose description and type name both match is shifted by
		/// the offsets and not descended into. On the first match for a window, a TitlebarEventView
		/// is added beside it in its superview; later matches and later calls only shift. The
		/// overlay is then sized through UpdateTitlebarView.
		/// </summary>
		private void InstallTitlebarView(
			NSWindow nativeWindow,
			int offsetX,
			int offsetY,
			Func<IPointerHandler, double, double, Xwt.PointerButton, bool> pointerHandler,
			Func<Xwt.Rectangle> getTitlebarBounds
		)
		{
			NSView root = nativeWindow.ContentView.Superview;
			// Traverse all the view components looking for the framework titlebar
			int maxDepth = 4; // Levels to search for the titlebar

			// We're going to do this in a breadth-first manner
			List<NSView> currentLevel = new List<NSView>();
			List<NSView> nextLevel = new List<NSView>();
			int depth = 0;

			nextLevel.Add(root);

			while (depth < maxDepth)
			{
				// Moves the queued children into the level being scanned, so each pass handles
				// exactly one depth.
				currentLevel.AddRange(nextLevel);
				nextLevel.Clear();

				foreach (NSView value in currentLevel)
				{
					if (value == null)
					{
						continue;
					}

					if (value.ToString()
						.StartsWith(Decode("¢úâàî©\u00AD¢³", "\u0086º¼\u00A0'"), StringComparison.InvariantCulture)
					    && value.GetType().ToString() == Decode("\u0080¸¿\u009D´\u0090Å¼ªC}{brJ", "Z\u0004nô"))
					{
						var containerRect = value.Frame;
						containerRect.X += offsetX;
						containerRect.Y -= offsetY;
						value.Frame = containerRect;
						if (!titlebarViews.ContainsKey(nativeWindow))
						{
							titlebarViews[nativeWindow] =
								new TitlebarEventView(pointerHandler);
							value.Superview.AddSubview(titlebarViews[nativeWindow]);
							
						}
						continue;
					}

					var subView = value.Subviews;
					foreach (var subviews in subView)
					{
						nextLevel.Add(subviews);
					}
				}

				depth++;
				currentLevel.Clear();
			}

			UpdateTitlebarView(nativeWindow, getTitlebarBounds);
		}

		public void ApplyVibrantAppearance(Xwt.Window window)
		{
			NSWindow nativeWindow = GetNativeWindow(window);
			// Sets a 24-bit RGB depth limit, then picks the vibrant dark or light appearance from
			// the app theme.
			nativeWindow.DepthLimit = NSWindowDepth.TwentyfourBitRgb;
			if (DesktopApp.IsDarkTheme)
			{
				nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
				return;
			}
			nativeWindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
		}

		/// <summary>
		/// Does nothing when the parent widget is not in a window. The child's opacity is 0 while
		/// it is attached above the parent and set back to 1 after.
		/// </summary>
		public void AttachWindowAbove(Xwt.Window window, Xwt.Widget parentWidget)
		{
			NSWindow parentWindow = GetNativeView(parentWidget).Window;
			if (parentWindow != null)
			{
				((Xwt.WindowFrame)window).Opacity = 0.0;
				NSWindow nativeWindow = GetNativeWindow(window);
				parentWindow.AddChildWindow(nativeWindow, NSWindowOrderingMode.Above);
				((Xwt.WindowFrame)window).Opacity = 1.0;
			}
		}

		public void AttachChildWindow(Xwt.Window window, Xwt.Widget parentWidget)
		{
			NSWindow nativeWindow = GetNativeWindow(window);
			GetNativeView(parentWidget).Window.AddChildWindow(nativeWindow, NSWindowOrderingMode.Below);
		}

		public void ShowIsolatedUi()
		{
			if (DesktopSession.Current != null)
			{
				((IsolatedUiHost)DesktopSession.Current.View).ShowIsolatedUi();
			}
		}

		public void SetWindowShadow(Xwt.Window window, bool hasShadow)
		{
			NSWindow nativeWindow = GetNativeWindow(window);
			nativeWindow.HasShadow = hasShadow;
		}

		public void RemoveWindowShadow(Xwt.Window window)
		{
			NSWindow nativeWindow = GetNativeWindow(window);
			nativeWindow.HasShadow = false;
		}

		public void SetInsertionPointColor(Xwt.TextEntry entry, Xwt.Drawing.Color color)
		{
			var backend = (Xwt.Mac.TextEntryBackend)entry.GetBackend();
			backend.Widget.Cell.FieldEditorForView(backend.ViewObject.View).InsertionPointColor =
				NSColor.FromRgba((nfloat)color.Red, (nfloat)color.Green, (nfloat)color.Blue,
					(nfloat)color.Alpha);
		}

		public bool IsKeyWindow(Xwt.Window window) => GetNativeWindow(window).IsKeyWindow;

		/// <summary>
		/// Answers from cache when the last query was at most one second ago. Example: a query at t
		/// = 0 is reused at t = 0.5, while a call at t = 1.2 queries again and restarts the window.
		/// </summary>
		public bool IsApplicationActive()
		{
			DateTime now = DateTime.UtcNow;
			if (now.Subtract(lastActiveCheck).TotalSeconds <= 1.0)
			{
				return lastActiveState;
			}
			lastActiveState = QueryApplicationActive();
			lastActiveCheck = now;
			return lastActiveState;
		}

		/// <summary>
		/// The app counts as active only when the frontmost application's bundle identifier equals
		/// this process's; a missing frontmost app, a missing identifier or an exception gives
		/// false.
		/// </summary>
		private bool QueryApplicationActive()
		{
			if (NSWorkspace.SharedWorkspace.FrontmostApplication == null || NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
			{
				return false;
			}
			try
			{
				return !(NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier != NSRunningApplication.CurrentApplication.BundleIdentifier);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A path that exists neither as a file nor as a folder returns an error before AppKit is
		/// called. If the default open fails, it retries once with an explicit application name;
		/// the second call's result is not checked.
		/// </summary>
		public OpenResult OpenFile(string path)
		{
			if (!File.Exists(path) && !Directory.Exists(path))
			{
				return OpenResult.FileOrFolderDoesntExistError;
			}
			try
			{
                if (!NSWorkspace.SharedWorkspace.OpenFile(path)) NSWorkspace.SharedWorkspace.OpenFile(path, Decode("\\HFKSO", ""));
				return OpenResult.Success;
			}
			catch (Exception exception)
			{
                Log.Error(LogMessage.Format(Decode("ª\u0092\u0093nlt7jJ\u000C\\J$&o", "") + path + Decode("ÐÚÞ", "\u0096·\r\u0095Å¬Û=èÀÌ") + $"{exception}", Array.Empty<object>()), 531);
				return OpenResult.GeneralError;
			}
		}

		public void RevealFile(string path)
		{
			NSWorkspace.SharedWorkspace.SelectFile(path, path);
		}

		/// <summary>
		/// ArgumentList passes the trimmed URL as one argument, so spaces or quotes in it need no
		/// escaping.
		/// </summary>
		public OpenResult OpenUrl(string url)
		{
			try
			{
				var startInfo = new ProcessStartInfo(Decode("ÜÊ¤¦", "ïG\u0015gX~iLðîú\u000C\u0016ô\u00031\u0019"));
				startInfo.ArgumentList.Add(url.Trim());
				Process.Start(startInfo);
				return OpenResult.Success;
			}
			catch (Exception exception)
			{
                Log.Error(LogMessage.Format(Decode("åßÍÐÌ·£¾¶ÿ\u0089\u009D\u0091\u0095jdv8jTA\u0014", "") + url + Decode("", "Æ\u0085FO9Ü£<*4\u0015§ú") + exception.Message, Array.Empty<object>()), 546);
				return OpenResult.GeneralError;
			}
		}

		/// <summary>
		/// Puts the native view inside an empty VBox's native view with width and height
		/// autoresizing, so it fills the box as the box is sized.
		/// </summary>
		private Xwt.Widget WrapNativeView(NSView nativeView)
		{
			Xwt.VBox container = new Xwt.VBox();

			NSView containerView = (NSView)Xwt.Toolkit.CurrentEngine.GetNativeWidget(container);
			nativeView.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			containerView.AddSubview(nativeView);

			return container;
		}

		/// <summary>
		/// Sets both the icon size and the widget's width and height requests to size, so the
		/// wrapped image view gets a square of that many points.
		/// </summary>
		public Xwt.Widget CreateFileIconWidget(string path, int size)
		{
			NSImage icon = NSWorkspace.SharedWorkspace.IconForFile(path);
			icon.Size = new CGSize((float)size, (float)size);
			NSImageView imageView = new NSImageView();
			imageView.Image = icon;
			Xwt.Widget fimg = WrapNativeView(imageView);
			Xwt.Widget fimg_ex = fimg;
			fimg_ex.WidthRequest = fimg_ex.HeightRequest = size;
			return fimg;
		}

		/// <summary>
		/// Without a size, the icon is wrapped as is. With a size, the temporary wrapper is
		/// disposed once the box-sized image has been made. Any exception is logged with its stack
		/// trace and gives null.
		/// </summary>
		public Image GetFileIcon(
			string path,
			int? size)
		{
			try
			{
				var icon = NSWorkspace.SharedWorkspace.IconForFile(path);

				if (size.HasValue)
				{
					using (var temp = Image.FromNativeImage(icon))
					{
						return temp.WithBoxSize(size.Value);
					}
				}
				else
				{
					return Image.FromNativeImage(icon);
				}
			}
			catch (Exception e)
			{
                Log.Error(LogMessage.Format(e.Message + Decode("\u0016", "ðO\u0002Ù\u000Bò¹") + e.StackTrace,
					Array.Empty<object>()), 580);
				return null;
			}
		}

		/// <summary>
		/// Round-trips the image through TIFF data into Core Image, runs a color-invert filter,
		/// renders that output through an NSCIImageRep into a new NSImage of the original pixel
		/// size, and disposes the intermediate objects. WithSize keeps the Xwt logical size of the
		/// input.
		/// </summary>
		public Image InvertImage(Image image)
		{
			var ns = image.GetBackend() as NSImage;
			var nsTiff = CoreImage.CIImage.FromData(ns.AsTiff());
			var ciFilter = new CoreImage.CIColorInvert()
			{
				InputImage = nsTiff
			};
			var rep = new NSCIImageRep(ciFilter.OutputImage);

			var result = new NSImage(rep.CGImage, ns.Size);
			nsTiff.Dispose();
			ciFilter.Dispose();
			rep.Dispose();
			return Image.FromNativeImage(result).WithSize(image.Size);
		}
		public Image ImageFromBitmap(SkiaSharp.SKBitmap bitmap)
		{
			return Image.FromNativeImage(bitmap.ToNSImage());
		}


		public void ToggleFullScreen(Xwt.Window window)
		{
			GetNativeWindow(window).ToggleFullScreen(null);
		}

		public void DisableWidgetLayer(Xwt.Widget widget)
		{
		}

		public void EnableWidgetLayer(Xwt.Widget widget)
		{
		}

		public IStageView CreateStageView(IStageController controller)
		{
			if (DesktopApp.Preferences.UseExperimentalStage)
			{
				return new ExperimentalStageView(controller);
			}
			return new MacStageView(controller);
		}

		public IAttachmentWebView CreateAttachmentWebView(AttachmentWebViewKind kind, Action<string> onNavigate)
		{
			if (kind == AttachmentWebViewKind.Default)
			{
				return new DefaultAttachmentWebView(kind, onNavigate);
			}
			return new AlternateAttachmentWebView(kind, onNavigate);
		}

		public string[] GetDroppedFiles() => (string[])DragDropData.GetData(Xwt.TransferDataType.Uri);

		public void CopyFileToClipboard(string path)
		{
			NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
			NSArray ns = NSArray.FromNSObjects(new NSString(path));
			pasteboard.ClearContents();
			pasteboard.DeclareTypes(new string[]
			{
				(string)NSPasteboard.NSFilenamesType
			}, null);
			pasteboard.SetPropertyListForType(ns, (string)NSPasteboard.NSFilenamesType);
		}

		/// <summary>
		/// Three cases: one text item goes out as a plain string; a list with no text items goes
		/// out as a file-name list of each item's Path; anything else, such as two text items or
		/// text mixed with files, is serialized into the app's own data type. An empty list takes
		/// the second branch and declares an empty file-name list.
		/// </summary>
		public void CopyToClipboard(List<ClipboardItem> items)
		{
			var pasteboard = NSPasteboard.GeneralPasteboard;
			pasteboard.ClearContents();

			if (items.Count == 1 &&
			    items[0].Kind == ClipboardContent.ContentKind.Text)
			{
				// Humble text case
				pasteboard.SetStringForType(items[0].Text,
					(string)NSPasteboard.NSPasteboardTypeString);
			}
			else if (!items.Any(item =>
				         item.Kind == ClipboardContent.ContentKind.Text))
			{
				//write to pasteboard
				var ns = new NSObject[items.Count];
				for (int i = 0; i < ns.Length; i++)
				{
					ns[i] = new NSString(items[i].Path);
				}
				NSArray array = NSArray.FromNSObjects(ns);

				var types = new List<string>();
				types.Add((string)NSPasteboard.NSFilenamesType);
				pasteboard.DeclareTypes(types.ToArray(), null);
				pasteboard.SetPropertyListForType(array, (string)NSPasteboard.NSFilenamesType);
			}
			else
			{
				var dataTypes = new List<string>();
				dataTypes.Add(DesktopApp.ClipboardDataType);
				pasteboard.DeclareTypes(dataTypes.ToArray(), null);
				var pasteData = NSData.FromArray(ClipboardContent.Serialization.ClipboardPayload.Create(items).ToBytes());
				pasteboard.SetDataForType(pasteData, DesktopApp.ClipboardDataType);
			}
		}

		/// <summary>
		/// Only the app's own data type counts, so a pasteboard holding just plain text or file
		/// names reports false.
		/// </summary>
		public bool HasClipboardItems => NSPasteboard.GeneralPasteboard.GetDataForType(DesktopApp.ClipboardDataType) != null;

		/// <summary>
		/// Expects HasClipboardItems to be true; the data is read from the app's own type only.
		/// </summary>
		public ClipboardContent.Serialization.ClipboardPayload GetClipboardItems()
		{
			var data = NSPasteboard.GeneralPasteboard.GetDataForType(DesktopApp.ClipboardDataType).ToArray();
			return ClipboardContent.Serialization.ClipboardPayload
				.FromBytes(data);
		}

		public Double GetTitlebarHeight() => 22d;

		/// <summary>
		/// A null target sends the selector along the responder chain, starting at the first
		/// responder, so the focused control handles it.
		/// </summary>
		private void SendAction(string action)
		{
			NSApplication sharedApplication = NSApplication.SharedApplication;
			ObjCRuntime.Selector selector = new ObjCRuntime.Selector(action);
			sharedApplication.SendAction(selector, null, null);
		}

		public void Cut()
		{
			SendAction(Decode("ÒÍËü", ""));
		}

		public void Copy()
		{
			SendAction(Decode("¥¢¤¢Ø", ""));
		}

		public void Paste()
		{
			SendAction(Decode("\u0083\u009Bq}u-", "\u008Aà¦á4\u0080FÃO\u0017Ù¸GhÈ\u0010ó"));
		}

		public void SelectAll()
		{
			SendAction(Decode("\u0004\u001BééðîàÄÃ\u008C", "h5»\u001Eº"));
		}

		public string[] GetFontFamilies() => NSFontManager.SharedFontManager.AvailableFontFamilies;

		public void Undo()
		{
			SendAction(Decode("3#04X", "Ê$I\u000E)?,¡£"));
		}

		public void Redo()
		{
			SendAction(Decode("ïÁÏÝ\u0083", "l,\"â\u0098É@"));
		}

		public bool UsesGlobalMenuBar => true;

		public bool NativeEventsEnabled
		{
			get => NativeEventBridge.IsEnabled;
			set => NativeEventBridge.IsEnabled = value;
		}

		/// <summary>
		/// Replaces one substring, turns every whitespace character into a plain space, URL-encodes
		/// the result (a space becomes '+'), swaps one more character, and adds a prefix. If NSUrl
		/// construction throws, the failure is logged and nothing is opened.
		/// </summary>
		public void SearchWeb(string query)
		{
			string address = query;
			address = address.Replace(Decode("Ülkcg%", "\u008Dî´Éõó\u0092"), Decode(" ", "+õ\u0082\\]Z{ùj\u008E\n"));
			address = new string(address.ToCharArray().Select(c => char.IsWhiteSpace(c) ? ' ' : c).ToArray());
			address = WebUtility.UrlEncode(address);
			address = address.Replace(Decode("\u008A", "¢H·þ>¼j\u0096"), Decode("c\u007Fd", "\u0094º3Ã`1¤}G`þYê"));
			address = Decode("", "") + address;

			NSUrl url = null;

			try
			{
				url = new NSUrl(address);
			}
			catch (Exception ex)
			{
				Log.Warning(LogMessage.Format(Decode("i^MS\"m:4\u0016I\u0013\u0005\u001Bäøöºïûúäñä¤°³\u0085\u0084\u009AÕ\u009Avd\u007F9SS\\\\R$jv#o\u001BJ~\0²ô", "Ô-P×\u001E\u0093Õ\rí?"),
					address, ex.Message), 757);
			}


			if (url != null) NSWorkspace.SharedWorkspace.OpenUrl(url);
		}

		/// <summary>
		/// screenId must be a decimal display number, or Convert.ToUInt32 throws. A null capture is
		/// logged and no file is written. Owning the handle lets Dispose release the CGImage; the
		/// destination is set up for exactly one PNG image.
		/// </summary>
		public void CaptureScreen(string filePath, string screenId, Xwt.Rectangle bounds)
		{
			uint displayId = Convert.ToUInt32(screenId);
			CGRect rect = new CGRect(
				(nfloat)bounds.X,
				(nfloat)bounds.Y,
				(nfloat)bounds.Width,
				(nfloat)bounds.Height);
			var image = CGDisplayCreateImageForRect(displayId, rect);
			if (image == IntPtr.Zero)
			{
				Log.Error(LogMessage.Format(Decode("ÍóðÌÂÊ\u0095È¬ê£½«\u0094\u0084\u0091\u008Df*xu~AH", ""), Array.Empty<object>()), 778);
				return;
			}

			CGImage cgi = ObjCRuntime.Runtime.GetINativeObject<CGImage>(image, true);

			using (CGImageDestination d = CGImageDestination.Create(NSUrl.FromFilename(filePath), (string)UTType.PNG,
				       1))
			{
				d.AddImage(cgi, (CGImageDestinationOptions)null);
				d.Close();
			}

			cgi.Dispose();
		}

		public void RunAppleScript(string argument)
		{
			// Backslashes are escaped before quotes; the other order would double the backslashes
			// added for quotes. Example: a"b becomes a\"b. A null argument adds nothing to the
			// script. The error output is discarded.
			_ = new NSAppleScript(Decode("H'=p6\u0018\u000C\0\u0016Zõç¯¾Íëøûáà¡§¹¹ÃÈ", "") + argument?.Replace("\\", "\\\\").Replace("\"", "\\\"") + Decode("", "") + Decode("", "\u009Afö_f") + Decode("=5;2E\r\u0003\níáì÷éÍÄÜ\u0099â\u0081§»¸\u0086\u0098ÓØth.t\u007FWCGYK#", "\u000CÖ¾§s:")).ExecuteAndReturnError(out _);
		}

		/// <summary>
		/// Runs on the platform thread: shows the window and blocks in a modal loop until StopModal
		/// is called.
		/// </summary>
		public void RunModal(Xwt.Window window, Xwt.Window parent)
		{
			Xwt.Toolkit.CurrentEngine.InvokePlatformCode(delegate
			{
				((Xwt.WindowFrame)window).Show();
				NSApplication.SharedApplication.RunModalForWindow(GetNativeWindow(window));
			});
		}

		public void StopModal(Xwt.Window window)
		{
			NSApplication.SharedApplication.StopModal();
		}

		/// <summary>
		/// Raises the window to the modal-panel level and tracks it so the activation handlers can
		/// hide and show it; the WillClose handler stops tracking once it closes.
		/// </summary>
		public void ShowFloatingWindow(Xwt.Window window, Xwt.Widget owner)
		{
			((Xwt.WindowFrame)window).Show();
			NSWindow nativeWindow = GetNativeWindow(window);
			nativeWindow.Level = NSWindowLevel.ModalPanel;
			floatingWindows.Add(nativeWindow);
			nativeWindow.WillClose += delegate
			{
				floatingWindows.Remove(nativeWindow);
			};
		}

		private void OnApplicationDeactivated(object sender, EventArgs e)
		{
			foreach (NSWindow window in floatingWindows)
			{
				window.IsVisible = false;
			}
		}

		private void OnApplicationActivated(object sender, EventArgs e)
		{
			foreach (NSWindow window in floatingWindows)
			{
				window.IsVisible = true;
			}
		}

		public void ShowCharacterPalette()
		{
			SendAction(Decode("", "XùÉN\u0015ªtJ¤úß\r5\u000B"));
		}

		public void HideApplication()=> NSApplication.SharedApplication.Hide(NSApplication.SharedApplication);

		public void HideOtherApplications() => NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication);

		public void UnhideAllApplications() => NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication);

		public bool IsTabletModeEnabled() => false;

		/// <summary>
		/// Resolves each widget to the view that really takes focus (a NativeFocusWidget's
		/// FocusView, or an aligned container's child), then links the views into a ring. With
		/// three views: 0 goes to 1, 1 to 2, and 2 back to 0. A single view points to itself; an
		/// empty array does nothing.
		/// </summary>
		public void SetTabOrder(Xwt.Widget[] widgets)
		{
			NSView[] views = new NSView[widgets.Length];
			for (int i = 0; i < views.Length; i++)
			{
				widgets[i].CanGetFocus = true; // Default can't be focused
				views[i] = GetNativeView(widgets[i]);
				if (widgets[i] is NativeFocusWidget)
				{
					var tmptemp =
						widgets[i] as
							NativeFocusWidget;
					views[i] = (NSView)tmptemp.FocusView;
				}

				if (views[i] is Xwt.Mac.CustomAlignedContainer)
				{
					views[i] =
						(views[i] as Xwt.Mac.CustomAlignedContainer).Child;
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
		public double GetWindowScaleFactor(Xwt.Window window)
		{
			throw new NotSupportedException();
		}

		public void SetWindowAccessibilityId(Xwt.Window window, string identifier)
		{
		}

		public void SetWidgetAccessibility(Xwt.Widget widget, string identifier, string label)
		{
		}

		public void SetMenuAccessibilityId(Xwt.Menu menu, string identifier)
		{
		}

		public void SetMenuItemAccessibilityId(Xwt.MenuItem menuItem, string identifier)
		{

		}

		public void AttachSession(DesktopSession session)
		{
		}

		public void SetWindowTopMost(Xwt.Window window, bool topMost)
		{
		}
		
		/// <summary>
		/// Success is judged only by whether AppKit reported an error.
		/// </summary>
		public bool CreateSymbolicLink(string path, string destination)
		{
			if (this.fileManager == null)
			{
				this.fileManager = new NSFileManager();
			}
			this.fileManager.CreateSymbolicLink(path, destination, out NSError nSError);
			return nSError == null;
		}

		public Xwt.Rectangle GetScreenBounds(Xwt.Window window, bool includeFrame) => window.ScreenBounds;

		public void SetScreenBounds(Xwt.Window window, Xwt.Rectangle bounds) => window.ScreenBounds = bounds;

		/// <summary>
		/// Without a host view, the editor is wrapped directly and its size is managed by hand:
		/// width follows the widget's bounds, and height follows the editor's HeightChanged, which
		/// also updates HeightRequest so the layout grows with the content. With a host view, link
		/// clicks are routed to LinkHandler.
		/// </summary>
		public Xwt.Widget CreateIxlerioWidget(
			EditorContent content,
			bool useHostView,
			out IIxlerioWrapperView wrapperView
		)
		{
			if (!useHostView)
			{
				var editorView = new IxlerioEditorView(content, new CGRect(0, 0, 0, 0));
				editorView.Init();
				Xwt.Widget widget = Xwt.Toolkit.CurrentEngine.WrapWidget(editorView, Xwt.NativeWidgetSizing.External, true);
				GetNativeView(widget).AutoresizesSubviews = false;										// Set autoresizes subviews to false since we are controlling it via
				widget.BoundsChanged += (sender, e) =>
				{
					// Widths are compared as truncated integers, so 300.4 and 300.9 both count as
					// 300 and cause no resize.
					if ((int)editorView.Frame.Width != (int)widget.Size.Width)
					{
						editorView.SetFrameSize(new CGSize(widget.Size.Width, (double)editorView.Frame.Height));
					}
				};
				editorView.HeightChanged += (sender, e) =>
				{
					widget.HeightRequest = (double)e.Height;
					editorView.SetFrameSize(new CGSize(widget.Size.Width, (double)e.Height));
				};

                wrapperView = editorView;
				return widget;
			}

			var hostView = new IxlerioHostView(content);

			wrapperView = hostView.WrapperView;

			hostView.LinkClicked += (sender, e) => LinkHandler.Open(e.Url);
			return Xwt.Toolkit.CurrentEngine.WrapWidget(hostView, Xwt.NativeWidgetSizing.External, true);
		}

		public Xwt.KeyEventArgs ToKeyEventArgs(IxlerioKeyEvent keyEvent) => Xwt.Mac.KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent.NativeEvent);

		public Xwt.Widget CreatePdfViewer(out IPdfViewer pdfViewer)
		{
			pdfViewer = new PdfViewerWidget();
			return Xwt.Toolkit.CurrentEngine.WrapWidget(pdfViewer, Xwt.NativeWidgetSizing.External, true);
		}

		public void AddNativeEventHandler(EventHandler handler)
		{
			NativeEventBridge.AddHandler(handler, null);
		}

		public void RemoveNativeEventHandler(EventHandler handler)
		{
			NativeEventBridge.RemoveHandler(handler, null);
		}

		public Xwt.Widget CreateMediaPlayer(out IMediaPlayer mediaPlayer)
		{
			mediaPlayer = new MediaPlayerView();
			return Xwt.Toolkit.CurrentEngine.WrapWidget(mediaPlayer, Xwt.NativeWidgetSizing.External, true);
		}

		public bool IsMediaFileSupported(string extension)
		{
			return MediaPlayerView.SupportedExtensions.Contains(extension);
		}

		public void SetLoginItemEnabled(bool value)
		{
		}

		public void ApplyWindowBackdrop(Xwt.Window window)
		{
			throw new NotSupportedException();
		}
		
		public Xwt.Widget CreateSkiaTestView(Xwt.Window window, out ISkiaTestView testView)
		{
			throw new NotSupportedException();
		}

		public void SetWindowDarkTitlebar(Xwt.Window window, bool dark)
		{
		}

		public void RefreshTheme()
		{
		}

		private static readonly ILogger Log = LogManager.GetLogger(Decode("¶\u0081\u0095µ\u008CgdzVCJ\u001Ez_&\u00022.\u0008\u001E\n2\u0018÷àæöÐòÚÜÐª¾¸½¬", ""));
	}
}
