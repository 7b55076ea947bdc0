/*
 * TBIcon builds a fixed 256-pixel card for one brain object. The card stacks a preview image, a
 * name label and an overlay, and places a row of small sync, type and menu icons along the bottom
 * with a coloured state circle at the lower left. The preview loads asynchronously and is assigned
 * on the UI thread. UpdateIcons picks the icon images and tooltips from the brain's fields, then
 * calls SetStatus. A button press either opens the menu path, after storing the brain in the
 * static CurrentBrain, or raises BrainSelected. String literals pass through an XOR-based Decode
 * before use.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls;

public class TBIcon : Canvas
{
	public const int IconSize = 256;
	public const int IconMargin = 20;
	/// <summary>
	/// The brain whose fields drive the icons, the status and both ids; SetBrain replaces it and
	/// refreshes the icons.
	/// </summary>
	private WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx _brain;
	private WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.___xx___x__xxxxx__x___x_ _status;
	private bool _isActive;

	/// <summary>
	/// Raised from OnButtonPressed for a single left click that misses the icon row's hit areas.
	/// </summary>
	public Action<WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx> BrainSelected;

	private Rectangle _typeIconBounds;

	private Rectangle _syncIconBounds;

	private Rectangle _menuIconBounds;

	private TBIconStateMark _stateMark;

	private ImageView _typeIcon;

	private ImageView _syncIcon;

	/// <summary>
	/// Static, so every card shares one value; it is set just before the menu method is called.
	/// </summary>
	public static WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx CurrentBrain { get; set; }

	public Guid BrainId
	{
		get
		{
			return _brain.__xxxxxxx_x__x___x_xxxxx;
		}
	}

	public Guid SourceId
	{
		get
		{
			return _brain._x__x_x____xxxx_xxx_x_xx;
		}
	}
	private ImageView _previewImage = new ImageView();
	public TBIcon(WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx brain, bool isActive)
	{
		_brain = brain;
		_isActive = isActive;
		// Not awaited, so construction continues while the preview loads and the image arrives
		// later.
		LoadPreviewAsync();
		var i = new TBIconPreview(_previewImage, brain.___x_x___x_x____x__x__, isActive);
		// When this flag is false the preview is dimmed to a quarter opacity, clicks are ignored,
		// and the preview path comes from a stored field instead of the awaited helper.
		if (!brain._x___x_x_____x__xxx_xx)
		{
			i.Opacity = 0.25;
		}
		AddChild(i, 0.0, 0.0);
		_previewImage.WidthRequest = (_previewImage.HeightRequest = 256.0);
		_previewImage.VerticalPlacement = WidgetPlacement.Center;
		_typeIcon = new ImageView();
		_syncIcon = new ImageView();
		_stateMark = new TBIconStateMark();
		UpdateIcons();
		var image = new ImageView(___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(Decode("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FêÝ×Ôª\u0098¦¸\u0094\u0092\u009DÛ½g\u007F{vN\t^[[", ""), false));
		var val = default(Rectangle);
		// Icons are spaced 24 pixels apart: the sync icon at Left 184, the type icon at 208 and
		// the menu icon at 232, each 14x14 at Top 232.
		double num = 24.0;
		val.Left = 256.0 - num * 3.0;
		val.Top = 232.0;
		val.Height = 14.0;
		val.Width = 14.0;
		AddChild(_syncIcon, val);
		// Rectangle is a struct, so each stored bounds value is a snapshot taken before val moves
		// on; OnButtonPressed hit-tests against these snapshots.
		_syncIconBounds = val;
		val.Left += num;
		AddChild(_typeIcon, val);
		_typeIconBounds = val;
		val.Left += num;
		AddChild(image, val);
		_menuIconBounds = val;
		// The state mark is a 25x25 square at (10, 221), in the bottom-left corner.
		val.Left = 10.0;
		val.Top = 221.0;
		val.Width = 25.0;
		val.Height = 25.0;
		AddChild(_stateMark, val);
		// On macOS the overlay gets the same handler, so presses on it also reach OnButtonPressed.
		if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
		{
			((Widget)i.Overlay).ButtonPressed += OnButtonPressed;
		}
		ButtonPressed += OnButtonPressed;
		base.WidthRequest = 256.0;
		base.Margin = 20.0;
	}

	public void SetBrain(WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx brain)
	{
		_brain = brain;
		UpdateIcons();
	}

	/// <summary>
	/// The type icon is chosen from Local, Cloud or Server, and any other value leaves it
	/// unchanged. Syncing and Synced share one sync image, Offline uses another, and None hides the
	/// sync icon. Any other state leaves the previous image in place.
	/// </summary>
	private void UpdateIcons()
	{
		if (_brain._x_x_xx_____x_xx___xxx_ == WelreLio.__x__x_xx____x______x_x_._x_____x_xx___x___xx___x.Local)
		{
			_typeIcon.Image = Image.FromResource(Decode("", "¯\u001FP´¦\"k0õû&\u0082¿"));
			_typeIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("hI@I /*x\u001F\u0016\n\u001B\u0017ÓóïáéÐ\u0084ãÝÒ©¹±", "+ç4Ýè"), 0, false);
		}
		else if (_brain._x_x_xx_____x_xx___xxx_ == WelreLio.__x__x_xx____x______x_x_._x_____x_xx___x___xx___x.Cloud)
		{
			_typeIcon.Image = Image.FromResource(Decode("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0012%?\u000C\u0002 \u000Eàüúå³÷ÒÜÚ¥£à¥²\u0084", "qq\u0099+Fë16\u001E"));
			_typeIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("øÙ°¹°¿ºÈ¯\u0086\u009AjdBl~RXG\u0015\u00110>4;\u0001", ""), 0, false);
		}
		else if (_brain._x_x_xx_____x_xx___xxx_ == WelreLio.__x__x_xx____x______x_x_._x_____x_xx___x___xx___x.Server)
		{
			_typeIcon.Image = Image.FromResource(Decode("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u0018\u0013\t\u0006\u0018.ðêæìÓ\u0089âÚß¢¦ÿ¨±\u0081", "\u008F\u009BÓ²Ê["));
			_typeIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("|]L5,3>L+\u0002\u0016\u0017ëßçûÕÝÜ\u0098ñ«¨³µ", ""), 0, false);
		}
		if (_brain._xxx_x_x_x_x_x__x_x___ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xxxxxx_x__x___xxxx_x.Syncing || _brain._xxx_x_x_x_x_x__x_x___ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xxxxxx_x__x___xxxx_x.Synced)
		{
			_syncIcon.Image = Image.FromResource(Decode("", ""));
			_syncIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "Í\u0094K'\u00AD»òv\u0080ó"), 0, false);
		}
		else if (_brain._xxx_x_x_x_x_x__x_x___ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xxxxxx_x__x___xxxx_x.Offline)
		{
			_syncIcon.Image = Image.FromResource(Decode("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s&\u0019\u0013\u0010îÔúôèÖÙ\u009FèÊ¤¡½¸Ì\u0099\u009E\u0090", "ªÉ\u009D©ü&8Î0#¤m÷"));
			_syncIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "§@ !\u0095Í"), 0, false);
		}
		else if (_brain._xxx_x_x_x_x_x__x_x___ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xxxxxx_x__x___xxxx_x.None)
		{
			_syncIcon.Visible = false;
			_syncIcon.TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("AviRIHS\u0013\u0006930\u000E1\u0007\u0006\u0015áãýñëß\u0083äÉ«¿±£»", "yÁ»\u0015ùK³ëá\n?àRµ\u008D"), 0, false);
		}
		// The status is looked up by the brain's two ids and applied through SetStatus.
		SetStatus(__x_xxx_xx_x_xxxxxxxx_._x_x_x_xx___x_xxx__xx_x_._x_xx__x___x___x_x__xx_x(_brain.__xxxxxxx_x__x___x_xxxxx, _brain._x__x_x____xxxx_xxx_x_xx));
	}

	/// <summary>
	/// The mark appears only when status is non-null, its nullable field has a value and that
	/// value's member is non-zero; in every other case the mark is hidden.
	/// </summary>
	public void SetStatus(WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.___xx___x__xxxxx__x___x_ status)
	{
		_status = status;
		if (status != null && status.__xx_x__xx_xxxxxxxx_xxx_.HasValue && status.__xx_x__xx_xxxxxxxx_xxx_.Value._x______x_____x_x_xxx != 0)
		{
			_stateMark.FillColor = ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(status.__xx_x__xx_xxxxxxxx_xxx_.Value);
			_stateMark.Visible = true;
			return;
		}
		_stateMark.Visible = false;
	}

	/// <summary>
	/// Skips assignment when no image is found, and marshals the resized image onto the UI thread
	/// with Application.Invoke.
	/// </summary>
	private async Task LoadPreviewAsync()
	{
		Image image = await LoadPreviewAsync(_brain);
		if (image != null)
		{
			Application.Invoke(() =>
			{
				_previewImage.Image = image.WithSize(256.0);
			}, true);
		}
	}

	/// <summary>
	/// Returns null for a null brain, for a path that does not exist, or when loading throws; in
	/// the last case the error is logged and the file is deleted.
	/// </summary>
	public static async Task<Image> LoadPreviewAsync(WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx brain)
	{
		if (brain == null)
		{
			return null;
		}
		string path = ((!brain._x___x_x_____x__xxx_xx) ? brain._x_x__xxxxx______x_ : (await __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x__x_xxxx_xx__xxx__x(brain)));
		Image result = null;
		if (File.Exists(path))
		{
			try
			{
				result = __x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_.____x___xx_x__x_x____x_x(path, -1, -1);
			}
			catch (Exception ex)
			{
				Logger._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(Decode("[]OVJ5! 8}\u0008\u0004\u0013\u001DéééµèËßÜÚÑ§¤¸ûÏÉ\u0096\u009E\u0092c-crNE\u0010U[e(66\u0004\u001C\n\u0012]âùýô\u0080", ""), path, Decode("°¯éËÙ¤¸»¿²\u008AÑÒ", "ßÜO\u0092C\u00ADíÍ\u0095\u000B^"), $"{ex}"), Array.Empty<object>()), 179);
				File.Delete(path);
			}
		}
		return result;
	}

	private void OnButtonPressed(object sender, ButtonEventArgs args)
	{
		// Marked handled first, so even ignored presses do not propagate.
		args.Handled = true;
		if (!_brain._x___x_x_____x__xxx_xx)
		{
			return;
		}
		// This check on the event arguments takes priority over the left-click tests below.
		if (_______xx__xx_x_x__x__xx._xx___xx___xxx___x_____x(args))
		{
			CurrentBrain = _brain;
			__xxx___x_x_xxxxxxx_x_x_.__x__xxx______xx___xx_x_();
			return;
		}
		// MultiplePress == 1 keeps double clicks from selecting; presses on the type or sync icons
		// do nothing.
		if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !_typeIconBounds.Contains(args.X, args.Y) && !_syncIconBounds.Contains(args.X, args.Y))
		{
			if (_menuIconBounds.Contains(args.X, args.Y))
			{
				CurrentBrain = _brain;
				__xxx___x_x_xxxxxxx_x_x_.__x__xxx______xx___xx_x_();
				return;
			}
			BrainSelected.Invoke(_brain);
		}
	}

	/// <summary>
	/// The first four key characters are summed into c, and character i is XORed with (c + 7i) %
	/// 255; for example, with c = 100 the masks are 100, 107, 114 and so on. Because XOR is
	/// symmetric, the same routine both encodes and decodes.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÉàøÉÉâÜÏ·\u0083¥½²", "\u0087ì«óS\u000E÷"));

	/// <summary>
	/// The label, image and overlay are added in that order, all within the same 256x256 bounds.
	/// </summary>
	private class TBIconPreview : Canvas
	{
		private Label _label;

		public ___xxxx_x__x_x____xx_x Overlay;
		public TBIconPreview(ImageView image, string name, bool isActive)
		{
			base.WidthRequest = (base.HeightRequest = 256.0);
			Rectangle bounds = new Rectangle(0.0, 0.0, 256.0, 256.0);
			AddChild(_label = new __xx_xx___xx_xx__xx___(string.Concat(name, Decode("¨\u0081", "8lW¦ÅF¼\u0096Jîã"), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "öc}ö\u000B_ñ:*"), 0, false), Decode("Å", "!Ì\u0089upwÜ¬")))
			{
				Wrap = WrapMode.WordAndCharacter,
				TextAlignment = Alignment.Center,
				VerticalPlacement = WidgetPlacement.Center
			});
			_xx_x_xxx___xx____xx.__x_xx_x__x__xxxxxxxxx_(this, _label, bounds);
			AddChild(image);
			_xx_x_xxx___xx____xx.__x_xx_x__x__xxxxxxxxx_(this, image, bounds);
			AddChild(Overlay = new ___xxxx_x__x_x____xx_x(25.6, _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x, _xxx__xx__x_xxxxxxxx_x__._x____xx__x__x___xxxxx, _xxx__xx__x_xxxxxxxx_x__.___xxxxxx___xx_x__xx____, isActive));
			_xx_x_xxx___xx____xx.__x_xx_x__x__xxxxxxxxx_(this, Overlay, bounds);
		}
		/// <summary>
		/// Same algorithm as the outer Decode; this copy serves the nested class's own literals.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}

	private class TBIconStateMark : Canvas
	{
		/// <summary>
		/// Setting FillColor queues a redraw, so SetStatus changes appear without any extra call.
		/// </summary>
		private Color _fillColor;

		public TBIconStateMark()
		{
		}
		public Color FillColor
		{
			get
			{
				return _fillColor;
			}
			set
			{
				_fillColor = value;
				QueueDraw();
			}
		}
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// Inset 4 pixels on each side, so the 25x25 mark draws a circle of 17 pixels diameter,
			// radius 8.5.
			Rectangle rectangle = base.Bounds.Inflate(-4.0, -4.0);
			ctx.Arc(rectangle.Center.X, rectangle.Center.Y, rectangle.Width / 2.0, 0.0, 360.0);
			ctx.SetColor(FillColor);
			// FillPreserve keeps the arc path so the same circle can be stroked with a 1-pixel
			// outline in the text colour.
			ctx.FillPreserve();
			ctx.SetColor(_xxx__xx__x_xxxxxxxx_x__.Text);
			ctx.SetLineWidth(1.0);
			ctx.Stroke();
		}
	}
}
