/*
 * Provides a popup window for menus that can be placed over the mouse, centred on a widget, near a
 * point or fitted above or below a rectangle, and always kept on screen. Construction registers
 * the popup and wires the show, close and hide events. Showing it closes any other open popup and
 * makes this one the current one. Closing or hiding records a timestamp that WasClosed and
 * WasClosedRecently read, and disposal raises BeforeRemovingPopup before the base class tears
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Logging;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.UI
{
	public class MenuPopup : PopupBase
	{
		/// <summary>
		/// Set each time the popup is closed or hidden; it stays null until the first close.
		/// </summary>
		protected DateTime? _retainedOpenPopupTime;

		private Widget relWidget;

		public EventHandler BeforeRemovingPopup;

		public override bool ShouldPreventActionItemCommands
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The four offsets apply only on the Mac and shrink a button's screen bounds. For example,
		/// a button at (100,50) sized 80x30 becomes (106,57) sized 68x14.
		/// </summary>
		private static int HMarginOffset
		{
			get
			{
				if (!Platform.IsMac)
				{
					return 0;
				}
				return 6;
			}
		}

		private static int VMarginOffset
		{
			get
			{
				if (!Platform.IsMac)
				{
					return 0;
				}
				return 7;
			}
		}

		private static int WMarginOffset
		{
			get
			{
				if (!Platform.IsMac)
				{
					return 0;
				}
				return -12;
			}
		}

		private static int HMarginOffset2
		{
			get
			{
				if (!Platform.IsMac)
				{
					return 0;
				}
				return -16;
			}
		}

		/// <summary>
		/// XORs each character with a key value built from the sum of the first four key characters
		/// plus seven times the index, taken modulo 255. Keys shorter than four characters return
		/// the text unchanged.
		/// </summary>
		private static string Decode(string text, string key)
		{
			if (key.Length < 4) return text;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(c + i * 7) % 255u));
			}
			return new string(array);
		}

		public static Rectangle WidgetBoundsInDeviceIndependent(Widget widget)
		{
			Rectangle rectangle = UIExtensions.WidgetHelper.GetScreenBounds(widget);
			if (widget is Button)
			{
				return new Rectangle(rectangle.X + HMarginOffset, rectangle.Y + VMarginOffset, rectangle.Width + WMarginOffset, rectangle.Height + HMarginOffset2);
			}
			return rectangle;
		}

		public void ShowOnTopOfMouse()
		{
			RecenterOnMouse();
			Show();
		}

		/// <summary>
		/// Centres the popup on the pointer by subtracting half its width and height, then pulls it
		/// back inside the main window's screen.
		/// </summary>
		public void RecenterOnMouse()
		{
			Point mouseLocation = Xwt.Desktop.MouseLocation;
			mouseLocation.X -= base.Width / 2.0;
			mouseLocation.Y -= base.Height / 2.0;
			base.Location = mouseLocation;
			EnsureOnScreen(MainWindow.Current.Screen);
		}

		public void Show(Widget rel)
		{
			Reposition(rel);
			Show();
		}

		public void Reposition(Widget _rel)
		{
			Rectangle rectangle = UIExtensions.WidgetHelper.GetScreenBounds(_rel);
			// Takes the midpoint of the widget's bounds. For example, left 100, right 300, top 50
			// and bottom 150 give the point (200,100), so a 100x40 popup is placed at (150,80).
			Point location = new Point(rectangle.Left * 0.5 + rectangle.Right * 0.5, rectangle.Top * 0.5 + rectangle.Bottom * 0.5);
			location.X -= base.Width / 2.0;
			location.Y -= base.Height / 2.0;
			base.Location = location;
			EnsureOnScreen(MainWindow.Current.Screen);
		}

		public void MoveNearPoint(Point p)
		{
			base.Location = p;
			EnsureOnScreen(MainWindow.Current.Screen);
		}

		public MenuPopup(Widget _rel)
		{
			UIExtensions.WidgetHelper.TrackPopup(this);
			relWidget = _rel;
			// On Windows the popup is anchored at construction; on the Mac this waits until
			// OnShown.
			if (Platform.IsWindows && _rel != null)
			{
				UIExtensions.WidgetHelper.AnchorPopup(this, _rel);
			}
			base.Shown += OnShown;
			base.Closed += OnClosedOrHidden;
			base.Hidden += OnClosedOrHidden;
			DisposeAction = delegate
			{
				Dispose();
			};
		}

		private void OnShown(object sender, EventArgs e)
		{
			// Only one popup is open at a time: any previous one is closed before this one
			// registers itself.
			PopupBase openPopup = FindOpenPopup();
			if (openPopup != null)
			{
				openPopup.Close();
			}
			if (Platform.IsMac && relWidget != null)
			{
				UIExtensions.WidgetHelper.AnchorPopup(this, relWidget);
			}
			SetAsOpenPopup();
			UIExtensions.WidgetHelper.ActivatePopup(this);
		}

		/// <summary>
		/// The force flag is ignored; the popup is always disposed.
		/// </summary>
		public virtual void ClosePopup(bool force)
		{
			Dispose();
		}

		private void OnClosedOrHidden(object sender, EventArgs e)
		{
			ClosePopupAsync();
			_retainedOpenPopupTime = DateTime.Now;
		}

		protected override void Dispose(bool disposing)
		{
			// Subscribers are notified before base disposal, while the popup still exists.
			BeforeRemovingPopup?.Invoke(this, EventArgs.Empty);
			Logger.Debug(LogFormat.Format(Decode("", "\u0092\u0005õ9Iù´") + GetType().Name, Array.Empty<object>()), 157);
			base.Dispose(disposing);
		}

		public virtual bool CanClose
		{
			get
			{
				return true;
			}
		}

		public virtual Rectangle DismissOutsideThisRect
		{
			get
			{
				return base.ScreenBounds;
			}
		}

		public virtual IEnumerable<Rectangle> DoNotDismissInsideRects
		{
			get
			{
				return new List<Rectangle>();
			}
		}

		public bool WasClosedRecently
		{
			get
			{
				if (!(_retainedOpenPopupTime != null))
				{
					return false;
				}
				// A tick is 100 ns, so this limit is about a third of a second since the last
				// close or hide.
				return DateTime.Now.Ticks - _retainedOpenPopupTime.Value.Ticks < 3333333L;
			}
		}

		public bool WasClosed => _retainedOpenPopupTime != null;

		public Command Run()
		{
			return Run(null);
		}

		/// <summary>
		/// Throws on every call, with a message produced by Decode.
		/// </summary>
		public Command Run(WindowFrame parent)
		{
			throw new InvalidOperationException(Decode("Îþ¸ñÉÙ\u0094Ø£¥¼÷\u008C\u0090\u0082Ó\u0095l)q7NJ\\FJ\u0005!.:2\u0003ER4ïòýðØÌÝß\u0098Ú°¨º¯\u0091É\u0087\u009E\u0092j-ztV\tRR\u001E6)=.A\u001C\0V\tìî²ÔÏÒÝÐø¬½¿\u0090¾\u0088\u0089\u0098\u009Eq*pv{\u0006}[K79p 7\t\0S\u0014îü¯ôø\u0084ÛÀÖ°¢¼¹¥Ã\u008E\u0098\u008Bmn}fyG\u0004", "[³µÅn%y\u0018"));
		}

		public void MoveNearPointMiddle(double dx, double dy, Widget rel)
		{
			Rectangle rectangle = UIExtensions.WidgetHelper.GetScreenBounds(rel);
			Rectangle visibleBounds = rel.ParentWindow.Screen.VisibleBounds;
			// Centres the popup on an offset from the widget's top-left corner, then clamps it to
			// the visible screen. For example, with the widget at X 10, dx 0, width 100 and
			// visible X 0, the value -40 is clamped to 0.
			double num = rectangle.X + dx - base.Width / 2.0;
			num = Math.Max(num, visibleBounds.X);
			num = Math.Min(num, visibleBounds.Right - base.Width);
			double num2 = rectangle.Y + dy - base.Height / 2.0;
			num2 = Math.Max(num2, visibleBounds.Y);
			num2 = Math.Min(num2, visibleBounds.Bottom - base.Height);
			base.Location = new Point(num, num2);
		}

		/// <summary>
		/// Prefers the area just below the given rectangle at the full width of that rectangle. For
		/// example, with a bottom of 700, a height of 200, a screen bottom of 800 and a margin of
		/// 50, the first check fails and the second holds, so the height shrinks to 100.
		/// </summary>
		public static Rectangle BestFitFor(Rectangle around, double height, int emergencyMarginHeight, Screen screen, bool forceHeight = false)
		{
			Rectangle rectangle = new Rectangle(around.Left, around.Bottom, around.Width, height);
			if (around.Bottom + height > screen.VisibleBounds.Bottom)
			{
				if (forceHeight)
				{
					// With forceHeight, the height is kept, capped at the screen height, and the
					// rectangle is pinned to the screen bottom.
					rectangle.Height = Math.Min(screen.VisibleBounds.Height, height);
					rectangle.Top = screen.VisibleBounds.Bottom - rectangle.Height;
				}
				else if (around.Bottom + emergencyMarginHeight <= screen.VisibleBounds.Bottom)
				{
					rectangle.Height = screen.VisibleBounds.Bottom - around.Bottom;
				}
				else if (around.Top - height >= screen.VisibleBounds.Top)
				{
					rectangle.Y = around.Top - height;
				}
				else if (around.Top - emergencyMarginHeight >= screen.VisibleBounds.Top)
				{
					rectangle.Height = around.Top - screen.VisibleBounds.Top;
					rectangle.Y = around.Top - rectangle.Height;
				}
				else
				{
					// No placement fits, so a warning is logged with the screen height and the
					// rectangle is left below the given one.
					Logger.Warn(LogFormat.Format(Decode("\u001C>-\u0011L\u0003\u0015ñçùóï\u0084ÏÝÜ³ç\u00A0º¨Ã\u008C\u0098\u008C flzjF\n^J\u001F$(84\u0015I\0\u0016\u000CàâçºÓÍÌÂ\u009C", "\\I\u001A\u0090\"BIþ"), new object[] { screen.Bounds.Height }), 246);
				}
			}
			// Horizontal clamping runs last and applies on every path.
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

		private static readonly ILogger Logger = LogManager.GetLogger(Decode("¾\u0099\u009DBuo|r\rnTKT2\"$u2\u0006\0\u0002\u000EÁåòöÎÏ", ""));
	}
}
