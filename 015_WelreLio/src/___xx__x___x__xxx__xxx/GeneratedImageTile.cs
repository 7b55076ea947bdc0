/*
 * Shows one generated image record as a 256-pixel tile: an image frame with a caption and an
 * overlay button, a row of type, status and menu icons along the bottom, and a coloured dot. The
 * constructor starts loading the picture without awaiting it, builds the frame and lays out the
 * icons. UpdateIcons then picks icons and tooltips from the record and refreshes the dot through
 * SetThought. Presses go to OnButtonPressed, which either stores the record in the static
 * MenuImage before calling the menu action, or raises ImageClicked. The static LoadImageAsync
 * resolves the file path from the record and deletes the file if it fails to load.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public class GeneratedImageTile : Canvas
	{
		/// <summary>
		/// The constructor and ImageFrame use the literals 256 and 20 directly, so changing these
		/// constants alone does not resize the frame or change the margin.
		/// </summary>
		public const int TileSize = 256;
		public const int TileMargin = 20;

		private static readonly ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÌçýÊÄýÑÌ²\u0084\u00A0¾\u008F", ""));

		/// <summary>
		/// The record currently shown. SetImage replaces it and refreshes the icons, but the
		/// picture loaded in the constructor stays in place.
		/// </summary>
		private ___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ imageRecord;
		private ___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.__x_xxx_x___x_x_x_x__x__ thought;
		private bool isEnabled;
		/// <summary>
		/// Invoked only for a single left click that lands outside the status, type and menu icons.
		/// </summary>
		public Action<___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___> ImageClicked;
		/// <summary>
		/// The three icon rectangles are in tile coordinates and are kept only for hit testing in
		/// OnButtonPressed.
		/// </summary>
		private Rectangle typeIconBounds;
		private Rectangle statusIconBounds;
		private Rectangle menuIconBounds;
		private ColorDot colorDot;
		private ImageView typeIcon;
		private ImageView statusIcon;
		private ImageView imageView = new ImageView();

		/// <summary>
		/// Shared by every tile: each menu request overwrites it with that tile's record just
		/// before the menu action is called.
		/// </summary>
		public static ___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ MenuImage { get; set; }

		public Guid BrainId
		{
			get { return imageRecord._xx_x____x_xx_xx_x_x____; }
		}

		public Guid ThoughtId
		{
			get { return imageRecord._xx_xx_xxx__x___x__xx_xx; }
		}

		/// <summary>
		/// Its caption label, image view and overlay button all share the same full 256×256 bounds
		/// and are layered in the order they are added.
		/// </summary>
		class ImageFrame : Canvas
		{
			private Label captionLabel;
			public ___x___x_____xxxxx_x_xxx OverlayButton;

			public ImageFrame(ImageView imageView, string caption,
				bool enabled)
			{
				WidthRequest = HeightRequest = 256;
				Rectangle bounds = new Rectangle(0.0d, 0.0d, 256.0d, 256.0d);
				this.captionLabel = new ___xx_____x_x_x__xx_x_(caption + Unscramble("Äý", "") +
					_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("ýÒÍ¶\u00AD´¿Ï¤\u0080\u0097\u0099lbtNI]BTS%\">", "§Ú\r!Í-"), 0, false) +
					Unscramble("§", "P\u001Fh¶CqÒQèß©"))
				{
					Wrap = WrapMode.WordAndCharacter,
					TextAlignment = Alignment.Center,
					VerticalPlacement = WidgetPlacement.Center
				};
				this.AddChild(this.captionLabel);
				XwtWidgetHelper.__x___xxx___xxxxx__(this, this.captionLabel, bounds);
				this.AddChild(imageView);
				XwtWidgetHelper.__x___xxx___xxxxx__(this, imageView, bounds);
				this.OverlayButton = new ___x___x_____xxxxx_x_xxx(25.6,
					_x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx, _x_x_____x____xx___xx_._x__xx_xxxx_xx__xx_x,
					_x_x_____x____xx___xx_._xxx_xxxx__x_x_____xx, enabled);
				this.AddChild(this.OverlayButton);
				XwtWidgetHelper.__x___xxx___xxxxx__(this, this.OverlayButton,
					bounds);
			}

			/// <summary>
			/// Same transform as the outer Unscramble; see there.
			/// </summary>
			private static string Unscramble(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				return new string(chars);
			}
		}

		/// <summary>
		/// The DotColor setter queues a redraw, so assigning a colour is enough to repaint the dot.
		/// </summary>
		class ColorDot : Canvas
		{
			private Color dotColor;

			public Color DotColor
			{
				get
				{
					return this.dotColor;
				}
				set
				{
					this.dotColor = value;
					this.QueueDraw();
				}
			}

			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				// This leaves a 4-pixel inset. For the 25×25 dot it gives a 17×17 circle of radius
				// 8.5. FillPreserve keeps the path so the 1-pixel stroke outlines the same circle.
				Rectangle rect = this.Bounds.Inflate(-4, -4);
				ctx.Arc(rect.Center.X, rect.Center.Y, rect.Width / 2, 0, 360.0);
				ctx.SetColor(this.DotColor);
				ctx.FillPreserve();
				ctx.SetColor(_x_x_____x____xx___xx_.Text);
				ctx.SetLineWidth(1.0d);
				ctx.Stroke();
			}
		}

		public GeneratedImageTile(___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ image,
			bool enabled)
		{
			imageRecord = image;
			isEnabled = enabled;
			// Not awaited, so construction continues at once. The image is applied later on the UI
			// thread, once the view is already inside the frame.
			LoadImageAsync();
			ImageFrame frame = new ImageFrame(imageView, image._xxx__x__x_x____xxxx_xx_, enabled);
			// The same flag decides how LoadImageAsync finds the file and whether OnButtonPressed
			// reacts at all.
			if (!image.__x_xx_x___xxx_x_xxx_xx)
				frame.Opacity = 0.25;
			AddChild(frame, 0.0, 0.0);
			imageView.WidthRequest = imageView.HeightRequest = TileSize;
			imageView.VerticalPlacement = WidgetPlacement.Center;
			typeIcon = new ImageView();
			statusIcon = new ImageView();
			colorDot = new ColorDot();
			UpdateIcons();
			ImageView menuIcon = new ImageView(___x_xx_xx_x__xx______xx.GetImage(Unscramble(
				"k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ¥\u009C\u0094\u0095jXfxTR]\u001B} >871H\u001D\u001A\u001C",
				""), false));
			// Icon row: Left starts at 256 − 3×24 = 184, so status sits at 184, type at 208 and
			// menu at 232. Each icon is 14×14 at Top 232. The dot is a separate 25×25 box at (10,
			// 221).
			Rectangle bounds = default(Rectangle);
			double step = 24;
			bounds.Left = TileSize - step * 3;
			bounds.Top = 232;
			bounds.Height = 14;
			bounds.Width = 14;
			AddChild(statusIcon, bounds);
			statusIconBounds = bounds;
			bounds.Left += step;
			AddChild(typeIcon, bounds);
			typeIconBounds = bounds;
			bounds.Left += step;
			AddChild(menuIcon, bounds);
			menuIconBounds = bounds;
			bounds.Left = 10;
			bounds.Top = 221;
			bounds.Width = 25;
			bounds.Height = 25;
			AddChild(colorDot, bounds);
			// The overlay button is routed to the same handler only when this setting is on. The
			// tile's own presses are always routed.
			if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
				frame.OverlayButton.ButtonPressed += OnButtonPressed;
			ButtonPressed += OnButtonPressed;
			WidthRequest = 256.0d;
			Margin = 20.0d;
		}

		public void SetImage(___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ image)
		{
			imageRecord = image;
			UpdateIcons();
		}

		/// <summary>
		/// A record whose kind matches none of the three branches keeps whatever type icon and
		/// tooltip it had before. The same applies to a status outside the four listed.
		/// </summary>
		private void UpdateIcons()
		{
			if (imageRecord._xx___x__x____xx_x__x_ == ___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.Generation)
			{
				typeIcon.Image = Image.FromResource(Unscramble("", "r\u0096üÏ\u0012©Ën5â"));
				typeIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("ÙþÑÚÑÐÛë\u008E¡»\u0088\u0086¼\u0082\u009Cqy`4sMBYI!", "\u0087sDUïÍ5Äå\u0090§Îû"), 0, false);
			}
			else if (imageRecord._xx___x__x____xx_x__x_ == ___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.Edit)
			{
				typeIcon.Image = Image.FromResource(Unscramble("", "\u008EA¶MyÑÑI"));
				typeIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "$\u008CÞ@©U\u0002hpEG<L\u0016\u0091{ëü"), 0, false);
			}
			else if (imageRecord._xx___x__x____xx_x__x_ == ___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.Variation)
			{
				typeIcon.Image = Image.FromResource(Unscramble("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\0;1>06\u0018\u0012\u000Eôû¡ÚòÇÊÞ\u0097°©©", "\u008FJåÙÝ\u008D\tH£ä"));
				typeIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "Fyû!\u0090÷9ü\u009C"), 0, false);
			}

			if (imageRecord._x_x_x_xx_x__xx_x_xx_x_x == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Syncing
				|| imageRecord._x_x_x_xx_x__xx_x_xx_x_x == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Queued)
			{
				statusIcon.Image = Image.FromResource(Unscramble("¼\u0087\u0093¿wmzt\u000FlJEV0$\"w)\n\u000F\u0012\u0019ð¤ÓêþÏÃçÏ£½¥¤ð°\u0082\u009F\u0093q}us0UBT", "üè¼F\u008B÷þlâ1ðú\u0016\u000B"));
				statusIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "Ûøö\u0086¹ ±L"), 0, false);
			}
			else if (imageRecord._x_x_x_xx_x__xx_x_xx_x_x == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Synced)
			{
				statusIcon.Image = Image.FromResource(Unscramble("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ay0(99\r\u0011\r\u0007\u000Fò¦ßãÿÈÂÑ\u0097°©©", ""));
				statusIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("\u008D¢½¦½\u0084\u008Fßºrfg{JJYXZV*$ \"L9\u0005\u0015\u0012ìï", ""), 0, false);
			}
			else if (imageRecord._x_x_x_xx_x__xx_x_xx_x_x == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Local)
			{
				statusIcon.Visible = false;
				statusIcon.TooltipText = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("\u0098¹\u0090\u0099\u0090\u009Fe)Lg}JDgQL//=7\u000B\u001D\tY.÷ååûÕÍ", ""), 0, false);
			}

			// Looks up the thought for the current record's ids, so the dot is refreshed on every
			// icon update.
			SetThought(_xx_____xx_xxxx_xx__xxx_._____x__x___x__xxxx_x__._x_x_x_xx___xxx_xxx_x_(BrainId, ThoughtId));
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, so the key needs at least four.
		/// Each character is XORed with (seed + 7·i) % 255, because % binds before ^. For example,
		/// a seed of 400 at i = 3 gives (400 + 21) % 255 = 166. Applying the transform twice with
		/// the same key restores the text.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// The dot is shown only when the value is non-null, its nullable member has a value, and
		/// that value's field is non-zero. In every other case the dot is hidden.
		/// </summary>
		public void SetThought(___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.__x_xxx_x___x_x_x_x__x__ value)
		{
			thought = value;
			if (value != null
				&& value.__x__xx_xxxxxxxxx_x_xxx.HasValue
				&& value.__x__xx_xxxxxxxxx_x_xxx.Value._xx__x__xxx_xx__xx_x_xx_ != 0)
			{
				colorDot.DotColor = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(value.__x__xx_xxxxxxxxx_x_xxx.Value);
				colorDot.Visible = true;
				return;
			}
			colorDot.Visible = false;
		}

		/// <summary>
		/// A null result leaves the image view empty. Otherwise the image is scaled to TileSize
		/// inside Application.Invoke so the widget is touched on the UI thread.
		/// </summary>
		private async Task LoadImageAsync()
		{
			Image loaded = await LoadImageAsync(imageRecord);
			if (loaded != null)
			{
				Application.Invoke(() =>
				{
					imageView.Image = loaded.WithSize(TileSize);
				}, true);
			}
		}

		/// <summary>
		/// Returns null for a null record or a missing file. The record's flag chooses between its
		/// stored path and an asynchronously resolved one.
		/// </summary>
		public static async Task<Image> LoadImageAsync(___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ record)
		{
			if (record == null)
				return null;
			string path;
			if (!record.__x_xx_x___xxx_x_xxx_xx)
				path = record.__x_x_xxx_xx_xx_x_x;
			else
				path = await _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._xxx___x_x____xxxx___x_x(record);
			Image result = null;
			if (File.Exists(path))
			{
				try
				{
					result = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._xx_x_xxxx___xxxx__x____(path, -1, -1);
				}
				catch (Exception ex)
				{
					Log.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
						Unscramble("{=/6*\u0015\u0001\0\u0018]èäóýÉÉÉ\u0095È«¿¼º±\u0087\u0084\u0098Û.*wqsC\rCR.%p5;E\u0008\u0016\u0016äüêò½ÂÙÝÔà", "")
						+ path
						+ Unscramble("½\u0090äÐÌÓÍ°¢½·ÚÇ", "|\u0004>Ô$h®\u001Búæ×")
						+ ex, Array.Empty<object>()), 189);
					// The file that failed to load is removed, so a later call finds no file and
					// returns null instead of failing again.
					File.Delete(path);
				}
			}
			return result;
		}

		/// <summary>
		/// Handled is set first, so even presses that are then ignored do not propagate. Double
		/// presses are ignored because MultiplePress must be 1, and presses on the status or type
		/// icon do nothing.
		/// </summary>
		private void OnButtonPressed(object sender, ButtonEventArgs args)
		{
			args.Handled = true;
			if (!imageRecord.__x_xx_x___xxx_x_xxx_xx)
				return;
			if (__x_xx_xx__x___xxx__xx_.____xxxx__x_x_x__x_(args))
			{
				MenuImage = imageRecord;
				__x_xxxxxxxx___x_x_xx_xx.____x_xxx_________x_x__();
				return;
			}
			if (args.Button == PointerButton.Left && args.MultiplePress == 1
				&& !typeIconBounds.Contains(args.X, args.Y) && !statusIconBounds.Contains(args.X, args.Y))
			{
				if (menuIconBounds.Contains(args.X, args.Y))
				{
					MenuImage = imageRecord;
					__x_xxxxxxxx___x_x_xx_xx.____x_xxx_________x_x__();
					return;
				}
				ImageClicked.Invoke(imageRecord);
			}
		}
	}
}
