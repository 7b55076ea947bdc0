/*
 * Shows a clickable button made of an icon and a text label, painted on a DrawingCanvas that calls
 * DrawButton. Mouse enter, move and exit events track hover state. Hover, sensitivity, text and
 * icon changes each queue a redraw. A button release on the canvas raises Clicked only while the
 * button is hovered and sensitive. The horizontal flag sets the layout axis and also which canvas
 * dimension the size argument fixes.
 */
using System;
using System.Runtime.CompilerServices;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio;

namespace WelreLio.Widgets
{
	public class IdeaButton : Widget
	{
		private const double HorizontalMargin = 2;

		private Image image;
		private string text;
		private bool horizontal;
		private DrawingCanvas canvas;

		public string Text
		{
			get => text;
			set
			{
				if (text == value)
				{
					return;
				}
				text = value;
				canvas.QueueDraw();
			}
		}

		public Image Icon
		{
			get => image;
			set
			{
				if (image == value)
				{
					return;
				}
				image = value;
				canvas.QueueDraw();
			}
		}

		private bool mouseOver;
		private bool IsMouseOver
		{
			get => mouseOver;
			set
			{
				if (mouseOver == value)
				{
					return;
				}
				mouseOver = value;
				canvas.QueueDraw();
			}
		}

		private Color BackgroundColor { get; set; }
		private Color HoverColor { get; set; }
		private Color BorderColor { get; set; }

		public override bool Sensitive
		{
			get => base.Sensitive;
			set
			{
				if (base.Sensitive == value)
				{
					return;
				}
				base.Sensitive = value;
				canvas.QueueDraw();
			}
		}

		public EventHandler Clicked;

		public void DrawButton(Context ctx, Rectangle dirtyRect, Rectangle bounds)
		{
			// The outline is inset by 1.5 on every side so the 1-wide border stroke stays inside
			// the bounds.
			var rect = bounds;
			rect.X += 1.5;
			rect.Y += 1.5;
			rect.Width -= 3;
			rect.Height -= 3;
			var radius = PlatformInfo.UseRoundedCorners ? 2 : 0;
			ctx.RoundRectangle(rect, radius);
			if (IsMouseOver && Sensitive)
			{
				ctx.SetColor(HoverColor);
				ctx.FillPreserve();
			}
			ctx.SetColor(BorderColor);
			ctx.SetLineWidth(1);
			ctx.Stroke();

			// Alpha is 1 when sensitive and hovered, 0.6 when sensitive at rest and 0.2 when
			// insensitive; it fades both the icon and the text.
			var alpha = Sensitive ? IsMouseOver ? 1 : 0.6 : 0.2;

			double imageWidth, imageHeight;
			imageWidth = 0;
			imageHeight = 0;
			if (image != null)
			{
				imageWidth = image.Width;
				imageHeight = image.Height;
				rect = bounds;
				rect.Width = imageWidth;
				rect.Height = imageHeight;

				// In horizontal layout the icon sits at the left margin, centred vertically; in
				// vertical layout it sits at the top margin, centred horizontally.
				if (horizontal)
				{
					rect.X += HorizontalMargin;
					rect.Y = (int)(bounds.Height / 2 - imageHeight / 2);
				}
				else
				{
					rect.Y += HorizontalMargin;
					rect.X = (int)(bounds.Width / 2 - imageWidth / 2);
				}
				ctx.DrawImage(image, rect, alpha);
			}

			rect = bounds;
			bool DrawHorizontalText;
			// The text gets the space left after the margin and icon. In vertical layout it is
			// centred horizontally; in horizontal layout it is left-aligned after one more margin.
			if (horizontal)
			{
				rect.Left += HorizontalMargin + imageWidth;
				rect.Width -= HorizontalMargin * 2 + imageWidth;
				DrawHorizontalText = false;
			}
			else
			{
				rect.Top += HorizontalMargin + imageHeight;
				rect.Height -= HorizontalMargin * 2 + imageHeight;
				DrawHorizontalText = true;
			}
			ctx.SetColor(ThemeColors.TextColor.WithAlpha(alpha));
			using (var layout = new TextLayout(canvas))
			{
				layout.Text = text;
				layout.Font = layout.Font.WithSize(12);
				var height = layout.GetSize().Height;
				layout.Height = height;
				var width = layout.GetSize().Width;
				double xpos;
				if (DrawHorizontalText)
				{
					xpos = rect.X + rect.Width / 2 - width / 2;
				}
				else
				{
					xpos = rect.X + HorizontalMargin;
				}
				ctx.DrawTextLayout(layout, xpos, rect.Y + rect.Height / 2 - height / 2);
			}
		}

		public IdeaButton(string text, string imageName, int size, bool horizontal = true)
		{
			this.text = text;
			this.horizontal = horizontal;
			canvas = new DrawingCanvas(DrawButton);
			if ( horizontal)
				canvas.HeightRequest = size;
			else
				canvas.WidthRequest = size;
			HoverColor = ThemeColors.HoverColor;
			BackgroundColor = ThemeColors.ButtonBackground;
			BorderColor = ThemeColors.TextColor.WithAlpha(0.25);
			Content = canvas;

			image = ImageLibrary.GetImage(imageName, true);
			// Icons taller (horizontal) or wider (vertical) than size minus 2 are scaled down
			// proportionally: with size 24, a 44-high icon gets ratio 22/44 = 0.5.
			if (image != null && horizontal && image.Height > size - 2)
			{
				var ratio = (size - 2) / image.Height;
				image = image.WithSize(image.Size * ratio);
			}

			else if (image != null && !horizontal && image.Width > size - 2)
			{
				var ratio = (size - 2) / image.Width;
				image = image.WithSize(image.Size * ratio);
			}

			MouseEntered += (sender, e) => IsMouseOver = true;
			MouseExited += (sender, e) => IsMouseOver = false;
			MouseMoved += (sender, e) => IsMouseOver = true;

			canvas.ButtonReleased += OnCanvasButtonReleased;
		}

		private void OnCanvasButtonReleased(object sender, ButtonEventArgs e)
		{
			// Clearing hover after the click removes the highlight until the next mouse move or
			// enter event.
			if (IsMouseOver && Sensitive)
			{
				Clicked?.Invoke(sender, e);
				IsMouseOver = false;
			}
		}
	}
}
