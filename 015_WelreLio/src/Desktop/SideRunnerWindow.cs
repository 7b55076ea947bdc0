using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	/// <summary>
	/// The side runner window.
	/// </summary>
	public class SideRunnerWindow : Window {
		/// <summary>
		/// The runner arrow's offset on the X-axis.
		/// </summary>
		private static double ArrowOffsetX {
			get {
				if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS) return 0;

				if (__x_xxx_xx_x_xxxxxxxx_._xx_x_x_x_xxx_____x___x_)
					return 7d;

				return 0d;
			}
		}

		/// <summary>
		/// The offset on the Y-axis.
		/// </summary>
		private static double OffsetY {
			get {
				if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
					return -13;

				if (__x_xxx_xx_x_xxxxxxxx_._xx_x_x_x_xxx_____x___x_)
					return -1;
				
				return -24;
			}
		}

		private _xxxx__x___xxxx___x___x_ desktop;
		
		private SideRunnerWindow.BorderLine borderLine;

		private Size listSize;

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="desktop">The desktop.</param>
		/// <param name="arrowX">The X coordinate of the runner arrow.</param>
		/// <param name="arrowY">The Y coordinate of the runner arrow.</param>
		/// <param name="listSize">The size of the window of the board list part of the runner.</param>
		public SideRunnerWindow(_xxxx__x___xxxx___x___x_ desktop, double arrowX, double arrowY, Size listSize) {
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__x_x_x___xxxx_____xx__(this);
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities._xx_x____x_____x_____xx_(this);
			ShowInTaskbar = false;
			Decorated = false;
			this.desktop = desktop;
			this.listSize = listSize;
			var desktopBounds = desktop._x_x_xx__x___xxxx_xx_x_x;
			var lineBounds = desktop.__x____x__x_xxx_xx_x____;
			borderLine = new BorderLine(lineBounds);
			Content = borderLine;
			borderLine.AddChild(desktop, desktopBounds);
			borderLine.AddChild(desktop._xxx__x___xx_xx__xx_xx_, lineBounds);
			borderLine.WidthRequest = lineBounds.Width;
			borderLine.HeightRequest = lineBounds.Height + desktopBounds.Height;
			X = arrowX;
			Y = arrowY;
			desktop._xxx__x___xx_xx__xx_xx_.Show();
			Opacity = 0.75;
			Padding = new WidgetSpacing(0, 0, 0, 0);
			Show();
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__x__x_xxxxx__x____(this);
		}

		/// <summary>
		/// Closes this object (turning the side runner toolbar into a side runner list.
		/// </summary>
		public void CloseToList() {
			borderLine.Clear();
			var list = __x_xx__xxxx_x___xxxx__._xx_x___x__x_xxxxxxx_x_x(desktop);
			list.Width = listSize.Width;
			list.Height = listSize.Height;
			list.Location = new Point(X + ArrowOffsetX, Y + OffsetY);
			list.Show();
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
				list._x__x___x___x__x_x_x_x_();
			Dispose();
		}

		/// <summary>
		/// Finishes what <see cref="CloseToList()"/> started.
		/// </summary>
		/// <param name="list">The list.</param>
		public void FinishClosing(__x_xx__xxxx_x___xxxx__ list) {
			borderLine.Clear();
			list.____x__x_xxxx__xxxxx(desktop);
			Dispose();
		}
				
		/// <summary>
		/// Draws the right margin border line of the left part, of the runner.
		/// </summary>
		public class BorderLine : Canvas {
			private Rectangle lineBounds;

			/// <summary>
			/// Constructs this object.
			/// </summary>
			/// <param name="lineBounds">The bounds of the line.</param>
			public BorderLine(Rectangle lineBounds)
			{
				this.lineBounds = lineBounds;
			}

			/// <summary>
			/// Draws this object's visuals.
			/// </summary>
			/// <param name="context">The context.</param>
			/// <param name="dirtyRect">The dirty bounds.</param>
			protected override void OnDraw(Context context, Rectangle dirtyRect) {
				context.Rectangle(lineBounds);
				context.SetColor(_xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x);
				context.Fill();
			}
		}
	}
}
