/*
 * Draws a fixed 256-pixel tile for one node: a title card with its thumbnail and frame, a row of
 * small access, status and live icons along the bottom right, and a colour dot at the bottom left.
 * The constructor starts loading the thumbnail in the background and fills the shared ImageView on
 * the UI thread when the image arrives. RefreshIcons and SetBrainInfo read the current `brain`
 * field, so UpdateBrain changes the icons and dot but not the title or thumbnail. Presses on the
 * tile either call OpenBrain or store the node in the static ContextBrain before calling a static
 * action.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class BrainTile : Canvas
{
	/// <summary>
	/// The label, the thumbnail and the frame are added in that order, and all three are placed in
	/// the same 256x256 rectangle.
	/// </summary>
	private class BrainCard : Canvas
	{
		private Xwt.Label titleLabel;

		public _x_x__x____xxxx__x___x_x Frame;

		public BrainCard(ImageView thumbnail, string name, bool frameStyle)
		{
			base.WidthRequest = (base.HeightRequest = 256.0);
			Rectangle rect = new Rectangle(0.0, 0.0, 256.0, 256.0);
			titleLabel = new ____x_x_xx_x_x_xxx__x__x(name + DecodeString("¾\u0093", "") + WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "Ø\u00104¹g\n²äÛ²F¸"), 0, false) + DecodeString("÷", "J\\\u0093¤ØL7JæÒ"))
			{
				Wrap = WrapMode.WordAndCharacter,
				TextAlignment = Alignment.Center,
				VerticalPlacement = WidgetPlacement.Center
			};
			AddChild(titleLabel);
			_x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, titleLabel, rect);
			AddChild(thumbnail);
			_x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, thumbnail, rect);
			// Frame is public so the outer tile can hook its ButtonPressed event when solid
			// control backgrounds are enabled.
			Frame = new _x_x__x____xxxx__x___x_x(25.6, global::WelreLio.ThemeColors.Background, _xx_xxxx__x_____xx_x__x._xx___xxx_xxxx__xx_x__x, _xx_xxxx__x_____xx_x__x.__xxx______x__x__x__x___, frameStyle);
			AddChild(Frame);
			_x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, Frame, rect);
		}

		/// <summary>
		/// Builds a 16-bit seed from the sum of the key's first four characters, so later key
		/// characters have no effect. Each character is then XORed with (seed + 7*i) % 255. For
		/// example, with seed 300 and i = 2 the mask is 314 % 255 = 59. The mask never exceeds 254,
		/// so only the low eight bits of a character can change.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)key[0];
			seed = (char)(seed + key[1]);
			seed = (char)(seed + key[2]);
			seed = (char)(seed + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (uint)((double)(int)seed + (double)i * 7.0) % 255u);
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// Inset circle filled with DotColor and outlined with a 1-pixel line; setting DotColor queues
	/// a redraw.
	/// </summary>
	private class ColorDot : Canvas
	{
		private Color color;

		public Color DotColor
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
				QueueDraw();
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			Rectangle rectangle = base.Bounds.Inflate(-4.0, -4.0);
			// The radius is half the inset width. In the 25x25 slot the tile gives it, the inset
			// leaves 17 pixels, so the radius is 8.5.
			ctx.Arc(rectangle.Center.X, rectangle.Center.Y, rectangle.Width / 2.0, 0.0, 360.0);
			ctx.SetColor(DotColor);
			// FillPreserve keeps the arc path, so the Stroke below outlines the same circle.
			ctx.FillPreserve();
			ctx.SetColor(_xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__);
			ctx.SetLineWidth(1.0);
			ctx.Stroke();
		}
	}

	public const int TileSize = 256;

	public const int TileMargin = 20;

	private _x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain;

	private _x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.__xx___x_____xxxx_x_xxxx brainInfo;

	private bool frameStyle;

	public Action<_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x> OpenBrain;

	private Rectangle statusIconBounds;

	private Rectangle accessIconBounds;

	private Rectangle liveIndicatorBounds;

	private ColorDot colorDot;

	private ImageView statusIcon;

	private ImageView accessIcon;

	/// <summary>
	/// Static, so one value is shared by every tile; the last tile that handled a context or
	/// live-indicator press overwrites it.
	/// </summary>
	public static _x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x ContextBrain
	{
		get;
		set;
	}

	public Guid BrainId => brain._xxx_xx_x_xxx__xx___x_;

	public Guid OwnerId => brain.__x_______xxx__x_x___x_;

	private ImageView thumbnail = new ImageView();

	/// <summary>
	/// The thumbnail load is started before the card is built and is not awaited. The card receives
	/// the same `thumbnail` ImageView, so the image appears inside the card whenever loading
	/// finishes.
	/// </summary>
	public BrainTile(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, bool frameStyle)
	{
		this.brain = brain;
		this.frameStyle = frameStyle;
		LoadThumbnailAsync();
		BrainCard card = new BrainCard(thumbnail, brain._xx__x_xx___x_x, frameStyle);
		// The same flag also blocks clicks in OnButtonPressed and decides where LoadThumbnailAsync
		// gets the image path.
		if (!brain._x_x_xx_x__xx_xxxxx___)
		{
			card.Opacity = 0.25;
		}
		AddChild(card, 0.0, 0.0);
		thumbnail.WidthRequest = (thumbnail.HeightRequest = 256.0);
		thumbnail.VerticalPlacement = WidgetPlacement.Center;
		statusIcon = new ImageView();
		accessIcon = new ImageView();
		colorDot = new ColorDot();
		RefreshIcons();
		ImageView liveIndicator = new ImageView(_x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(DecodeString("¼\u0087\u0093¿wmzt\u000FlJEV0$\"w)\n\u000F\u0012\u0019ð¤ÓêþÏÃçÏ£½¥¤ð¤\u008F\u0087\u0093mg>gpB", "\u0010b¦Ï\u0087¿"), false));
		Rectangle pos = default(Rectangle);
		double spacing = 24.0;
		// The icons are 14x14 pixels, 24 apart, with their tops at 232. Access starts at 256 - 72
		// = 184, status at 208 and live at 232. The bounds are stored for hit-testing in
		// OnButtonPressed.
		pos.Left = 256.0 - spacing * 3.0;
		pos.Top = 232.0;
		pos.Height = (pos.Width = 14.0);
		AddChild(accessIcon, pos);
		accessIconBounds = pos;
		pos.Left += spacing;
		AddChild(statusIcon, pos);
		statusIconBounds = pos;
		pos.Left += spacing;
		AddChild(liveIndicator, pos);
		liveIndicatorBounds = pos;
		pos.Left = 10.0;
		pos.Top = 221.0;
		pos.Width = 25.0;
		pos.Height = 25.0;
		AddChild(colorDot, pos);
		// When this feature is on, presses on the card frame also reach OnButtonPressed.
		if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
		{
			card.Frame.ButtonPressed += OnButtonPressed;
		}
		base.ButtonPressed += OnButtonPressed;
		base.WidthRequest = 256.0;
		// The 20-pixel margin surrounds the 256-pixel width.
		base.Margin = 20.0;
	}

	public void UpdateBrain(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x newBrain)
	{
		brain = newBrain;
		RefreshIcons();
	}

	private static string DecodeString(string encoded, string key)
	{
		char seed = (char)key[0];
		seed = (char)(seed + key[1]);
		seed = (char)(seed + key[2]);
		seed = (char)(seed + key[3]);
		char[] chars = encoded.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (uint)((double)(int)seed + (double)i * 7.0) % 255u);
		}
		return new string(chars);
	}

	/// <summary>
	/// A status value that matches no case leaves the previous icon and tooltip in place. Two
	/// access values share one image, and a third hides the access icon. The colour-dot info is
	/// then looked up again from the node's two ids.
	/// </summary>
	private void RefreshIcons()
	{
		switch (brain.__x___x____x__x___xxx__x)
		{
		case _x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_._xxxxxxx_x_xxx_xx___xx:
			statusIcon.Image = Image.FromResource(DecodeString("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!_pELWJn\u0005<45\r9\u0005\u0019\u000BóþºÉÇÄßÃÛë¼½½", "\u00A0N*\u0085Ù¹"));
			statusIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("&\u0017\nóæéð²áØÐÑÑ\u0095¹µ¯\u0097\u009AÞ¥\u009Bkb`~", "¼L¡ÀCÂ\u0096"), 0, false);
			break;
		case _x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_._x_______xxxx_x_x___xxx:
			statusIcon.Image = Image.FromResource(DecodeString("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ØÓÉÆØî°ª¦¬\u0093É½\u008C\u0092gnv7PII", "«jufõ÷Ê"));
			statusIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("KhghCNU\u0019|7-:42\u001C\u000E\u0002\u0008÷¥ÁàÎÄËÑ", "ÕÙ\u0087Î\u0092%pg¿1ä\u0090mÙ"), 0, false);
			break;
		case _x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_._____xxx_xx___x_xxxx__x:
			statusIcon.Image = Image.FromResource(DecodeString("<\u0007\u0013?öêû÷\u008EãËÆ×·¥¡ö\u0096\u008B\u008C\u0093\u009Ep$Sj~OCgO#=%$p)\u0003\u0010\u001Bí¦ÿøú", "ÃHI\u0013¿PRÞ\u0011"));
			statusIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "\u008E9ö\u0099ÞZÄ"), 0, false);
			break;
		}
		switch (brain._xxxxxx__x__x_xxx___x_xx)
		{
		case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx._xx_x_x_xx___x__xxx:
		case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx._____x_xx__x_x_xx_:
			accessIcon.Image = Image.FromResource(DecodeString("7\u0002\u0014:\rçäúµæÌÃÜÊª¼ý\u0093\u008C\u0089\u0088\u0093\u008E+Na{HF|B\\0>!w5\t\u0002\u001C\u000F÷ïõ¶ïÈÊ", "\u0015¤ZOJ¨~rÀ;=Ø×"));
			accessIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false);
			break;
		case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx.__xxx__x___x_x___:
			accessIcon.Image = Image.FromResource(DecodeString("}XR|7-:4O,\n\u0005\u0016ðäâ·éÊÏÒÙ°ä\u0093ª¾\u008F\u0083§\u008Fb~dk1vXVW+*~'0\u0002", "\u0008¨ú}Û\nuù\u009E"));
			accessIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "¡\\\u0081U\u0081C"), 0, false);
			break;
		case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx._____xxx___x_______xx___:
			accessIcon.Visible = false;
			accessIcon.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "kC\u001DÐ6|"), 0, false);
			break;
		}
		SetBrainInfo(__x_x_xx____x____xx_x_x.___x____xxxx_xx_xx__x_x._x__xxxx_xx__x_x_x__x___(brain._xxx_xx_x_xxx__xx___x_, brain.__x_______xxx__x_x___x_));
	}

	/// <summary>
	/// The dot is shown only when info is non-null, its nullable colour field has a value, and that
	/// value's field is non-zero. Every other case hides the dot, including a null argument.
	/// </summary>
	public void SetBrainInfo(_x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.__xx___x_____xxxx_x_xxxx info)
	{
		brainInfo = info;
		if (info != null && info._xxx_xx_x_xxx_x_xx_x__.HasValue && info._xxx_xx_x_xxx_x_xx_x__.Value.__x_x___x__xx__x_____x_ != 0)
		{
			colorDot.DotColor = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(info._xxx_xx_x_xxx_x_xx_x__.Value);
			colorDot.Visible = true;
		}
		else
		{
			colorDot.Visible = false;
		}
	}

	/// <summary>
	/// A null image leaves the thumbnail empty. Application.Invoke moves the assignment onto the UI
	/// thread, because the awaited load may finish elsewhere.
	/// </summary>
	private async Task LoadThumbnailAsync()
	{
		Image image = await LoadThumbnailAsync(brain);
		if (image != null)
		{
			Application.Invoke(delegate
			{
				thumbnail.Image = image.WithSize(256.0);
			}, true);
		}
	}

	/// <summary>
	/// Returns null for a null node. When the flag is false, the node's stored path is used
	/// directly; otherwise the path is awaited from a lookup. If the file is missing, the method
	/// returns null. If loading throws, the error is logged, the file is deleted and null is
	/// returned.
	/// </summary>
	public static async Task<Image> LoadThumbnailAsync(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x node)
	{
		if (node == null)
		{
			return null;
		}
		string localImagePath;
		if (!node._x_x_xx_x__xx_xxxxx___)
		{
			localImagePath = node.___xx_xx__xx_x___x_xxx_;
		}
		else
		{
			localImagePath = await __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xx__xxxxx__xxxx_x(node);
		}
		Image image = null;
		if (File.Exists(localImagePath))
		{
			try
			{
				image = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._______x___xx_xx___x__x_(localImagePath, -1, -1);
			}
			catch (Exception ex)
			{
				Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("", "#¹Ö'êÐBb\u000Bj\u0004¨"), localImagePath, DecodeString("sn.\n\u001Aå÷úüóÍ\u0090\u0091", "Øee¹!G"), $"{ex}")), 180);
				File.Delete(localImagePath);
			}
		}
		return image;
	}

	private void OnButtonPressed(object sender, ButtonEventArgs args)
	{
		// The press is marked handled before any checks, so it does not propagate further even
		// when the node is disabled.
		args.Handled = true;
		if (!brain._x_x_xx_x__xx_xxxxx___)
		{
			return;
		}
		// Context presses are checked first. Among other presses, only a single left press counts,
		// and presses on the status or access icons do nothing.
		if (____x_x__xx__x__x_x_xx__.__x___xx_xxxx_xx_x_(args))
		{
			ContextBrain = brain;
			_x_xxx_xx_xx_x_x___x__x_._x_x_xx_x__xxxx____x_xxx();
		}
		else if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !statusIconBounds.Contains(args.X, args.Y) && !accessIconBounds.Contains(args.X, args.Y))
		{
			if (liveIndicatorBounds.Contains(args.X, args.Y))
			{
				ContextBrain = brain;
				_x_xxx_xx_xx_x_x___x__x_._x_x_xx_x__xxxx____x_xxx();
			}
			else
			{
				// OpenBrain is invoked without a null check, so it must be assigned before a left
				// press can reach here.
				OpenBrain(brain);
			}
		}
	}

	private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("", "ó\u0016\u0091©Ñüð"));
}
