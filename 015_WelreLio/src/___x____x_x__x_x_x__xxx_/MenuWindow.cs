/*
 * Provides Xwt widgets and images for a menu and its controls. MenuWindow listens to a static
 * global mouse-move event and raises MouseOverWindow only while it is on screen and the pointer is
 * inside its platform-reported bounds but outside every window that a static call lists.
 * IconWithColorBarImage draws an icon with a colored bar, and RoundedLabelImage paints a rounded
 * label for its owning RoundedLabelButton from that button's colors. ColorSwatchSelector draws
 * front and back swatches, opens a popup per swatch, and writes the popup's color back into the
 * swatch that was being edited.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.__xxxxx___xx____x__xx__;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class MenuWindow : _x_x_xxx_x_x_xx___x_x__
	{
		public event EventHandler<_x____xxxxx____x_x_x___> MouseOverWindow;

		public MenuWindow()
		{
			// The handler sits on a static event, so Dispose must unsubscribe it; otherwise the
			// event would keep this window reachable and keep calling it after disposal.
			_xx_xxxx_____x____xx_x__._xx__xx_____x_x_x_xxxxxx += OnGlobalMouseMoved;
			BackgroundColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
			TextColor = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
		}

		public void OnGlobalMouseMoved (
			object sender,
			_x____xxxxx____x_x_x___ args
			)
		{
			if (! _x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen (this))
			{
				return;
			}

			// is the pointer over any of welreLio-Windows?
			foreach (_x____xx_____xxx_xxxx_ by in _x____xx_____xxx_xxxx_._x_xxx____x__xx_______xx ())
			{
				// A pointer inside any listed window's ScreenBounds ends the check, so those
				// windows take priority over this one.
				if (by.ScreenBounds.Contains (
					args._x_xxx_x__xx____xxxx_x_x,
					args._xxxxx_________xx___xx))
				{
					return;
				}
			}

			var rect = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(this);

			if (rect.Contains (
				args._x_xxx_x__xx____xxxx_x_x,
				args._xxxxx_________xx___xx))
			{
				if (MouseOverWindow != null)
				{
					// Subscribers get a null sender, so they must read everything they need from
					// args.
					MouseOverWindow (null, args);
				}
			}
		}

		protected override void Dispose (bool disposing)
		{
			_xx_xxxx_____x____xx_x__._xx__xx_____x_x_x_xxxxxx -= OnGlobalMouseMoved;
			base.Dispose (disposing);
		}
	}

	class IconWithColorBarImage : DrawingImage
	{
		Image icon;
		Color barColor;
		Color? barBorderColor;
		
		public IconWithColorBarImage (string iconName, _____xx_x_x__xx__xx_x colorValue)
		{
			icon = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x (iconName, true);
			barColor = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (colorValue);
			// The border color is always set here, so the border stroke in OnDraw runs on every
			// draw.
			barBorderColor = new Color? (_x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx (barColor));
		}

		protected override void OnDraw (Context ctx, Rectangle bounds)
		{
			base.OnDraw (ctx, bounds);

			var width = icon.Width;
			var height = icon.Height;

			// Centers the icon in bounds; with bounds 0,0,32,32 and a 16x16 icon it is drawn at
			// (8,8).
			ctx.DrawImage (icon,
				(int) (bounds.X + bounds.Width / 2 - width / 2), 
				(int) (bounds.Y + bounds.Height / 2 - height / 2),
				width,
				height,
				ctx.GlobalAlpha
			);

			ctx.SetColor (barColor);

			// The bar spans the middle 80% of the width across the bottom quarter; for 32x32
			// bounds this gives x 3, y 24, width 25 and height 8 after truncation.
			var rect = new Rectangle (
				(int) (bounds.X + bounds.Width * 0.1),
				(int) (bounds.Y + bounds.Height * 0.75),
				(int) (bounds.Width * 0.8),
				(int) (bounds.Height * 0.25)
				);

			ctx.Rectangle (rect);
			ctx.Fill ();

			if (barBorderColor != null)
			{
				ctx.Rectangle (rect);
				ctx.SetColor (barBorderColor.Value);
				ctx.SetLineWidth (1);
				ctx.Stroke ();
			}
		}
	}

	// two overlapping color swatches with an optional swap arrow
	class ColorSwatchSelector : Canvas
	{
		public bool ShowSwapArrow;
		_xx_xx__xx_xxx_xxx__x__x popup;
		bool editingFront;

		public _____xx_x_x__xx__xx_x? FrontColor;
		public _____xx_x_x__xx__xx_x? BackColor;

		public _____xx_x_x__xx__xx_x? FrontInheritedColor;
		public _____xx_x_x__xx__xx_x? BackInheritedColor;

		public _____xx_x_x__xx__xx_x FrontDefaultColor;
		public _____xx_x_x__xx__xx_x BackDefaultColor;

		Rectangle backRect;
		Rectangle frontRect;
		Rectangle swapRect;

		public Action<_____xx_x_x__xx__xx_x?> FrontColorChanged;
		public Action<_____xx_x_x__xx__xx_x?> BackColorChanged;

		bool showBack = true;

		public ColorSwatchSelector()
		{
			// The back swatch is offset 10 units down and right so both swatches overlap, and the
			// .5 coordinates center the 1-unit outline on pixel rows.
			backRect.Left = 11.5;
			backRect.Top = 11.5;
			backRect.Height = 20;
			backRect.Width = 20;

			frontRect.Left = 1.5;
			frontRect.Top = 1.5;
			frontRect.Height = 20;
			frontRect.Width	 = 20;

			HeightRequest = 32;
			WidthRequest = 32;

			// The swap area is the top-right 10x10 corner of the 32x32 canvas, to the right of the
			// 20-wide front swatch.
			swapRect = new Rectangle (22, 0, 10, 10);

			ButtonReleased += (sender, e) => {
				if (! Sensitive)
				{
					return;
				}

				// Clicks are ignored while the existing popup reports its flag as set.
				if (popup != null && popup.__xx____x_xx__x____xx_x)
				{
					return;
				}

				// front swatch is clicked
				if (frontRect.Contains (e.Position))
				{
					OpenColorPopup (true);
				}

				// back swatch is clicked
				else if (backRect.Contains (e.Position) && ShowBackColor)
				{
					OpenColorPopup (false);
				}

				else if (swapRect.Contains (e.Position) && ShowSwapArrow)
				{					
					SwapColors ();
				}

			};
		}

		/// <summary>
		/// The back swatch is painted first so the front swatch covers the overlapping corner.
		/// </summary>
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			// back swatch
			if (ShowBackColor)
			{
				ctx.Rectangle (backRect);
				ctx.SetColor (BackDisplayColor);
				ctx.Fill ();

				ctx.Rectangle (backRect);
				ctx.SetColor (_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
				ctx.SetLineWidth (1);
				ctx.Stroke ();
			}

			// front swatch
			ctx.Rectangle (frontRect);
			ctx.SetColor (FrontDisplayColor);
			ctx.Fill ();

			ctx.Rectangle (frontRect);
			ctx.SetColor (_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
			ctx.SetLineWidth (1);
			ctx.Stroke ();


			// Add Black Arrow
			if (ShowSwapArrow)
			{
				ctx.SetColor (Xwt.Drawing.Colors.Black);

				// Xwt's CurveTo takes two control points and then the end point, so with the
				// default swapRect the curve runs from (23,2) to (30,9).
				ctx.MoveTo (swapRect.Right - 2 - 7, swapRect.Top + 2);

                var endPoint = new Point(swapRect.Right - 2, swapRect.Top + 2);
                var controlPoint = new Point(swapRect.Right - 2, swapRect.Top + 2);
                var controlPoint2 = new Point(swapRect.Right - 2, swapRect.Top + 7 + 2);

				ctx.CurveTo (endPoint, controlPoint, controlPoint2);
				ctx.Stroke ();

				// Arrow End lines to middle line
				ctx.MoveTo (swapRect.Right - 2 - 7, swapRect.Top + 2);
				// Each end of the curve gets two 3-unit strokes that form an arrowhead, the first
				// at (23,2) and the second at (30,9).
				ctx.LineTo (swapRect.Right - 2 - 7 + 3, swapRect.Top + 2 + 1.5);
				ctx.Stroke ();

				ctx.MoveTo (swapRect.Right - 2 - 7, swapRect.Top + 2);
				ctx.LineTo (swapRect.Right - 2 - 7 + 3, swapRect.Top + 2 - 1.5);
				ctx.Stroke ();

				ctx.MoveTo (swapRect.Right - 2, swapRect.Top + 7 + 2);
				ctx.LineTo (swapRect.Right - 2 - 1.5, swapRect.Top + 7 + 2 - 3);
				ctx.Stroke ();

				ctx.MoveTo (swapRect.Right - 2, swapRect.Top + 7 + 2);
				ctx.LineTo (swapRect.Right - 2 + 1.5, swapRect.Top + 7 + 2 - 3);
				ctx.Stroke ();
			}
		}


		public bool ShowBackColor
		{
			get
			{
				return showBack;
			}
			set
			{
				showBack = value;

				// Without the back swatch, the front swatch grows to 30x30 so it fills most of the
				// canvas.
				frontRect.Height = 
					showBack ? 20 : 30;
				frontRect.Width = 
					showBack ? 20 : 30;

				QueueDraw ();
			}
		}

		public void Refresh ()
		{
			QueueDraw ();
		}

		/// <summary>
		/// The shown color falls back from the explicit color to the inherited color and then to
		/// the default.
		/// </summary>
		Color FrontDisplayColor
		{
			get {
				if (FrontColor.HasValue)
				{
					return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (FrontColor.Value);
				}

				if (FrontInheritedColor.HasValue)
				{
					return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (FrontInheritedColor.Value);
				}

				return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (FrontDefaultColor);
			}
		}

		Color BackDisplayColor {
			get {
				if (BackColor.HasValue)
				{
					return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (BackColor.Value);
				}

				if (BackInheritedColor.HasValue)
				{
					return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (BackInheritedColor.Value);
				}

				return _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (BackDefaultColor);
			}
		}

		public bool CanClose
		{
			get
			{
				// With no popup opened yet, the selector can always close.
				return popup == null || popup.CanClose;
			}
		}

		void OnPopupColorChanged ()
		{
			// editingFront, set when the popup was opened, decides which swatch and which callback
			// receive the popup's color.
			var color = popup.__x_x___xx_xx__xx_xxx__x;

			if (editingFront)
			{
				FrontColor = color;

				QueueDraw ();

				if (FrontColorChanged != null)
				{
					FrontColorChanged (color);
				}
			}
			else
			{
				BackColor = color;

				QueueDraw ();

				if (BackColorChanged != null)
				{
					BackColorChanged (color);
				}
			}
		}

		void SwapColors ()
		{
			if (ShowSwapArrow)
			{

				// Unset colors are resolved to their inherited or default colors before swapping,
				// so the swap exchanges the values that were actually in effect.
				var newStroke = FrontColor ?? FrontInheritedColor ?? FrontDefaultColor;
				var newFill = BackColor ?? BackInheritedColor ?? BackDefaultColor;

				FrontColor = newFill;
				BackColor = newStroke;

				// After the swap, a color equal to the slot's default is cleared to null so it
				// counts as unset again, while inherited colors stay as explicit values. For
				// example, a back color equal to FrontDefaultColor becomes FrontColor and is then
				// cleared to null.
				if (FrontColor == FrontDefaultColor)
				{
					FrontColor = null;
				}

				if (BackColor == BackDefaultColor)
				{
					BackColor = null;
				}

				QueueDraw ();

				// Both callbacks fire on every swap, even when a side's value did not change.
				if (FrontColorChanged != null)
				{
					FrontColorChanged (FrontColor);
				}
				if (BackColorChanged != null)
				{
					BackColorChanged (BackColor);
				}
			}
		}

		void OpenColorPopup (bool front)
		{
			// The popup receives the explicit color, which may be null, and separately the color
			// to fall back on when nothing is set explicitly.
			_____xx_x_x__xx__xx_x? newStroke;
			_____xx_x_x__xx__xx_x newFill;

			if (front)
			{
				newStroke = FrontColor;
				newFill = FrontInheritedColor ?? FrontDefaultColor;
			}
			else
			{
				newStroke = BackColor;
				newFill = BackInheritedColor ?? BackDefaultColor;
			}

			// Each call creates a new popup, with different offsets for the front and back
			// swatches.
			popup = new _xx_xx__xx_xxx_xxx__x__x (
				this,
				newStroke,
				newFill,
				true,
				front ? -5 : 5,
				front ? -15 : -5
			);

			popup.__xxx_xxx_xxx_x_x_____x += OnPopupColorChanged;

			popup.Show ();

			// OnPopupColorChanged reads this flag to choose a swatch, so it has to match the
			// swatch that opened this popup.
			editingFront = front;
		}
	}

	public class RoundedLabelButton : _x_x__xx_xxx_xx__x___x_
	{
		RoundedLabelImage labelImage;

		public RoundedLabelButton (string text, Color textColor, Color backgroundColor)
		{
			Style = ButtonStyle.AlwaysBorderless;

			labelImage = new RoundedLabelImage (text, this);

			Image = labelImage;

			this.TextColor = textColor;

			LabelBackgroundColor = backgroundColor;

			// The border is the halfway blend of the background and text colors.
			LabelBorderColor = backgroundColor.BlendWith (textColor, 0.5);
		}

		public Color LabelBackgroundColor
		{
			get; private set;
		}
		public Color LabelBorderColor
		{
			get; private set;
		}
	}

	class RoundedLabelImage : DrawingImage
	{	
		string text;
		/// <summary>
		/// GetDefaultSize reports this fixed 500x50 size, whatever the text is.
		/// </summary>
		Size Size;
		RoundedLabelButton owner;

		public RoundedLabelImage (string text, RoundedLabelButton owner)
		{
			this.text = text;
			this.owner = owner;
			Size = new Size (500, 50);
		}

		protected override void OnDraw (Context ctx, Rectangle bounds)
		{
			Rectangle rect;
			// On Windows the label fills a platform-measured size less 2 units, anchored at the
			// origin. Elsewhere it is centered on the owner's screen size inside bounds and then
			// shrunk by 6 units on each side and 2 units at the top and bottom.
			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				var size = _xxxxx_____x_xxxx___x.Platform._x__x__xxxx_x_xx__x_x__x(owner);

				rect = new Rectangle (0, 0, size.Width - 2, size.Height - 2);
			}
			else
			{
				var size = owner.ScreenBounds.Size;

				rect = new Rectangle (
					bounds.Left + bounds.Width / 2 - size.Width / 2,
					bounds.Top + bounds.Height / 2 - size.Height / 2,
					size.Width,
					size.Height);
				
				rect = rect.Inflate (-6, -2);
			}

			ctx.SetColor (owner.LabelBackgroundColor);
			ctx.RoundRectangle (rect, 3);
			// FillPreserve keeps the rounded path, so the following Stroke outlines the same shape
			// in the border color.
			ctx.FillPreserve ();

			ctx.SetColor (owner.LabelBorderColor);
			ctx.Stroke ();

			// The text color is set before the helper call, so the label text is drawn in the
			// owner's TextColor inside rect at size 12.
			ctx.SetColor (owner.TextColor);

			_x_x_x_x_x_xxx_xx_____x.____xxxx____x_x_x_x_xxxx (ctx, null, rect, text, 12);
		}

		protected override Size GetDefaultSize()
		{
			return Size;
		}

	}
}
