/*
 * A popup window that is never the main window. It places itself at the mouse, centred on a
 * widget, at an offset from a widget, or at a given point, and keeps itself on screen. On each
 * show it closes the open popup that FindOpenPopup returns and reports itself to WindowHelper. It
 * records when it was last hidden, disposes itself when a close is requested, and raises
 * WindowDisposed during disposal. A static helper computes drop-down bounds that fit the screen.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Logging;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.Popups
{
	public class PopupWindow : BrainWindow
	{
		/// <summary>
		/// Stays null until the first Hidden or Closed event. WasHidden and WasJustHidden read it.
		/// </summary>
		protected DateTime? hiddenTime;
		private Widget parentWidget;
		/// <summary>
		/// A public delegate field. Dispose raises it before the base window is disposed.
		/// </summary>
		public EventHandler WindowDisposed;

		public override bool IsMainWindow
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// On macOS these four values shrink a button's bounds. For example, a button at (100,50)
		/// sized 80x40 becomes (106,57) sized 68x24. On other platforms every value is zero.
		/// </summary>
		private static int ButtonOffsetX
		{
			get
			{
				return (!Platform.IsMac ? 0 : 6);
			}
		}

		/// <summary>
		/// Adds the first four key chars into one char c, then XORs each char at index i with (c +
		/// i*7) % 255. The key needs at least four chars, and empty text returns an empty string.
		/// </summary>
		private static string DecryptString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] arr = text.ToCharArray();
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = (char)(arr[i] ^ (c + i * 7) % 255);
			}
			return new string(arr);
		}

		private static int ButtonOffsetY
		{
			get
			{
				return (!Platform.IsMac ? 0 : 7);
			}
		}

		private static int ButtonWidthAdjust
		{
			get
			{
				return (!Platform.IsMac ? 0 : -12);
			}
		}

		private static int ButtonHeightAdjust => !Platform.IsMac ? 0 : -16;

		public static Rectangle GetWidgetScreenBounds(Widget widget)
		{
			Rectangle rectangle = WindowHelper.Instance.GetScreenBounds(widget);
			if (widget is Button)
			{
				return new Rectangle(rectangle.X + ButtonOffsetX, rectangle.Y + ButtonOffsetY, rectangle.Width + ButtonWidthAdjust, rectangle.Height + ButtonHeightAdjust);
			}
			return rectangle;
		}

		public void ShowAtMouse()
		{
			PlaceAtMouse();
			Show();
		}

		public void PlaceAtMouse()
		{
			Point location = Desktop.MouseLocation;
			// Subtracting half the size centres the window on the cursor rather than putting its
			// corner there.
			location.X -= base.Width / 2.0;
			location.Y -= base.Height / 2.0;
			base.Location = location;
			KeepOnScreen();
		}

		public void ShowCenteredOn(Widget widget)
		{
			PlaceCenteredOn(widget);
			Show();
		}

		public void PlaceCenteredOn(Widget widget)
		{
			Rectangle rectangle = WindowHelper.Instance.GetScreenBounds(widget);
			// Takes the midpoint of the widget's screen bounds.
			Point location = new Point(rectangle.Left * 0.5 + rectangle.Right * 0.5, rectangle.Top * 0.5 + rectangle.Bottom * 0.5);
			location.X -= base.Width / 2.0;
			location.Y -= base.Height / 2.0;
			base.Location = location;
			KeepOnScreen();
		}

		public void PlaceAt(Point location)
		{
			base.Location = location;
		}

		protected void KeepOnScreen()
		{
			// Uses the main window's screen, not the popup's own. With no main window, nothing is
			// clamped.
			if (DesktopApp.MainWindow != null)
			{
				KeepOnScreen(((WindowFrame)DesktopApp.MainWindow).Screen);
			}
		}

		public PopupWindow(Widget parent)
		{
			WindowHelper.Instance.RegisterWindow(this);

			parentWidget = parent;

			// On Windows the transient parent is set here. On macOS OnShown sets it at each show.
			if (Platform.IsWindows && parent != null)
			{
				WindowHelper.Instance.SetTransientFor(this, parent);
			}

			Shown += OnShown;
			Closed += OnHidden;
			Hidden += OnHidden;

			// Assigning replaces any earlier handler, so a close request disposes the window.
			CloseRequested = delegate { Dispose(); };
		}

		private void OnShown(object sender, EventArgs e)
		{
			// The other popup is closed before this one is announced to WindowHelper.
			BrainWindow otherPopup = FindOpenPopup();
			if (otherPopup != null)
			{
				((WindowFrame)otherPopup).Close();
			}
			if (Platform.IsMac && parentWidget != null)
			{
				WindowHelper.Instance.SetTransientFor(this, parentWidget);
			}
			OnPopupShown();
			WindowHelper.Instance.WindowShown(this);
		}

		/// <summary>
		/// Disposes at once. Overrides may use the flag.
		/// </summary>
		public virtual void CloseWindow(bool immediately)
		{
			Dispose();
		}

		private void OnHidden(object sender, EventArgs e)
		{
			OnPopupHidden();
			hiddenTime = DateTime.Now;
		}

		protected override void Dispose(bool disposing)
		{
			WindowDisposed?.Invoke(this, EventArgs.Empty);
			Log.Debug(LogText.Format(DecryptString("", ")öB\u0087Jéc\u0003«") + GetType().Name, Array.Empty<object>()), 162);
			base.Dispose(disposing);
		}

		public virtual bool ClosesOnOutsideClick => true;

		public virtual Rectangle ActiveBounds => ScreenBounds;

		public virtual IEnumerable<Rectangle> ExtraActiveBounds => new List<Rectangle>();

		/// <summary>
		/// 3,333,333 ticks of 100 ns is about a third of a second after the last hide.
		/// </summary>
		public bool WasJustHidden => hiddenTime.HasValue && DateTime.Now.Ticks - hiddenTime.Value.Ticks < 3_333_333L;

		public bool WasHidden => hiddenTime.HasValue;

		public Command Run()
		{
			return Run(null);
		}

		/// <summary>
		/// Both Run overloads end in an InvalidOperationException, so these popups are shown, not
		/// run modally.
		/// </summary>
		public Command Run(WindowFrame parentWindow)
		{
			throw new InvalidOperationException(DecryptString("\u001F\rI\u001E\u0018\n¥ïòöÍ\u0088ýÃÓä¤¼ù\u0081Ç¾\u009A\u008Cq{VpAKAR\u0012c\u0007>-,\u0003)\u001B\u000Cì©õáûËØÀ\u009A¶¡£ºý\u008A\u0084\u0086Ùcm/exJ_\u0012M/g:=9C'\u001E\r\u000CãÉûìÌáÑÙÚ©©¡ú\u0080\u0086\u008BÖ\u00ADj|fj\u0001_FZQd%=-@\u0005\u000BU\u000CñåáýíÊÔ\u0094ß«º½¾\u00AD\u0096\u0089\u0097Ô",
				"²Q\u0002U}\u0006")
			);
		}

		public void PlaceRelativeTo(double offsetX, double offsetY, Widget widget)
		{
			Rectangle rectangle = WindowHelper.Instance.GetScreenBounds(widget);
			Rectangle visibleBounds = widget.ParentWindow.Screen.VisibleBounds;
			// Each axis is centred on the offset point and then clamped. Min runs last, so a
			// window larger than the screen ends up aligned to the right or bottom edge.
			double num = rectangle.X + offsetX - base.Width / 2.0;
			num = Math.Max(num, visibleBounds.X);
			num = Math.Min(num, visibleBounds.Right - base.Width);
			double num2 = rectangle.Y + offsetY - base.Height / 2.0;
			num2 = Math.Max(num2, visibleBounds.Y);
			num2 = Math.Min(num2, visibleBounds.Bottom - base.Height);
			base.Location = new Point(num, num2);
		}

		/// <summary>
		/// Prefers the space below the anchor. If that overflows, it tries in order: fill the
		/// screen, shrink to the space below when at least minHeight fits, move fully above, shrink
		/// into the space above, or warn and keep overflowing. For example, with bottom 1000,
		/// anchor bottom 900, height 300 and minHeight 50, the height becomes 100.
		/// </summary>
		public static Rectangle GetDropDownBounds(Rectangle anchor, double height, int minHeight, Screen screen, bool fitToScreen = false)
		{
			Rectangle rectangle = new Rectangle(anchor.Left, anchor.Bottom, anchor.Width, height);
			if (anchor.Bottom + height > screen.VisibleBounds.Bottom)
			{
				if (fitToScreen)
				{
					rectangle.Height = Math.Min(screen.VisibleBounds.Height, height);
					rectangle.Top = screen.VisibleBounds.Bottom - rectangle.Height;
				}
				else if (anchor.Bottom + minHeight <= screen.VisibleBounds.Bottom)
				{
					rectangle.Height = screen.VisibleBounds.Bottom - anchor.Bottom;
				}
				else if (anchor.Top - height >= screen.VisibleBounds.Top)
				{
					rectangle.Y = anchor.Top - height;
				}
				else if (anchor.Top - minHeight >= screen.VisibleBounds.Top)
				{
					rectangle.Height = anchor.Top - screen.VisibleBounds.Top;
					rectangle.Y = anchor.Top - rectangle.Height;
				}
				else
				{
					Log.Warn(LogText.Format(DecryptString("Åùäê\u0085ÜÜÊ®¾ª¤ý\u0080\u0084\u0097\u008A!f`b=BBF\u0019!%!#9C\u0005\u0003X\u001Dãáûì\u0082ÙÑÅÛ«¸ó¨\u0084\u008B\u009B×", "sÞëK5±\u00874"), new object[]
					{
						screen.Bounds.Height
					}), 251);
				}
			}
			// Horizontal clamping runs after the vertical choice. When the right edge overflows,
			// the second check wins.
			if (rectangle.X < screen.VisibleBounds.Left)
			{
				rectangle.X = screen.VisibleBounds.Left;
			}
			if (rectangle.X + rectangle.Width > screen.VisibleBounds.Right)
			{
				rectangle.X = screen.VisibleBounds.Right - rectangle.Width;
			}
			return rectangle;
		}

		private static readonly ILogger Log = LogManager.GetLogger(DecryptString("wŽỎ~ÏíÙó½­Á¸œ\u008aâ©nk³ñöÉÉÌÖÆØÓÓõ®",
			"\u0092í\u000CÞ¤ÕGlÇ¡X\u0080")
		);
	}
}
