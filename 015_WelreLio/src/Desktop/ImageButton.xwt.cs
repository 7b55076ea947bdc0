/*
 * Shows one attachment source in a clickable, bordered canvas, drawn by an ImageBox child placed
 * inside a small padding. Assigning AttachmentSource restyles the child: a null source shows the
 * default label on a transparent background, and a non-null source shows the context's text with
 * the stored colours, which two concrete source types can override and one can extend with an
 * icon. Releases on the canvas or on the child go through one handler, which raises
 * AttachmentClicked when a source is set and EmptyClicked when it is not. Decode builds the logger
 * name and log text at run time.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using WelreLio.Business._x_____________x;
using WelreLio.Core;
using WelreLio.SkiaGen;
using WelreLio.Log;
using WelreLio.Presentation;
using WelreLio.Data;
using WelreLio.Logging;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using WelreLio.LayoutEngine;
using WelreLio._____x_xxx___xx_x____xxx_x.__xx____xx_xx_x__xxx_x;
using IAttachmentSource = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.IAttachmentSource;
using ISearchableEntity = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ISearchableEntity;

namespace WelreLio.Desktop
{
	public class ImageButton : Canvas
	{
		private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log =
			WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(
				Decode("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003uO6(3?3\0\u0002\u0007)îýýõøæÞÆÍ¯©",
					"ÃËRÚ\u00836Xã\rÊ"));
		private ImageBox _imageBox;

		private Color _foregroundColor;

		private Color _backgroundColor;

		private IAttachmentSource _attachmentSource;

		private ApplicationContext _context;

		public EventHandler AttachmentClicked;

		public EventHandler EmptyClicked;

		private string
			_defaultLabel; // default if normal attachment source is not specified   (system images may specify something)

		/// <summary>
		/// Each assignment resets every styled property of the child first, so nothing from the
		/// previous source remains once the type-specific overrides are applied.
		/// </summary>
		public IAttachmentSource AttachmentSource
		{
			get { return _attachmentSource; }
			set
			{
				_attachmentSource = value;
				if (_attachmentSource == null)
				{
					// With no source, the child shows the default label in a fixed colour with no
					// background, and HandleButtonReleased will raise EmptyClicked.
					_imageBox._xxx_xx_xx____x___x____x = _defaultLabel;
					_imageBox._x____xxxx_xx______x_x_ = GuiColors.____xxx_x___x__x_x__xx;
					_imageBox.BackgroundColor = Colors.Transparent;
					_imageBox._xxxxx_xxxx_x_x__x_x___x = null;
				}
				else
				{
					_imageBox._xxx_xx_xx____x___x____x =
						_context._xxx__xxx_x___x_x_____x(_attachmentSource).Item;
					_imageBox._x____xxxx_xx______x_x_ = _foregroundColor;
					_imageBox.BackgroundColor = _backgroundColor;
					// The image is cleared for every non-null source, so an icon from an earlier
					// source disappears when the new one supplies none.
					_imageBox._xxxxx_xxxx_x_x__x_x___x = null;

					if (_attachmentSource is _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)
					{
						var attachment = (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)_attachmentSource;

						((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)
							_context.__x_xxxx_x___xxx_____x__())._x_xxxx_xxxxxxx_xx_____x(attachment);

						// These colours are nullable; when they are absent, the colours captured
						// in the constructor stay in effect.
						if (attachment._________xxx_x____x_x_ != null)
						{
							_imageBox._x____xxxx_xx______x_x_ = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(
								attachment._________xxx_x____x_x_.Value);
						}
						if (attachment.__xxxxxx_xx__x___xx_x__ != null)
						{
							_imageBox.BackgroundColor = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(
								attachment.__xxxxxx_xx__x___xx_x__.Value);
						}
						// An icon is set only when this string is non-empty. The check below
						// chooses between two loaders, and both produce a 12-unit image.
						if (!(string.IsNullOrEmpty(attachment.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_)))
						{
							if (_xx_x_x______x____xx__._x__xx_xxxxx__xxx_xxxx(
							attachment.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_))
							{
								// A failed load is logged and the image stays null, so the button
								// still shows its text.
								try
								{
									_imageBox._xxxxx_xxxx_x_x__x_x___x =
										_x_xx__xx__x_xxx___x_xx_.Images.___xx__xx_x_xx_x(
											attachment.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_, 200000L).WithBoxSize(12);
								}
								catch (Exception ex)
								{
									Log.
										_____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
											Decode(
												"¯\u0089\u009Bewz|sM\nFPV*(t/\u0010\u0010\u0019\u0019\u0019¥øüºÍÇÎÒ\u009D·®³«\u0083\u008FÎ\u0087\u0099w~~m\0SFZI$\"%x6\u0005\u0002\u001AU¢Àóøð\u0085üÒÎ©èòöÿ",
												" E,Y\u0019\u0088\u000B") +
											attachment.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_ +
											Decode("rmT", "j\u009FE\u0001µ9") + string.Format("{0}", ex)),
									55);
								}
							}
							else
							{
								_imageBox._xxxxx_xxxx_x_x__x_x___x =
									_x_xx__xx__x_xxx___x_xx_.Images._x___xx___x__x__xxxxxxx(
										attachment.__x_xxx_xx_x__x___xx_x_._xx_xx_xxx__xxxxxxxx_x_, 12);
							}
						}
					}
					else if (_attachmentSource is _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink)
					{
						// For this type only the background can be overridden; the foreground
						// keeps the stored colour.
						var attachemnt = (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink)_attachmentSource;

						((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>)
							_context.__x_x_x_x_x_xx_x_x___xxx())._x_xxxx_xxxxxxx_xx_____x(attachemnt);

						if (attachemnt._x_xxxxx_xx__x__xx_ != null)
						{
							_imageBox.BackgroundColor = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(
								attachemnt._x_xxxxx_xx__x__xx_.Value);
						}
					}
				}
			}
		}

		public ImageButton(ApplicationContext context, IAttachmentSource attachmentSource,
			string defaultLabel)
		{
			_context = context;

			// A null defaultLabel is replaced with a looked-up text, so the null-source branch of
			// the setter always has a label.
			if (defaultLabel != null)
			{
				_defaultLabel = defaultLabel;
			}
			else
			{
				_defaultLabel = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "\u0094Ì-N\u0007Òüzk5±B\u009Fp"),
					0, false);
			}

			// The `as` cast passes null to the ImageBox when the source does not implement
			// ISearchableEntity.
			_imageBox = new ImageBox(___x_x__xx_x__xxx_x_xx_._xx__xx___xx___x_x_x_x_x,
				true, ___x___x_x__x_xx___xx_x._xx__xxxx_xxxxx__xxx_x_, attachmentSource as ISearchableEntity, false, 0, null, null);

			// The colours are stored in fields as well as applied, because the AttachmentSource
			// setter reapplies them for each non-null source.
			_imageBox._x____xxxx_xx______x_x_ = _foregroundColor =
				_xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__( context._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x.__xx_xx_x__x_xxxx_x__x_x);

			_imageBox._x____xxxxx__xx__x_x = true;
			_imageBox.BackgroundColor = _backgroundColor =
				_xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__( context._xx___x____xxx_xxx__x._x___x_x_xx___x_x___x._x___x_x_xx__xx__xx_);

			_imageBox._xxxx_xx_xxx__xxx_xx___ =
				_xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__( context.__x____x__xxx__xx_x__x_.____x__x___x_x_xxx_x__xx._x___x_x_xx___x_x___x.___xxxx__x____x_xx______);

			_imageBox._x_xxx__x_x_x_x_x_xxx_x_ =
				_xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__( context.__x____x__xxx__xx_x__x_.____x__x___x_x_xxx_x__xx._x___x_x_xx___x_x___x._xxx_____x_x_x_xx__x);

			// This must come after _imageBox, the colours and _defaultLabel are set, since the
			// setter reads all of them.
			AttachmentSource = attachmentSource;

			// The requested size is 100 by 20; with the padding from OnBoundsChanged, the child
			// gets 90 by 10 on Mac and 96 by 16 elsewhere.
			base.WidthRequest = 100;
			base.HeightRequest = 20;

			base.AddChild(_imageBox);

			ButtonReleased += (sender, args) =>
							 {
								 HandleButtonReleased(args.X, args.Y);
							 };
			// The child reports points relative to itself, so its bounds origin is added. For
			// example, a release at (3, 4) in a child placed at (2, 2) becomes (5, 6).
			_imageBox.ButtonReleased += (sender, args) =>
														{
															HandleButtonReleased(
																_imageBox.Bounds.X + args.X,
																_imageBox.Bounds.Y + args.Y);
														};
		}

		private void HandleButtonReleased(double x, double y)
		{
			// Releases outside Bounds are ignored, so dragging off the button before releasing
			// does not raise a click.
			if (Bounds.Contains(x, y))
			{
				if (AttachmentSource != null)
				{
					if (AttachmentClicked != null)
					{
						AttachmentClicked(this, EventArgs.Empty);
					}
				}
				else
				{
					if (EmptyClicked != null)
					{
						EmptyClicked(this, EventArgs.Empty);
					}
				}
			}
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// Inflate with negative values shrinks every side by the padding, so the width and
			// height each lose twice the padding.
			int padding = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 5 : 2;
			Rectangle childBounds = Bounds.Inflate(-padding, -padding);
			SetChildBounds(_imageBox, childBounds);
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// The outline is inset by half a unit so that the stroke falls on pixel boundaries
			// inside the bounds, with corners of radius 5.
			ctx.RoundRectangle(Bounds.Inflate(-0.5d, -0.5d), 5);

				ctx.SetColor(GuiColors.__xxx_____x_xx___x____xx);

				ctx.Stroke();
		}

        private static string Decode(string data, string key)
        {
            // Only the first four key characters matter, and the key must have at least four of
            // them. Each data character is XORed with (seed + 7·index) % 255. For example, a seed
            // of 300 gives the character at index 2 the mask (300 + 14) % 255 = 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); }
            return new string(chars);
        }
    }
}
