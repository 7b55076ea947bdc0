/*
 * Hosts a widget in a hidden, borderless, non-resizable window whose real size never drops below
 * 200 by 200, while a separate content size is tracked. A canvas fills the window, draws a
 * rounded, outlined background of the content size and places the widget at its origin with that
 * size. Resizing updates both sizes and redraws, and closing disposes the window.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class _x___xx_x__xxxxxxxxx_x__ : Window
	{
		Widget content;
		/// <summary>
		/// Content size, which may be below the window's 200 minimum; the background, the hosted
		/// widget and the reported screen bounds all use it.
		/// </summary>
		double contentWidth;
		double contentHeight;
		_xxxxxxx____x_x_____x_x_ canvas;

		public Color BackgroundColor;
		public Color _xx__x___xxxxxx___xx_xxx;

		public _x___xx_x__xxxxxxxxx_x__(Widget parent, double width, double height) : base()
		{
			__x__x_xx__x_x_xx___x_x.Platform.__xx_x_xx_xx__xx(this);
			__x__x_xx__x_x_xx___x_x.Platform._xx_xx__x_x_x__x_x__x__x(this);
			if (parent != null)
				__x__x_xx__x_x_xx___x_x.Platform.___xxx_x___xxxx__xxx__xx(this, parent);
			Visible = false;
			ShowInTaskbar = false;
			Decorated = false;
			Resizable = false;
			CanBecomeKey = false;

			contentWidth = width;
			contentHeight = height;
			// A 150 by 80 request gives a 200 by 200 window with a 150 by 80 content area.
			Width = Math.Max(200, width);
			Height = Math.Max(200, height);
			Padding = 0;

			canvas = new _xxxxxxx____x_x_____x_x_(new _xxxxxxx____x_x_____x_x_.DrawRoutine(DrawBackground));
			base.Content = canvas;

			Closed += OnClosed;
			Shown += OnShown;

            BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.______x__x___x_xx_x__;
            _xx__x___xxxxxx___xx_xxx = _x_xxx_x_xxx_xx_xx__x_x_.___xx____xx_x__xx_x_xxx_;

        }

		public new Rectangle ScreenBounds
		{
			get
			{
				// Keeps the window position but reports the content size rather than the larger
				// window size.
				var bounds = base.ScreenBounds;
				bounds.Width = contentWidth;
				bounds.Height = contentHeight;
				return bounds;
			}
			set
			{
				base.ScreenBounds = value;
			}
		}

		public void _x__xx__xx__x_xxx_xxxx(int width, int height)
		{
			contentWidth = width;
			contentHeight = height;
			if (content != null)
				__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(canvas, content, new Rectangle(0, 0, contentWidth, contentHeight));
			// Values below 200 are raised to 200 when applied, as in the constructor.
			if (width != Width)
				Width = Math.Max(200, width);
			if (height != Height)
				Height = Math.Max(200, height);
			// Redraws so the background outline follows the new content size.
			canvas.QueueDraw();
		}

		public new Widget Content
		{
			get
			{
				return content;
			}
			set
			{
				// Any previous widget is removed first, so only one is hosted at a time.
				if (content != null)
					canvas.RemoveChild(content);
				content = value;
				canvas.AddChild(content, new Rectangle(0, 0, contentWidth, contentHeight));
			}
		}
		
		private void OnClosed(Object sender, EventArgs e)
		{
			Dispose();
		}

		private void OnShown(Object sender, EventArgs e)
		{
			__x__x_xx__x_x_xx___x_x.Platform._x_x__x___x_x_x___x__x(this);
		}

		private void DrawBackground(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			bounds.Width = contentWidth;
			bounds.Height = contentHeight;
			// Half-unit offsets and a one-unit shrink put the outline on pixel centres inside the
			// content area: 100 wide spans 0.5 to 99.5.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;
			context.RoundRectangle(bounds, 5);
			context.SetColor(BackgroundColor);
            // Keeps the path so the stroke outlines the same rounded rectangle.
            context.FillPreserve();
			context.SetColor(_xx__x___xxxxxx___xx_xxx);
			context.Stroke();
		}

	}
}
