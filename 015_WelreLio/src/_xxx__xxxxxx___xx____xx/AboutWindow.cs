/*
 * Builds an about window sized to half the logo image, with the logo drawn as background and a
 * message, two buttons and a description from an embedded resource placed at fixed coordinates.
 * With lockClose set, the close button is disabled and close requests are refused through canClose
 * until a five-second timer has run down. Its static members open a product web page built from a
 * base URL, the entry assembly version and optional extra data. They also keep at most one
 * countdown popup alive through currentMessage. Literal strings pass through Decode before use.
 */
namespace WelreLio._xxx__xxxxxx___xx____xx;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxx__xxx_x___x__xx_xx;

public class AboutWindow : __xx__x_xxx___x_xxx__
{
	#region Static members
	/// <summary class="dark-theme" g="Blue">
	/// Ricava un colore adatto allo sfondo della finastra
	/// </summary>
	public static Color ForegroundColor => IsDarkTheme ? new(0.8, 0.8, 0.8) : new(0.2, 0.2, 0.2);

	/// <summary class="dark-theme" g="Blue">
	/// Ricava un colore adatto e visibile in evidenza sullo sfondo della finastra
	/// </summary>
	public static Color HighlightColor => IsDarkTheme ? new(0.0, 0.0, 0.0) : new(1.0, 1.0, 1.0);

	/// <summary>
	/// Starts true and is read by OnCloseRequested. Build sets it false only when lockClose is set,
	/// and the timer or the website button sets it back to true.
	/// </summary>
	private bool canClose = true;
	#endregion //Static members

	#region Attributi
	/// <summary>
	/// Loaded in Build. Its half width and height size the window and the background drawing, so
	/// DrawBackground needs Build to have run first.
	/// </summary>
	private Image logoImage;
	#endregion //Attributi

	#region Costanti
	private const int DefaultWidth = 180;
	private const int DefaultSpacing = 18;
	#endregion //Costanti

	#region Static properties
	/// <summary class="dark-theme" g="Blue">
	/// Rileva se il tema scuro è attivo
	/// </summary>
	static bool IsDarkTheme => !string.IsNullOrEmpty(_xx___x____________xxxxx._xxx________x_xx___x_x_);
	#endregion //Static properties

	#region Static methods
	/// <summary class="dark-theme" g="Blue">
	/// Apre la pagina web del prodotto con la versione e l'applicazione in uso
	/// </summary>
	public static void OpenProductPage()
	{
		// The application segment of the URL is one of two decoded values, chosen by
		// UiTestingEnabled.
		string sApp = global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? Decode("", "d\u009D(±.X\u00033ñ") : Decode("×\u00A0«\u0080\u0085", "¤)Þ\u000E*D");
		// The version sits between two decoded separators. A null Version adds nothing, because
		// concatenating null yields an empty segment.
		string sUrl = BaseUrl + Decode("È\u008DixfxG\u0014", "4\u0019y1É¶Ò") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("¡áæ¡", "Q¢\u001Eu\u0085´") + sApp;
		// The extra segment is added only when the id differs both from that fixed value and from
		// Guid.Empty.
		if (__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_ != _x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx && __x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_ != Guid.Empty)
		{
			// SingleOrDefault gives null when no entry matches and throws when more than one does.
			var spec = __x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.SingleOrDefault(s => s.__x__x___x_x_x__x_xxx_x_ == __x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_);
			if (spec != null)
			{
				sUrl += Decode("n*;<\r\u0007O", "") + spec._xx_____xx_x_xxxxx_x;
			}
		}
		_x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(sUrl, true);
	}

	/// <summary class="dark-theme" g="Blue">
	/// Decodifica una stringa con la chiave data
	/// </summary>
	static string Decode(string text, string key)
	{
		// Only the first four characters of key are read. Their sum, cast to char, is the base of
		// the mask.
		char k = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// Each character is XORed with (k + i * 7) % 255; for example, with k = 300, index 0
			// uses 45 and index 1 uses 52. The mask stays between 0 and 254, and running Decode
			// again with the same key gives back the input.
			chars[i] = (char)(chars[i] ^ ((k + i * 7) % 255));
		}
		return new string(chars);
	}

	/// <summary class="dark-theme" g="Blue">
	/// Show the message
	/// </summary>
	public static void ShowCountdownMessage(Widget owner, string message, int seconds, Action onElapsed)
	{
		// The previous popup is closed first so only one countdown runs. Close does nothing on a
		// message that is no longer active.
		if (currentMessage != null)
		{
			currentMessage.Close();
		}
		currentMessage = new(owner, message, seconds, onElapsed);
		currentMessage.Show();
	}
	static readonly string BaseUrl = Decode("MXGJ2r`y*\u0013\u001C\\\rèâìçýÊÄ\u009FÛÐ«â§¯\u008D\u009B\u0095Ø", "\u0080©,ÎÈç\u009E¢");
	static CountdownMessage? currentMessage = null;
	#endregion //Static methods

	#region Costructors
	/// <summary>
	/// A null message makes Build use a localized default text.
	/// </summary>
	public AboutWindow(string message, bool lockClose)
	{
		Build(message, lockClose);
	}
	#endregion //Costructors

	#region Public methods
	/// <summary>
	/// Disposes the window directly; both button handlers end here.
	/// </summary>
	public void CloseWindow()
	{
		Dispose();
	}
	#endregion //Public methods

	#region Public Properties
	public override bool _xx_____x__x__xx___x_xxx => true;
	#endregion //Public Properties

	#region Private methods
	void DrawBackground(Context ctx, Rectangle bounds, Rectangle dirtyRect)
	{
		// Draws the logo at half size, matching the Width and Height set in Build.
		ctx.DrawImage(logoImage, 0, 0, logoImage.Width / 2, logoImage.Height / 2);
	}
	void Build(string message, bool lockClose)
	{
		// The logo must be loaded before the size is set, since both dimensions come from it.
		logoImage = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(_xx___x____________xxxxx.__x__x__xx_x___x___xx_(Decode("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÂîÂÞÒÞ¤æ¿¸º", "")));
		Width = logoImage.Width / 2;
		Height = logoImage.Height / 2;
		Padding = 0;

		var container = new _xxxxxxx____x_x_____x_x_(DrawBackground);
		Content = container;

		if (message == null)
		{
			message = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÐïÁÎ÷Ý©³§º²Í¿\u0081\u009FrfjpHLzCW", "¶\u009C\u00AD\u0095×ÍÉ"), 0, false);
		}
		// The font is scaled by 1.1 under the dark theme and by 1.25 otherwise.
		var messageLabel = new __xxx__x______x_x__x(message) { HorizontalPlacement = WidgetPlacement.Center, Wrap = WrapMode.Word, TextAlignment = Alignment.Center, Font = container.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25) };
		messageLabel.TextColor = ForegroundColor;
		container.AddChild(messageLabel, new Rectangle(15, 20, 380, 40));

		var btnWebsite = new ___x____xx___x____x_xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false), ForegroundColor, HighlightColor);
		double b1Width = 140;
		double b1Height = 24;
		// x1 is 205 - 140 - 10 = 55. The close button then starts at 55 + 140 + 20 = 215, leaving
		// a 20-pixel gap between the two 140-wide buttons on row 126.
		double x1 = 205 - b1Width - 10;
		container.AddChild(btnWebsite, new Rectangle(x1, 126, b1Width, b1Height));
		btnWebsite.Clicked += (_, _) =>
		{
			// Sets canClose back to true so a running lock cannot hold the window open after the
			// page is opened.
			canClose = true;
			OpenProductPage();
			CloseWindow();
		};
		Button btnClose = new ___x____xx___x____x_xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false), ForegroundColor, HighlightColor);
		container.AddChild(btnClose, new Rectangle(x1 + b1Width + 20, 126, b1Width, b1Height));
		btnClose.Clicked += (_, _) =>
		{
			CloseWindow();
		};

		string desc;
		// The description is read whole from a resource embedded in this assembly.
		using (Stream? stream = typeof(AboutWindow).Assembly.GetManifestResourceStream(Decode("£\u0096cOfzKG\u001Es[6''5\u0011F:\u0006\u001AöêöüâÒÂÙÙ·¹ÿ¬§\u0092", "m\r\u0006wÁ")))
		{
			using StreamReader reader = new(stream);
			desc = reader.ReadToEnd();
		}
		var description = new __xxx__x______x_x__x(desc) { TextColor = ForegroundColor };
		container.AddChild(description, new Rectangle(35, 160, 340, 260));

		// The close button starts disabled and shows the counter 5, wrapped in a decoded prefix
		// and suffix.
		if (lockClose)
		{
			btnClose.Sensitive = false;
			canClose = false;
			int nCounter = 5;
			btnClose.Label = string.Concat(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false), Decode("^\u00AD", ".:JËÆ`\u0011ýû£\u0095\u0002\u000C\u001EÇ·U"), $"{nCounter}", Decode("Ø", "\u0019\u0005Þôt²k"));
			// Runs every 1000 ms. The first four ticks return true with counters 4 to 1. On the
			// fifth tick the counter reaches 0, the number is dropped from the label, the button
			// and closing are re-enabled, and false is returned.
			_x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(1000, () =>
			{
				nCounter--;
				btnClose.Label = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÉäøÁîÖÐ´®¡»ò®\u008B\u0088\u009AeKoayQ", ""), 0, false) + (nCounter > 0 ? string.Concat(Decode("21", "×oÛîÄ|\u0003 \u0012'"), $"{nCounter}", Decode("6", "ÀÎð\u009E>ê\u009B¼Ù")) : "");
				if (nCounter == 0)
				{
					btnClose.Sensitive = true;
					canClose = true;
					return false;
				}
				return true;
			});
		}
	}

	/// <summary>
	/// Refuses close requests while the lock countdown is still running.
	/// </summary>
	protected override bool OnCloseRequested()
	{
		return canClose;
	}
	#endregion //Private methods

	#region Event callbacks
	#endregion //Event callbacks

	#region Private classes
	/// <summary>
	/// Owns one 300 by 80 popup holding a close button, the message and a countdown label. Show
	/// decrements seconds once per second and, on reaching zero, calls onElapsed and disposes the
	/// popup. Active is cleared by both that path and Close, which stops the timer and prevents a
	/// second dispose.
	/// </summary>
	class CountdownMessage
	{
		public bool Active;
		private _x___xx_x__xxxxxxxxx_x__ popup;
		private int seconds;
		private Action onElapsed;
		private Label countdownLabel;

		public CountdownMessage(Widget owner, string message, int secondsLeft, Action elapsed)
		{
			seconds = secondsLeft;
			onElapsed = elapsed;
			popup = new _x___xx_x__xxxxxxxxx_x__(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.___x_xxxxx__xx_________x, 300, 80);
			var content = new VBox
			{
				HorizontalPlacement = WidgetPlacement.Center
			};
			_xx_xxx_xxxx______x___x closeButton = new(__x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(Decode("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005bK/i>;;", "")), ButtonStyle.Flat)
			{
				MarginTop = 5,
				ExpandHorizontal = false
			};
			closeButton._xx_x_xxx_xxxxxxxx_x__ += (_, _) =>
			{
				__x__x_xx__x_x_xx___x_x.__x_xx____xx___x__x_x_xx(null, false);
			};
			content.PackStart(closeButton);
			content.PackStart(new __xxx__x______x_x__x(message) { HorizontalPlacement = WidgetPlacement.Center });
			countdownLabel = new __xxx__x______x_x__x { HorizontalPlacement = WidgetPlacement.Center };
			content.PackStart(countdownLabel);
			// The first label text formats secondsLeft; later ticks rewrite it with the remaining
			// seconds.
			countdownLabel.Text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("\n!?\u0004-\u000B\u001F\tíäü·òÂØÐÎ·£¿¿\u0096\u0088®\u009B\u008Em~uwhH", "BQÚÝGº"), new string[] { secondsLeft.ToString(Decode("i\u001E", "ö¾>3éñ\u008Cæ\u0081:")) });
			popup.Content = content;

			Rectangle bbox = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(owner);
			var pos = bbox.Location;
			// Centres the popup horizontally over the owner: an owner 800 wide and a popup 300
			// wide give an X offset of 250. It sits 150 below the owner's top.
			pos.X += (bbox.Width - popup.Width) / 2;
			pos.Y += 150;
			popup.Location = pos;
		}

		public void Show()
		{
			Active = true;
			popup.Show();
			// A tick that finds Active cleared by Close returns false at once, without
			// decrementing and without calling onElapsed.
			_x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(1000, () =>
			{
				if (!Active)
				{
					return false;
				}
				seconds--;
				countdownLabel.Text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("Lc}zcI]O+&>y\u000C\0\u001A\u0016\u0008õááñÔÊèÝÌ®³ªº«\u008D", "¼\u0099âÐm\u001Däå¢"), new string[] { seconds.ToString(Decode("«Ü", "")) });
				if (seconds == 0)
				{
					onElapsed();
					popup.Dispose();
					Active = false;
				}
				return Active;
			});
		}

		static string Decode(string text, string key)
		{
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((k + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Acts only while active, so calls after the countdown has elapsed, or repeated calls, do
		/// nothing.
		/// </summary>
		public void Close()
		{
			if (Active)
			{
				popup.Dispose();
				Active = false;
			}
		}
	}
	#endregion //Private classes
}
