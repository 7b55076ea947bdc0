/*
 * Builds a square thumbnail tile for one item: a caption and image under a rounded frame, with
 * three small icons along the bottom edge, plus a rotating busy spinner. ThumbnailTile starts
 * loading the item's image without waiting, then sets it on the UI thread through
 * Application.Invoke. UpdateIcons picks the status and badge icons from item fields, and SetItem
 * runs it again. OnButtonPressed routes clicks by their position against the icon bounds saved in
 * the constructor, writing the static ContextItem before calling a shared handler. RoundedFrame
 * paints the tile border, and BusySpinner redraws on each animation tick, turning by elapsed time.
 */
using System;
using System.Threading.Tasks;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ThumbnailTile : Xwt.Canvas
    {
        /// <summary>
        /// Width and height of the tile, its image and caption, in pixels; the icon row is placed
        /// by measuring back from this value.
        /// </summary>
        public const int TileSize = 256;
        /// <summary>
        /// Each icon is placed ButtonSize - 1 after the previous one and sized ButtonSize - 6; the
        /// value is also the tile margin and the spinner's size.
        /// </summary>
        public const int ButtonSize = 20;

        WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx item;

        bool isHighlighted = false;

        /// <summary>
        /// OnButtonPressed calls this directly on a single left click away from the icons, so it
        /// must be assigned before such a click arrives.
        /// </summary>
        public Action<WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx> ItemClicked;

		/// <summary>
		/// These three rectangles are in tile coordinates and are only used to hit-test presses in
		/// OnButtonPressed.
		/// </summary>
		Xwt.Rectangle statusIconBounds;
		Xwt.Rectangle badgeIconBounds;
		Xwt.Rectangle menuIconBounds;

		Xwt.ImageView imageView = new Xwt.ImageView();

		Xwt.ImageView statusIcon;

		Xwt.ImageView badgeIcon;

		/// <summary>
		/// Static, so one value is shared by every tile; it holds the item of the tile whose menu
		/// icon or context press was handled last.
		/// </summary>
		public static WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx ContextItem { get; set; }

		/// <summary>
		/// XORs each char with (seed + index * 7) % 255, where seed is the char sum of the key's
		/// first four chars, so the key needs at least four chars. With seed 300, index 2 uses (300
		/// + 14) % 255 = 59. Running it twice with the same key gives back the input.
		/// </summary>
		static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		public ThumbnailTile(
			WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx item,
			bool highlighted)
        {
			// item must be set first, because LoadImageAsync and UpdateIcons both read it.
			// LoadImageAsync is not awaited, so the image appears after the constructor returns.
			this.item = item;
			isHighlighted = highlighted;
			LoadImageAsync();
			var view = new ThumbnailView(imageView, item._x__x_____x_x_xxx_____xx, highlighted);
			// The same flag that dims the tile to 0.25 opacity also makes OnButtonPressed ignore
			// presses and chooses between the stored path and the download helper.
			if(!item._x_x___xx__x_xx_x_x__)
				view.Opacity = 0.25;
			AddChild(view, 0, 0);
			imageView.WidthRequest = imageView.HeightRequest = TileSize;
			imageView.VerticalPlacement = Xwt.WidgetPlacement.Center;
			statusIcon = new Xwt.ImageView();
			badgeIcon = new Xwt.ImageView();
			UpdateIcons();
			var menuIcon = new Xwt.ImageView(
				____x___x_xx___xxx_xx_xx.__x__xxxxxx________xxxx(Decode("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð§\u009E\u0092\u0093lZdvjP_\u001D{\"<&93J\u001B\u001C\u001E",".IUüÊ\\y¡"), false));
			// With TileSize 256 and iconStep 19, Left starts at 256 - 57 = 199 and Top is 237,
			// with 14x14 slots: badge at 199, status at 218, menu at 237. Xwt.Rectangle is a
			// struct, so each saved bounds keeps its own Left when iconBounds moves on.
			Xwt.Rectangle iconBounds = new Xwt.Rectangle();
			double iconStep = ButtonSize - 1;
			iconBounds.Left = TileSize
				- iconStep * 3;
			iconBounds.Top = TileSize - ButtonSize + 1;
			iconBounds.Height = ButtonSize - 6;
			iconBounds.Width = ButtonSize - 6;
			AddChild(badgeIcon, iconBounds);
			badgeIconBounds = iconBounds;
			iconBounds.Left += iconStep;
			AddChild(statusIcon, iconBounds);
            statusIconBounds = iconBounds;
			iconBounds.Left += iconStep;
			AddChild(menuIcon, iconBounds);
			menuIconBounds = iconBounds;
			// The tile's own press handler is always attached; the frame also forwards presses
			// only when this static flag is set.
			if(WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
				view.Frame.ButtonPressed += OnButtonPressed;
			ButtonPressed += OnButtonPressed;
			WidthRequest = TileSize;
			Margin = ButtonSize;
		}

        /// <summary>
        /// Only the icons are refreshed; the image, caption and opacity stay as built from the
        /// constructor's item.
        /// </summary>
        public void SetItem(
            WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx newItem) {
            item = newItem;
            UpdateIcons();
        }

		/// <summary>
		/// The status icon is set only when the first field matches one of three values; on any
		/// other value the previous image and tooltip are kept.
		/// </summary>
		void UpdateIcons()
		{
			if(item.__x__xxx__x___xx_xxxx
				== WelreLio._x______xxxx_x_x__x_xx_.__xxxx___x_x_x__xx____x.____x___xxxxxx__xxxx)
			{
				statusIcon.Image =
					Xwt.Drawing.Image.FromResource(Decode("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'Yz\u007FBI@\u0014\u0003:.?37\u001F\u0013\rõô\u00A0ÇùÎÅÅÝ\u0091¶£³","nùÂmT\u0005³"));
				statusIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("VGZCVY b\u0011(\0\u0001\u0001%\tåÿçê\u008EõËØÓ·¯",""),
						0, false);
			}
			else if(item.__x__xxx__x___xx_xxxx
				== WelreLio._x______xxxx_x_x__x_xx_.__xxxx___x_x_x__xx____x.____x_x_xx_xxx__x_x_x)
			{
				statusIcon.Image =
					Xwt.Drawing.Image.FromResource(Decode("k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ¥\u009C\u0094\u0095jXfxTR]\u001Bo:$2=;H\u001D\u001A\u001C","L7ëÏ@á\u008B³\u001D·\u0084(Y"));
				statusIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("eJEN%,7w\"\u0015\u000F\u001C\u0012ÐþðìêÕ\u0083çÂ¬ªµ³",""),
						0, false);
			}
			else if(item.__x__xxx__x___xx_xxxx
				== WelreLio._x______xxxx_x_x__x_xx_.__xxxx___x_x_x__xx____x.____x___xxx__xxx_xx_)
			{
				statusIcon.Image =
					Xwt.Drawing.Image.FromResource(Decode("\u00072\u0004*\u001D\u0017\u0014ê¥ÖüÓÌÚÚÌí\u0083¼¹¸\u0083\u009EÚ¹qkxvLRL@N1g\u001C8=\u0004\0]\nïï","[\u008BÚ\u0091QU¡\tó$»Ëô\u0091H"));
				statusIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("JkfoBMT\u0016}4,=51\u001D\u0011\u0003\u000Bö¢ßõÂÉÃ", "ì\u0083?WÊãù"),
						0, false);
			}
			if(item._x__x___x___xxxx_x_xxxxx == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx__xx___x_x_x_x_.__xx_x____x_xxx_xx_xx_xx_x)
			{
				badgeIcon.Image =
					Xwt.Drawing.Image.FromResource(Decode("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'Yz\u007FBI@\u0014\u0003:.?37\u001F\u0013\rõô\u00A0ÅéÁÆØÛ\u0091¶£³","[\u008F·õT¸ò"));
				badgeIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("øÙ°¹°¿ºÈ¯\u0086\u009AjdGqlOO]W+=)y\u000E\u0010\u000E\u001F\u0013â","Ë\u0099Å\u008AEó"),
						0, false);
				return;
			}
			else if(item._x__x___x___xxxx_x_xxxxx == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx__xx___x_x_x_x_.__xx_x____x_xxx_xx_xx_xx_x)
			{
				badgeIcon.Image =
					Xwt.Drawing.Image.FromResource(Decode("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u009E³\u0084\u008B\u0096\u0089,KbvwK\u007FG[5=<x\u0008\n\u0007\u001B\nôâê»ìÍÍ",""));
				badgeIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("®\u008F\u0082\u008Ba`k;^QKXVi/>=9\u000B\u0005\u0019\u0003\u0007«ÙýöÈÛÛÓÙ","sDÑZ\u0096¢ú\u001D§À"),
						0, false);
				return;
			}
			else if(item._x__x___x___xxxx_x_xxxxx == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx_xx__xx___x_x_x_x_.____x______xxx___xx)
			{
				// The badge is hidden here, and this method has no branch that makes it visible
				// again.
				badgeIcon.Visible = false;
				badgeIcon.TooltipText =
					WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u009D²\u00AD\u0096\u008D\u0094\u009F,KbvwKzZI(*&:4\u0010\u0012\\)òîøôèÆ","¥ãZì9:!Å"),
						0, false);
			}
		}
		/// <summary>
		/// Static, so one logger is shared by all tiles.
		/// </summary>
		static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger log =
			WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("£\u0096cOfzKG\u001Es[6''5\u0011F-\u0004\u001CíåÞðÓÓçÁÙ®",""));
        /// <summary>
        /// Returns to its caller at the first await when the item needs a download, so the
        /// constructor keeps going while the path is fetched.
        /// </summary>
        async Task LoadImageAsync()
        {
			string imagePath;
			if(!item._x_x___xx__x_xx_x_x__)
			{
				imagePath = item.__xxx_xx_xxx___x____x___;
			}
			else
			{
				string downloadedPath =
					await _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.
					_xxxx_x_xxx__x___xxx___(item);
				imagePath = downloadedPath;
			}
			// Widget changes happen inside Application.Invoke so they run on the UI thread
			// whichever thread the await resumed on.
			Xwt.Application.Invoke(() =>
			{
				Xwt.Drawing.Image image =null;
				// A path that does not exist leaves image null, so the image view keeps whatever
				// it showed before.
				if (System.IO.File.Exists(imagePath)) 
				{
					try
					{
						image =
                        _x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_.
                        __xxxxx__x__xxx__x_xx__(
                            imagePath, -1, -1);

					}
					catch (Exception ex)
					{
						// The file that failed to load is logged and then deleted, so a later
						// File.Exists check on that path fails.
						log._x___x_x_xxx_xxx_xxx_x(
                            WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                            Decode("]gEHDO+&>w2\n\r\u0017\u0013ïï¯âõÑÆÐ×¡®¢õñÃ\u008C\u0098\u0094e'y|pO\nS]\u001F\"(8>\u0016\u000C\u0014W\u0018÷ãþº", ">3\u000B\u009BÕ±")
                            + imagePath
                            + Decode("", "\u0086Âüg¼")
                            + ex.ToString()),
                            154);
						//Delete the Image
						System.IO.File.Delete(imagePath);
					}
					
				}
				if (image != null)
				{
					// WithSize scales the loaded image to TileSize.
					imageView.Image = image.WithSize(TileSize);
				}
			}, true);
        }
        /// <summary>
        /// Marks the press handled before any checks, so presses on dimmed items are absorbed as
        /// well. A single left press at (240, 245) falls in the menu bounds (237 to 251 on both
        /// axes) and stores ContextItem; the same press at (100, 100) calls ItemClicked; double
        /// presses and other buttons that fail the first helper check do nothing.
        /// </summary>
        void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
			args.Handled = true;
			if (!item._x_x___xx__x_xx_x_x__) return;
			if (_x_x_xxx___xxx_________._x_xx_x_x_x__xx_xx___x_x(args))
            {
				ContextItem = item;
				_xx_x__xx__xxx_x_xxx_x._x_xxxxxxx_x___x__x__x__();
				return;
			}
            if (args.Button == Xwt.PointerButton.Left 
				&&
                args.MultiplePress == 1
				&& !statusIconBounds.Contains(args.X, args.Y)
				&& !badgeIconBounds.Contains(args.X, args.Y))
            {
				if (menuIconBounds.Contains(args.X, args.Y))
				{
					ContextItem = item;
					_xx_x__xx__xxx_x_xxx_x._x_xxxxxxx_x___x__x__x__();
					return;
				}
                ItemClicked(item);
			}
		}

		/// <summary>
		/// Stacks caption, image and frame over the same full-tile bounds, added in that order.
		/// </summary>
		class ThumbnailView : Xwt.Canvas
		{
			Xwt.Label caption;
			public RoundedFrame Frame;

			public ThumbnailView(Xwt.ImageView imageView, string text, bool highlighted)
			{
				WidthRequest = HeightRequest = TileSize;
				Xwt.Rectangle bounds = new Xwt.Rectangle(0, 0, TileSize, TileSize);
				// The caption joins the item's text with two decoded pieces and a localized
				// string.
				caption = new _xxxx_x___xx_xxxxx___xxx(
					text
					+ Decode("5n", "")
					+ WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ÌÝrqÂæ"), 0, false)
					+ Decode("\u009F", "\u001AzBß"))
				{
					Wrap = Xwt.WrapMode.WordAndCharacter,
					TextAlignment = Xwt.Alignment.Center,
					VerticalPlacement = Xwt.WidgetPlacement.Center
				};
				AddChild(caption);
				SetChildBounds(caption, bounds);
				AddChild(imageView);
				SetChildBounds(imageView, bounds);
				// A radius of 25.6 is TileSize / 10.
				Frame = new RoundedFrame(
					25.6,
					_x_xx__xxxx_x_xxxxxxx__._______x__xx_xx__xx_,
					_x_xx__xxxx_x_xxxxxxx__._xxxxxx_xx___x__xx_xx___,
					_x_xx__xxxx_x_xxxxxxx__._x__xx__xx_xx_xx_x__xx__,
					highlighted);
				AddChild(Frame);
				SetChildBounds(Frame, bounds);
			}

			static string Decode(string data, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = data.ToCharArray();
				for (int index = 0; index < chars.Length; index++)
				{
					chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
				}
				return new string(chars);
			}
		}
	}
	

	/// <summary>
	/// Class that can be used for drawing a shape around an rectangular area with multiple 
    /// coordinates being rounded
	/// </summary>
	public class RoundedFrame : Xwt.Canvas
	{
		double radius;
		Xwt.Drawing.Color fillColor;
		Xwt.Drawing.Color borderColor;
		Xwt.Drawing.Color highlightColor;
		bool highlighted;

		/// <summary>
		/// Initializes a new instance of the <see cref="RoundedFrame"/> class.
		/// </summary>
		/// <param name="radius">The rounding radius.</param>
		public RoundedFrame(
			double radius,
			Xwt.Drawing.Color fillColor,
			Xwt.Drawing.Color borderColor,
			Xwt.Drawing.Color highlightColor,
            bool highlighted)
		{
			this.radius = radius;
			this.fillColor = fillColor;
			this.borderColor = borderColor;
			this.highlightColor = highlightColor;
			this.highlighted = highlighted;
		}

	

		/// <summary>
		/// First strokes the whole bounds with the fill color, then fills and strokes three corner
		/// wedges (bottom-left, top-left, top-right) in the fill color to cover the square corners.
		/// Last, it strokes an inner outline inset by half a line width, rounded at those three
		/// corners.
		/// </summary>
		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			var thinLine = 1d;
			var thickLine = 2d;
			var halfLine = thinLine * 0.5;
			var _ =
				WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x;
			ctx.SetColor(fillColor);
			ctx.SetLineWidth(thickLine);
			ctx.Rectangle(Bounds);
			ctx.Stroke();
			ctx.SetColor(fillColor);
			ctx.SetLineWidth(thinLine);
			
			// Each wedge runs from the corner along one edge to radius, arcs a quarter circle
			// about (radius, Height - radius), and closes. FillPreserve keeps the path so Stroke
			// can outline the same shape.
			ctx.MoveTo(0,Bounds.Height);
			ctx.LineTo(radius, Bounds.Height);
			ctx.Arc(
				radius,
				Bounds.Height- radius,
				radius, 90, 180);
			ctx.LineTo(0,Bounds.Height - radius
				);
			ctx.ClosePath();
			

			ctx.FillPreserve();
			ctx.Stroke();

			ctx.MoveTo(0, 0);
			ctx.LineTo(0, radius);
			ctx.Arc(
				radius,
				radius,
				radius, 180, 270);
			ctx.LineTo(radius, 0
				);
			ctx.ClosePath();


			ctx.FillPreserve();
			ctx.Stroke();

			ctx.MoveTo(Bounds.Width, 0);
			ctx.LineTo(Bounds.Width - radius, 0);
			ctx.Arc(
				Bounds.Width - radius,
				radius,
				radius, 270, 0);
			ctx.LineTo(Bounds.Width, radius
				);
			ctx.ClosePath();


			ctx.FillPreserve();
			ctx.Stroke();
			//endOf base

			//Inner
			  ctx.MoveTo(Bounds.Width- halfLine, Bounds.Height - halfLine);
			ctx.LineTo(radius+halfLine, Bounds.Height - halfLine);
			ctx.Arc(
				radius+ halfLine,
				Bounds.Height - halfLine -radius,
				radius, 90, 180);
			ctx.LineTo(halfLine, radius+ halfLine
				);
			ctx.Arc(
				radius+ halfLine,
				radius+ halfLine,
				radius, 180, 270);
			ctx.LineTo(Bounds.Width - halfLine-radius, halfLine
				);
			ctx.Arc(
				Bounds.Width - halfLine-radius,
				radius+ halfLine,
				radius, 270, 0);
			ctx.ClosePath();



			if (highlighted)
			{
				
				ctx.SetColor(highlightColor);
				ctx.SetLineWidth(thinLine);
				// A 5-on, 5-off dash from offset 0; the else branch resets the dash to solid
				// because the dash setting is part of the context state.
				ctx.SetLineDash(0, 5, 5);
			}
			else
			{
				ctx.SetColor(borderColor);
				ctx.SetLineWidth(thinLine);
				ctx.SetLineDash(0);
			}//Thin border
			ctx.Stroke();
		}
	}


	public class BusySpinner : Xwt.Canvas
	{
		public double RotationSeconds = 3;
		public Xwt.Drawing.Color SpokeColor = Xwt.Drawing.Colors.Black;
		public int SpokeCount = 12;
		DateTime startTime;

		/// <summary>
		/// Removes the tick handler registered in the constructor, so the animation source stops
		/// calling QueueDraw on this disposed widget.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xxx___xx___x_x_x_xx(
				OnAnimationTick);
		}
		
		private void OnAnimationTick(
			object sender, EventArgs e)
		{
			QueueDraw();
		}

		public BusySpinner()
		{
			startTime = DateTime.Now;
			_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xx__xx_xx__x_x___xxx(
				OnAnimationTick);
			base.WidthRequest = ThumbnailTile.ButtonSize;
			base.HeightRequest = ThumbnailTile.ButtonSize;
			// This static flag switches the spokes from black to white.
			if (_x__x_x_xx____x____xx_xx._____xxxx_xx_xxxx_xx_xx_)
				SpokeColor = Xwt.Drawing.Colors.White;
		}
	

		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			// Progress is the fraction of the current turn: with RotationSeconds 3 the period is
			// 3000 ms, so 7500 ms elapsed gives 1500 / 3000 = 0.5, a 180 degree rotation.
			var progress = (DateTime.Now - startTime).TotalMilliseconds %
				(RotationSeconds * 1000) / (RotationSeconds * 1000);
			DrawSpinner(ctx, Bounds, progress);
		}

		private void DrawSpinner(
			Xwt.Drawing.Context ctx,
			Xwt.Rectangle area,
			double progress)
		{
			// For the default 20x20 size, lines are 2 wide and each spoke runs from 4 to 9 pixels
			// from the centre.
			var size = Math.Min(area.Height, area.Width);
			ctx.SetLineWidth(size / 10);
			ctx.Translate(area.Center);
			ctx.Rotate(progress * 360);
			// Rotate adds up, turning 30 degrees per spoke when SpokeCount is 12. The color factor
			// rises from 0.25 for spoke 0 to 0.9375 for spoke 11.
			for (int spoke = 0; spoke < SpokeCount; spoke++)
			{
				ctx.SetColor(
					__x___xxxx__x_xxx_x__xxx._x__x__xx_xxxx_x_xxx__(
						SpokeColor, (0.25 + (0.75 / SpokeCount * spoke))));
				ctx.Rotate(360.0 / SpokeCount);
				ctx.MoveTo(size * 0.2, 0);
				ctx.LineTo(size * 0.45, 0);
				ctx.Stroke();
			}
		}
	}
}
