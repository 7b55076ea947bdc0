/*
 * Renders a label as a drawable image: a shaped, colour-filled badge holding an optional icon and
 * the label's text. The constructor measures the text, loads the icon and theme colours, and fixes
 * the size that GetDefaultSize reports. OnDraw measures the text again, shrinks the badge to fit
 * its content, and picks the outline from the label's Kind. On Windows the layout is shifted right
 * by 30 and a shared overlay image, loaded once for all instances, can be drawn on top.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	using System;
	using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
	using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
	using WelreLio._xx_xx_x__xx______x____x;
	using WelreLio.___x_xxx_x__x_x_____xxx;
	using Xwt;
	using Xwt.Drawing;

	public class LabelImage : DrawingImage
	{
		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ¶fddLwIXSS6\0=69\0", "\u0003TGå¹j\u0092"));

		private __xx_xxxxxxxxx_xxxx_xxxx label;
		private int leftOffset;
		private Size labelSize;
		private const int Margin = 3;
		private const double Padding = 3d;
		/// <summary>
		/// Stays 0 without an icon, which also leaves textOffset at 0 so the text starts at the
		/// inset.
		/// </summary>
		private int iconSize;
		private int textOffset;
		private bool showOverlay;
		private double iconTop;
		protected Color textColor;
		protected Color accentColor;
		protected Color backgroundColor;
		protected Image icon;
		/// <summary>
		/// Static, so the first Windows instance loads it and every later instance reuses it.
		/// </summary>
		protected static Image overlayImage;
		private const int DefaultWidth = 300;

		public LabelImage(
			__xx_xxxxxxxxx_xxxx_xxxx label,
			bool showOverlay,
			int leftOffset,
			int height,
			__x_xx____x_xxx__xx_x_xx theme)
		{
			this.label = label;
			this.showOverlay = showOverlay;

			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				leftOffset += 30;

				if (overlayImage == null)
				{
					overlayImage = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(Decode("…‰ÇÏÞ²™‹ ¥Ý¿ÚÀÁ¹¾¶º³¤µ‘¨—“§ÓÃà×¤±°–†–™«”¸¶¼°©¥›Ÿ‚…‚‚`aU®ól´Óòñãì×ê½ÐäíÄÛÆº²¥ÊÉ¤", "F´®ÇIKþ "), true);
				}
			}

			this.leftOffset = leftOffset;
			this.labelSize.Height = height;
			this.ApplyTheme(theme);

			if (!string.IsNullOrEmpty(label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___))
			{
				// With a height of 20 the icon is 17 square, the text starts 20 to the right and
				// the icon top is (20 - 17) / 2 = 1.5.
				this.iconSize = (int)(this.labelSize.Height * 0.85);
				this.textOffset = this.iconSize + 3;
				this.iconTop = (this.labelSize.Height - this.iconSize) / 2;

				switch (label.___x_____xxxxxx__x___xx_._xx_xx___x___x____xxx___)
				{
					case _xx__x_xx__x_xx__xxxxx.File:
						{
							try
							{
								this.icon = _xxxxx_____x_xxxx___x.Images._xxx_xx__xx__x_x__xx_x__(label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___);
							}
							catch (Exception)
							{
								Logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\u00148\t\u000B\u000B\u0011\\÷å±ôðÇÉ\u0094Ò¯¨·²äÅ", "†¬¿»¹‘´ ù ÷ ÷š° ") + label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___));
							}
						}

						break;

					case _xx__x_xx__x_xx__xxxxx.Resource:
						{
							// The prefix decides between loading from this assembly's resources
							// and the other image loader.
							if (label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___.StartsWith(Decode("æ", "è³®\u0007"), StringComparison.InvariantCulture))
							{
								this.icon = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(typeof(__xx_xxxxxxxxx_xxxx_xxxx).Assembly, label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___);
							}
							else
							{
								this.icon = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(label.___x_____xxxxxx__x___xx_._x_______x____xxx___x___, true);
							}
						}

						break;
				}
			}

			// Width = text width + 2 * Padding + textOffset + leftOffset; text 50 wide with the
			// 20-high icon example and no offset gives 50 + 6 + 20 = 76.
			using (var s = new TextLayout())
			{
				s.Text = label._xx___x_xx_xxx__xxx_xx__;
				s.Font = s.Font.WithSize(this.labelSize.Height * 0.8);
				Size size = s.GetSize();
				this.labelSize.Width = size.Width + 2 * LabelImage.Padding + this.textOffset + this.leftOffset;
			}
		}

		private void ApplyTheme(
			__x_xx____x_xxx__xx_x_xx theme)
		{
			this.textColor = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____.___x____x_xxxxxx_x___);
			this.accentColor = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__xxxx__xx___xx__x__xx_x.__x_x_x_xxxx_____xxx____._xx________x_x_x__x__x__);
			// The background colour is built from the theme value together with a 0.5 argument
			// passed to the helper.
			this.backgroundColor = _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(
				_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(theme.__x_x__x_x_xxx_x_x_xx_x_._xxxx_x_xx_xx___xx_x_x), .5);
		}

		protected override void OnDraw(
			Context ctx,
			Rectangle dirtyRect)
		{
            // Off Windows the shape starts one pixel lower and is one pixel shorter; the left
            // offset reserves space before the badge.
            var bounds = dirtyRect;
            bounds.Y += WelreLio.Common.ClientInfo.IsWindows ? 0 : 1;
            bounds.Height -= WelreLio.Common.ClientInfo.IsWindows ? 0 : 1;
            bounds.X += this.leftOffset;
            bounds.Width -= this.leftOffset;

            using (var s = new TextLayout())
			{
				s.Text = this.label._xx___x_xx_xxx__xxx_xx__;
				s.Font = s.Font.WithSize(this.labelSize.Height * .8);

				Size size = s.GetSize();
				double contentWidth = size.Width + 2 * LabelImage.Padding + this.textOffset;

				// The badge is narrowed to its content but never widened past the available area.
				if (contentWidth < bounds.Width)
				{
					bounds.Width = contentWidth;
				}

				const double inset = 3d;
				
				// Cap labels get a pill shape, desktop notifications get the top-left and
				// bottom-right corners cut at 30 percent of the height, and all other kinds get
				// 3-pixel rounded corners.
				if (this.label.Kind == _xxx_xxxxxx_x__xx_x_x_x.Cap)
				{
					ctx.RoundRectangle(bounds, bounds.Height * 0.6);
				}
				else if (
					this.label.Kind == _xxx_xxxxxx_x__xx_x_x_x
						.DesktopNotification)
				{
					double corner = bounds.Height * 0.3;
					ctx.MoveTo(bounds.Left, bounds.Top + corner);
					ctx.LineTo(bounds.Left + corner, bounds.Top);
					ctx.LineTo(bounds.Right, bounds.Top);
					ctx.LineTo(bounds.Right, bounds.Bottom - corner);
					ctx.LineTo(bounds.Right - corner, bounds.Bottom);
					ctx.LineTo(bounds.Left, bounds.Bottom);
					ctx.LineTo(bounds.Left, bounds.Top + corner);
					ctx.ClosePath();
				}
				else
				{
					ctx.RoundRectangle(bounds, inset);
				}

				ctx.SetColor(this.backgroundColor);
				// FillPreserve keeps the path, so the second fill paints over the same shape on
				// top of the background.
				ctx.FillPreserve();

				var fillColor =
					_x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(
						this.label.___xx_x__x__x_xxx__xxxxx.HasValue
							? _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(
								this.label.___xx_x__x__x_xxx__xxxxx.Value)
							: this.accentColor, .5);
				ctx.SetColor(fillColor);
				ctx.FillPreserve();

				Xwt.Drawing.Color foreground =
					this.label.__xxxxx____xx____x__x_xx.HasValue
					? _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(this.label.__xxxxx____xx____x__x_xx.Value)
					: this.textColor;
				ctx.SetColor(foreground);
				// The text is raised by 5 percent of the height and placed after the inset and any
				// icon space.
				ctx.DrawTextLayout(s, bounds.X + inset +
															this.textOffset,
					bounds.Y - this.labelSize.Height * 0.05);

				if (this.icon != null)
				{
					ctx.DrawImage(this.icon, bounds.X + inset,
						bounds.Y + this.iconTop, this.iconSize,
						this.iconSize);
				}
				
				// The overlay is drawn at the image origin with full opacity, independent of the
				// badge bounds.
				if (WelreLio.Common.ClientInfo.IsWindows && this.showOverlay)
				{
					ctx.DrawImage(overlayImage, 0, 0, 1);
				}
			}
		}

		protected override Size GetDefaultSize()
		{
			// Windows 7 and older get a fixed 300 wide default instead of the measured width.
			if (WelreLio.Common.ClientInfo.IsWindows7OrOlder)
			{
				return new Size(LabelImage.DefaultWidth,
					this.labelSize.Height);
            }

			return this.labelSize;
		}

		/// <summary>
		/// Same transform as the calendar's Decode: each character is XORed with (sum of the first
		/// four key characters + 7 * index) mod 255.
		/// </summary>
		private static string Decode(
			string text,
			string key)
		{
			var c = (char)(
				key[0] +
				key[1] +
				key[2] +
				key[3]
				);
			var chrs = text.ToCharArray();

			for (var i = 0 ; i < chrs.Length ; i++)
			{
				chrs[i] = (char)(chrs[i] ^ (c + i * 7) % 255);
			}

			return new string(chrs);
		}
	}
}
