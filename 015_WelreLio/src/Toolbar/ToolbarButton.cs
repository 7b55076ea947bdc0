/*
 * Canvas base for toolbar buttons that tracks hover and redraws itself on change. Entering or
 * moving over it sets IsPressed, and leaving clears it. Highlighted, it fills a strongly tinted
 * rounded rectangle and strokes its edge; otherwise it fills a faint one shrunk across the
 * toolbar's axis.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Toolbar
{
	internal class ToolbarButton : Canvas
	{
		protected MainTabWindow Tab;
		protected bool IsHilighted = false;
		const int CornerRadius = 4;
		const double HilightFillAlpha = 0.1;
		const double HilightPressedAlpha = 0.8;

		public bool IsPressed {
			get {
				return IsHilighted;
			}
			// Redraws only when the value changes, so the many MouseMoved events cost nothing
			// after the first.
			set {
				if (IsHilighted == value)
					return;
				IsHilighted = value;
				QueueDraw ();
			}
		}

		public ToolbarButton (MainTabWindow tab)
		{
			this.Tab = tab;
			MouseEntered += StateMouseEntered;
			MouseExited += StateMouseExited;
			MouseMoved += StateMouseMoved;
			Cursor = CursorType.Arrow;
		}

		void StateMouseExited (object o, EventArgs args)
		{
			IsPressed = false;
		}

		void StateMouseEntered (object o, EventArgs args)
		{
			IsPressed = true;
		}

		/// <summary>
		/// Re-asserts the hover state on each move, in case an enter event was missed.
		/// </summary>
		void StateMouseMoved (object o, MouseMovedEventArgs args)
		{
			IsPressed = true;
		}

		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			if (IsHilighted)
			{
				Rectangle rect = Bounds;
				ctx.RoundRectangle (rect, CornerRadius);
				ctx.SetColor (_ToolbarColorScheme.HilightFillColor.WithAlpha (HilightPressedAlpha));
				ctx.Fill ();
				// Insets the path by half a unit so the stroke falls just inside the filled shape.
				rect = rect.Inflate (-0.5, -0.5);
				ctx.RoundRectangle (rect, CornerRadius);
				ctx.SetColor (_ToolbarColorScheme.HilightStrokeColor);
				ctx.Stroke ();
			}
			else
			{
				Rectangle rect = Bounds;
				// Portrait trims one unit from each side horizontally: X 0, width 40 becomes X 1,
				// width 38. Landscape does the same vertically.
				if (Tab.DeviceOrientation == _DeviceOrientation.PORTRAIT)
				{
					rect.Width -= 2;
					rect.X += 1;
				}
				else
				{
					rect.Height -= 2;
					rect.Y += 1;
				}
				ctx.RoundRectangle (rect, CornerRadius);
				ctx.SetColor (_ToolbarColorScheme.HilightFillColor.WithAlpha (HilightFillAlpha));
				ctx.Fill ();
			}
		}
	}
}
