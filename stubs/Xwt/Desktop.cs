// Stand-in for the Xwt UI toolkit (headless): the desktop with one virtual screen, the pointer location and the active window.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public class Screen
	{
		internal Screen (Rectangle bounds, Rectangle visibleBounds, double scaleFactor, string deviceName)
		{
			Bounds = bounds;
			VisibleBounds = visibleBounds;
			ScaleFactor = scaleFactor;
			DeviceName = deviceName;
		}

		public Rectangle Bounds { get; }
		public Rectangle VisibleBounds { get; }
		public double ScaleFactor { get; }
		public string DeviceName { get; }
	}

	public static class Desktop
	{
		static readonly List<Screen> screens = new List<Screen> {
			new Screen (new Rectangle (0, 0, 1920, 1080), new Rectangle (0, 25, 1920, 1055), 1, "headless")
		};
		static readonly List<WindowFrame> stack = new List<WindowFrame> ();

		public static IReadOnlyList<Screen> Screens => screens;
		public static Screen PrimaryScreen => screens[0];

		/// <summary>Where the pointer is; a host (or the code) may move it.</summary>
		public static Point MouseLocation { get; set; }

		public static event EventHandler ScreensChanged;

		internal static void RaiseScreensChanged () => ScreensChanged?.Invoke (null, EventArgs.Empty);

		internal static Screen GetScreenAtLocation (double x, double y) => screens.FirstOrDefault (s => s.Bounds.Contains (x, y));
		internal static Screen GetScreenAtLocation (Point p) => GetScreenAtLocation (p.X, p.Y);

		/// <summary>The window most recently shown or presented and still open.</summary>
		public static WindowFrame ActiveWindow {
			get { lock (stack) return stack.Count > 0 ? stack[stack.Count - 1] : null; }
		}

		internal static void SetActiveWindow (WindowFrame w)
		{
			lock (stack) {
				stack.Remove (w);
				stack.Add (w);
			}
		}

		internal static void WindowGone (WindowFrame w)
		{
			lock (stack)
				stack.Remove (w);
		}

		/// <summary>Hands the file to the system's opener where one exists; returns false when none could be started.</summary>
		public static bool OpenFile (string target)
		{
			try {
				using (Process.Start (new ProcessStartInfo ("xdg-open", "\"" + target + "\"") { UseShellExecute = false }))
					return true;
			} catch (Exception) {
				return false;
			}
		}
	}
}

namespace Xwt.Backends
{
	/// <summary>The desktop backend of a platform engine: it tells Xwt when the host's screens changed.</summary>
	public abstract class DesktopBackend
	{
		protected void OnScreensChanged () => Desktop.RaiseScreensChanged ();
	}
}
