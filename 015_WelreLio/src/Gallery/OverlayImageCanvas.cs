/*
 * Builds a gallery card for a style. The card has a 256-pixel preview with a title and status
 * badge, small version, kind and menu icons along its bottom edge, and a colour dot taken from the
 * style's stored position. The constructor starts loading the preview in the background and sets
 * it on the UI thread when it is ready. SetStyle reruns UpdateIcons, which ends by calling
 * SetPosition to refresh the dot. Clicks are routed by where they land, to the style menu or to
 * StyleClicked, and the file also holds a frame-driven spinner and a label that reacts to global
 * mouse-down events.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Gallery
{
	public class OverlayImageCanvas : Canvas
	{
		public const int ThumbnailSize = 256;
		public const int CardMargin = 20;
		private CStyle style;
		private Core.Placement.StylePosition position;
		private bool compact;
		public Action<CStyle> StyleClicked;
		Rectangle kindIconBounds;
		Rectangle versionIconBounds;
		Rectangle menuIconBounds;
		/// <summary>
		/// Static, so one value is shared by every card; it is set to the clicked card's style just
		/// before ShowStyleMenu is called.
		/// </summary>
		public static CStyle SelectedStyle { get; set; }

		public Guid StyleId
		{
			get
			{
				return style.Id;
			}
		}

		public Guid BrainId
		{
			get
			{
				return style.BrainId;
			}
		}

		ImageView previewImage = new ImageView();
		ColorDot colorDot;
		ImageView kindIcon;
		ImageView versionIcon;

		public OverlayImageCanvas(CStyle style, bool compact)
		{
			this.style = style;
			this.compact = compact;

			// Not awaited, so construction carries on while the preview loads; the image is
			// applied later through Application.Invoke.
			LoadPreviewAsync();

			var view = new PreviewView(previewImage, style.Name, compact);
			if (!style.IsAvailable)
			{
				view.Opacity = 0.25;
			}
			this.AddChild(view, 0, 0);

			previewImage.WidthRequest = previewImage.HeightRequest = ThumbnailSize;
			previewImage.VerticalPlacement = WidgetPlacement.Center;


			kindIcon = new ImageView();
			versionIcon = new ImageView();
			colorDot = new ColorDot();
			UpdateIcons();

			var menuIcon = new ImageView(ImageHelper.LoadIcon(Unscramble("", "Qä6«\u0082³\u0094"), false));

			Rectangle rect;
			// With CardMargin 20, buttonSize is 24, so the 14x14 icons sit at left 184 (version),
			// 208 (kind) and 232 (menu), all at top 232.
			var buttonSize = CardMargin * 1.2;
			rect = new Rectangle(ThumbnailSize - buttonSize * 3, ThumbnailSize - buttonSize, 14, 14);
			this.AddChild(versionIcon, rect); versionIconBounds = rect;
			rect.Left += buttonSize;
			this.AddChild(kindIcon, rect); kindIconBounds = rect;
			rect.Left += buttonSize;
			this.AddChild(menuIcon, rect); menuIconBounds = rect;
			// Integer division gives left 10, and top is 256 - 40 + 5 = 221, which puts the 25x25
			// dot near the bottom-left corner.
			rect.Left = CardMargin / 2;
			rect.Top = ThumbnailSize - CardMargin - CardMargin + 5;
			rect.Width = 25; rect.Height = 25;
			this.AddChild(colorDot, rect);
			if (FeatureFlags.EnableBadgeClick)
				view.Badge.ButtonPressed += OnButtonPressed;
			this.ButtonPressed += OnButtonPressed;

			this.WidthRequest = ThumbnailSize;
			this.Margin = CardMargin;
		}

		public void SetStyle(CStyle style)
		{
			this.style = style;

			UpdateIcons();
		}

		/// <summary>
		/// Leaves the kind icon untouched when the kind matches none of the three cases, and does
		/// the same for the version icon when the version matches none of the four.
		/// </summary>
		void UpdateIcons()
		{
			if (style.Kind == CanvasKnownStyle.Paint)
			{
				kindIcon.Image = Image.FromResource(Unscramble("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³æÙÓÐ®\u0094º´¨\u0096\u0099ßªejaay\rZ__", ""));
				kindIcon.TooltipText = Localizer.GetText(Unscramble("", ""), 0, false);
			}
			else if (style.Kind == CanvasKnownStyle.Rendering)
			{
				kindIcon.Image = Image.FromResource(Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AéÀØ©©\u009D¡½\u0097\u009F\u0082ÖS~`vyG\u0004AVX", "Fk\u001F2B\u0081xpd"));

				kindIcon.TooltipText = Localizer.GetText(Unscramble("\u0093\u0080\u009F\u0080\u009Bel>UlDE]i5);#.J8\u000B\u0017ãâê", "æþÓ%µ.\u0098"), 0, false);
			}
			else if (style.Kind == CanvasKnownStyle.Original)
			{
				kindIcon.Image = Image.FromResource(Unscramble("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003vI# >\u0004*\u0004\u0018\u0006\t¯ÄàõüÈ\u0085Â×§", "¿µn§Ò3\u009Cº\u00809¨:ý>\u000B"));
				kindIcon.TooltipText = Localizer.GetText(Unscramble("ÄõäíÄËÖ\u0094\u0083º®¿³·\u009F\u0093\u008Dt{!ZrGJ^", ""), 0, false);
			}

			if (style.Version == StyleRelease.CanvasStyleVersion.Development || style.Version == StyleRelease.CanvasStyleVersion.Preview)
			{
				versionIcon.Image = Image.FromResource(Unscramble("¾\u0099\u009DBuo|r\rnTKT2\"$u+\u0004\u0011\u0010\u001Bö¢ÑèÀÁÁåÉ¥¿§ªÎ²\u0080\u0099\u0095w\u007Fw}\u000EW@R", "1bÑ\u0085ÆõuõVÙ°\u0090ø\u0010"));
				versionIcon.TooltipText = Localizer.GetText(Unscramble("t%4=4;\u0006D3\n\u001EïãÂòÑÀÒÞÒ¬¸ªô´\u0086\u0083\u009F\u008Eqiw", ""), 0, false);
			}
			else if (style.Version == StyleRelease.CanvasStyleVersion.Release)
			{
				versionIcon.Image = Image.FromResource(Unscramble("", "\u00A0AÎ\u0015\u0083¶¶&E"));
				versionIcon.TooltipText = Localizer.GetText(Unscramble("\u000F,#$?\u0002\t]8óéæøËÍØÛÛ©«§¡¥Íº\u0084\u009Alnm", ""), 0, false);
			}
			else if (style.Version == StyleRelease.CanvasStyleVersion.Stable)
			{
				// Stable styles get no visible version icon, but the tooltip is still set.
				versionIcon.Visible = false;
				versionIcon.TooltipText = Localizer.GetText(Unscramble("\t.!*\u0001\0\u000B[>ñëøöÉÏÞÝÙ«¥¹£§Ë¼\u0081\u0093thdr", "Ó\n\u0094Ñ"), 0, false);
			}

			// The colour dot is refreshed from the store on every icon update, so SetStyle also
			// picks up the new style's position.
			SetPosition(Desktop.StyleStore.GetPosition(style.Id, style.BrainId));
		}

		private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "¹òæ:"));

		/// <summary>
		/// Shows the dot only for a non-null position whose colour is present and has a non-zero
		/// Argb; a fully zero value such as transparent black hides it, as do null and a missing
		/// colour.
		/// </summary>
		public void SetPosition(Core.Placement.StylePosition position)
		{
			this.position = position;
			if (position != null)
			{
				if (position.Color.HasValue)
				{
					if (position.Color.Value.Argb != 0)
					{
						colorDot.DotColor = ImageHelper.ToXwtColor(position.Color.Value);
						colorDot.Visible = true;
						return;
					}
				}
			}
			colorDot.Visible = false;
		}

		async Task LoadPreviewAsync()
		{
			var image = await LoadPreviewAsync(style);
			// A null result leaves the image view empty; the UI update runs through
			// Application.Invoke because the await may resume off the UI thread.
			if (image != null) Application.Invoke(() => previewImage.Image = image.WithSize(ThumbnailSize), true);
		}

		/// <summary>
		/// Unavailable styles use their local preview path, while available ones ask the preview
		/// cache for a path. A missing file gives null, and so does a file that fails to load,
		/// which is logged and then deleted.
		/// </summary>
		public static async Task<Image> LoadPreviewAsync(CStyle style)
		{
			if (style == null) return null;

			string adcImagePath;
			if (!style.IsAvailable)
				adcImagePath = style.LocalPreviewPath;
			else
				adcImagePath = await Desktop.PreviewCache.GetPreviewPathAsync(style);

			Image image = null;
			if (File.Exists(adcImagePath))
			{
				try { image = Desktop.ImageLoader.Load(adcImagePath, -1, -1); }
				catch (Exception ex)
				{
					Log.Error(LogMessage.Format("Delete wrong image: " + adcImagePath + Unscramble("W\u008AÂööùÓÞØ×Ñüí", ",01ë\";Ë1") + $"{ex}", Array.Empty<object>()), 179);
					File.Delete(adcImagePath);
				}
			}
			return image;
		}

		/// <summary>
		/// XORs each character i with (seed + 7*i) mod 255, where seed is the sum of the first four
		/// key characters. For example, a seed of 400 gives 145 for character 0 and 152 for
		/// character 1. Key characters after the fourth have no effect.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		void OnButtonPressed(object sender, ButtonEventArgs args)
		{
			// The event is marked handled before any check, so clicks on unavailable styles are
			// swallowed too.
			args.Handled = true;
			if (!style.IsAvailable) return;
			// A context click opens the menu anywhere on the card, while a plain single left click
			// is ignored over the kind and version icons.
			if (InputHelper.IsContextClick(args))
			{
				SelectedStyle = style;
				StyleCommands.ShowStyleMenu();
			}
			else if (args.Button == PointerButton.Left && args.MultiplePress == 1
				&& !kindIconBounds.Contains(args.X, args.Y) && !versionIconBounds.Contains(args.X, args.Y))
			{
				// A single left click on the menu icon opens the same menu as a context click,
				// instead of raising StyleClicked.
				if (menuIconBounds.Contains(args.X, args.Y))
				{
					SelectedStyle = style;
					StyleCommands.ShowStyleMenu();
					return;
				}
				StyleClicked(style);
			}
		}

		/// <summary>
		/// Draws a circle inset 4 pixels from its bounds, filled with DotColor and outlined in the
		/// theme foreground; FillPreserve keeps the arc so Stroke can outline the same path.
		/// </summary>
		class ColorDot : Canvas
		{
			Color color;

			public Color DotColor
			{
				get { return color; }
				set
				{
					color = value;
					QueueDraw();
				}
			}

			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				Rectangle rect = Bounds.Inflate(-4, -4);
				ctx.Arc(rect.Center.X, rect.Center.Y, rect.Width / 2, 0, 360);
				ctx.SetColor(DotColor); ctx.FillPreserve();
				ctx.SetColor(ThemeColors.Foreground);
				ctx.SetLineWidth(1);
				ctx.Stroke();
			}
		}

		/// <summary>
		/// Places the title label, the preview image and the status badge on the same full 256x256
		/// rectangle.
		/// </summary>
		class PreviewView : Canvas
		{
			private Label titleLabel;
			public StatusBadge Badge;

			public PreviewView(ImageView image, string title, bool compact)
			{
				WidthRequest = HeightRequest = ThumbnailSize;
				var rect = new Rectangle(0d, 0d, ThumbnailSize, ThumbnailSize);

				titleLabel = new WrapLabel($"{title}{Unscramble("\u0011\n", "")}{Localizer.GetText(Unscramble("0áøáøÇÂ\u0080ùÓ¢®¸¶¸²\u0085\u0081\u0096adpqs", ""), 0, false)}{Unscramble("\u008C", "Z\\\u0016Øµ\u0014")}")
				{
					Wrap = WrapMode.WordAndCharacter,
					TextAlignment = Alignment.Center,
					VerticalPlacement = WidgetPlacement.Center
				};
				AddChild(titleLabel);
				LayoutHelper.SetChildBounds(this, titleLabel, rect);

				AddChild(image);
				LayoutHelper.SetChildBounds(this, image, rect);

				Badge = new StatusBadge(ThumbnailSize / 10d, ThemeColors.Background, ThemeColors.Accent, ThemeColors.Highlight, compact);
				AddChild(Badge);
				LayoutHelper.SetChildBounds(this, Badge, rect);
			}

			private static string Unscramble(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				return new string(chars);
			}
		}
	}

	/// <summary>
	/// Draws SpokeCount rotating spokes whose angle comes from wall-clock time, with redraws
	/// requested on every screen frame.
	/// </summary>
	public class Spinner : Canvas
	{
		DateTime startTime;

		/// <summary>
		/// Removes the frame handler added in the constructor, so a disposed spinner no longer
		/// queues redraws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			Desktop.Screen.RemoveFrameHandler(OnTick);
		}

		void OnTick(object sender, EventArgs e)
		{
			QueueDraw();
		}

		public double Duration = 3d;	//秒
		public Color MainColor = Colors.Black;	//主色
		public int SpokeCount = 12;	//亮点

		public Spinner()
		{
			startTime = DateTime.Now;
			Desktop.Screen.AddFrameHandler(OnTick);

			WidthRequest = HeightRequest = 20;
			// On a light theme, MainColor is switched from black to white.
			if (Desktop.UseLightTheme) MainColor = Colors.White;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// Gives the fraction of the current cycle in [0, 1). For example, with Duration 3 and
			// 4500 ms elapsed, 4500 mod 3000 = 1500, and 1500 / 3000 = 0.5, which rotates the
			// spinner 180 degrees.
			var progress = (DateTime.Now - startTime).TotalMilliseconds % (Duration * 1000d) / (Duration * 1000d);
			DrawSpinner(ctx, Bounds, progress);
		}

		void DrawSpinner(Context ctx, Rectangle bounds, double progress)
		{
			// Each spoke adds a further 360/SpokeCount degrees to the rotation and runs from 20%
			// to 45% of the smaller side.
			double size = Math.Min(bounds.Height, bounds.Width);
			ctx.SetLineWidth(size / 10);
			ctx.Translate(bounds.Center);
			ctx.Rotate(progress * 360);
			for (var i = 0; i < SpokeCount; i++)
			{
				// Alpha rises with i; with 12 spokes it goes from 0.25 up to 0.25 + 0.75*11/12 =
				// 0.9375.
				ctx.SetColor(MainColor.WithAlpha(0.25 + 0.75 / SpokeCount * i));
				ctx.Rotate(360d / SpokeCount);
				ctx.MoveTo(size * 0.2, 0);
				ctx.LineTo(size * 0.45, 0);
				ctx.Stroke();
			}
		}
	}

	/// <summary>
	/// Raises Clicked from a global mouse-down hook instead of from its own button events.
	/// </summary>
	public class ClickableLabel : StyledLabel
	{
		public event EventHandler<GlobalMouseEventArgs> Clicked;

		public ClickableLabel()
		{
			InputHelper.GlobalMouseDown += OnGlobalMouseDown;

			BackgroundColor = ThemeColors.Background;
			TextColor = ThemeColors.Foreground;
		}

		/// <summary>
		/// Ignores presses while the label is not shown in a window and presses inside any open
		/// popup. Otherwise it raises Clicked with a null sender when the press falls within the
		/// label's screen bounds.
		/// </summary>
		public void OnGlobalMouseDown(object sender, GlobalMouseEventArgs args)
		{
			if (!LayoutHelper.IsShownInWindow(this)) return;

			foreach (var popup in PopupWindow.GetOpenPopups())
				if (popup.ScreenBounds.Contains(args.X, args.Y)) return;

			var screenBounds = Desktop.Screen.GetScreenBounds(this);

			if (screenBounds.Contains(args.X, args.Y) && Clicked != null)
				Clicked(null, args);
		}

		/// <summary>
		/// Detaches from InputHelper.GlobalMouseDown; without this, the handler would stay
		/// subscribed after the label is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			InputHelper.GlobalMouseDown -= OnGlobalMouseDown;
			base.Dispose(disposing);
		}
	}
}
