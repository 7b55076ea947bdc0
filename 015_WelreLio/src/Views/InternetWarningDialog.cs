/*
 * Builds a fixed-layout warning window whose background is an image drawn at half size. The window
 * holds a message, a button that opens an info page, a close button and a block of text read from
 * an embedded resource. Colours and font scale switch between dark-on-light and light-on-dark
 * depending on whether a string setting is empty. When delayClose is set, a one-second tick keeps
 * the close button disabled and OnCloseRequested refusing for five seconds. OpenInfoPage assembles
 * a URL from BaseAddress, the entry assembly version, a platform segment and, when a matching
 * account is found, an account value, then opens it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
namespace WelreLio.Views
{
	public partial class InternetWarningDialog : _xxx_xx_x_x_xxxxxxx__x__
	{
		private Image _image;

		/// <summary>
		/// True when the string setting is non-null and non-empty, which selects light grey text on
		/// black instead of dark grey text on white.
		/// </summary>
		private static bool IsAlternateStyle
		{
			get
			{
				return !string.IsNullOrEmpty(_xx_x____x_____x__x__.__x_x_xxxxx___x_x____x_x);
			}
		}

		public static Color TextColor
		{
			get
			{
				if (!IsAlternateStyle)
				{
					return new Color(0.2, 0.2, 0.2);
				}
				return new Color(0.8, 0.8, 0.8);
			}
		}

		public static Color BackgroundColor
		{
			get
			{
				if (!IsAlternateStyle)
				{
					return new Color(1.0, 1.0, 1.0);
				}
				return new Color(0.0, 0.0, 0.0);
			}
		}

		/// <summary>
		/// Gate returned by OnCloseRequested; it starts true and is false only while the delayClose
		/// countdown runs.
		/// </summary>
		private bool _canClose = true;

		public InternetWarningDialog(string message, bool delayClose)
		{
			Build(message, delayClose);
		}

		public void CloseDialog()
		{
			Dispose();
		}

		public override bool __x_xxx_x_x__x_x___xxxxx
		{
			get
			{
				return true;
			}
		}

		private void DrawBackground(global::Xwt.Drawing.Context context, global::Xwt.Rectangle bounds, global::Xwt.Rectangle dirtyRect)
		{
			context.DrawImage(_image, 0.0, 0.0, _image.Width / 2.0, _image.Height / 2.0, 1.0);
		}

		private void Build(string message, bool delayClose)
		{
			_image = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(_xx_x____x_____x__x__._x__xx_xx_xxxx_xx_x_xx_x(Unscramble("\u00050:$\u001F\u0015\u0012ì§ÔòíÎØÜÊï\u0081¢·º\u0081\u0098Ü¬qo}wyA\u0005BW'", "ð2\u001F\u000FEâ¯\u00A0")));
			// The window is half the image's size, matching the half-size draw in DrawBackground,
			// so an 800x600 image fills a 400x300 window.
			base.Width = _image.Width / 2.0;
			base.Height = _image.Height / 2.0;
			base.Padding = 0.0;
			____xx___xxx___x_xxx____ canvas = new ____xx___xxx___x_xxx____(DrawBackground);
			Content = canvas;
			// A null message falls back to a localized default text.
			if (message == null)
			{
				message = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("kF^'\u000C4>*\u000C\u0003\u001DTÔøèäüÀÎæÖ\u0090µ¡", "g\u0080cá^#"), 0, false);
			}
			Label messageLabel = new _x___xx__x_xx_____(message)
			{
				HorizontalPlacement = WidgetPlacement.Center,
				Wrap = WrapMode.Word,
				TextAlignment = Alignment.Center,
				Font = canvas.Font.WithScaledSize(IsAlternateStyle ? 1.1 : 1.25),
				TextColor = TextColor
			};
			canvas.AddChild(messageLabel, new Rectangle(15.0, 20.0, 380.0, 40.0));
			_______xxx___x__xxx_ actionButton = new _______xxx___x__xxx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble(":]5=2\u001FZND\u0017?A8+.?Í§¨ðîÖïÉ¦Ñº½¢", "\u0007ÅÃ[\u0085"), 0, false), TextColor, BackgroundColor);
			double buttonWidth = 140.0;
			double buttonHeight = 24.0;
			// The two 140-wide buttons sit on either side of x=205: this one spans 55 to 195 and
			// the close button spans 215 to 355, leaving a 20-unit gap.
			canvas.AddChild(actionButton, new Rectangle(205.0 - buttonWidth - 10.0, 126.0, buttonWidth, buttonHeight));
			actionButton.Clicked += delegate
			{
				// Reopens the close gate before opening the page and closing, even if the
				// countdown is still running.
				_canClose = true;
				OpenInfoPage();
				CloseDialog();
			};
			Button closeButton = new _______xxx___x__xxx_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("2\tçìÕó÷ÑÅÜÔï\u0085®¯¿\u0081§\u0093\u008Ddz", "I¡³Õ¢õ¿["), 0, false), TextColor, BackgroundColor);
			canvas.AddChild(closeButton, new Rectangle(215.0, 126.0, buttonWidth, buttonHeight));
			closeButton.Clicked += delegate
			{
				CloseDialog();
			};
			using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(InternetWarningDialog)).GetManifestResourceStream(Unscramble("]*", "x`")))
			{
				using StreamReader streamReader = new StreamReader(manifestResourceStream);
				string text = streamReader.ReadToEnd();
				Label textLabel = new _x___xx__x_xx_____(text)
				{
					TextColor = TextColor
				};
				canvas.AddChild(textLabel, new Rectangle(35.0, 160.0, 340.0, 260.0));
				if (delayClose)
				{
					closeButton.Sensitive = false;
					_canClose = false;
					// Captured by the tick closure below, it counts down 5, 4, 3, 2, 1, 0. The
					// label shows the remaining seconds only while the count is above zero.
					int secondsLeft = 5;
					closeButton.Label = string.Concat(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("rI',\u001537\u0011\u0005\u001C\u0014¯ÅîïÿÁçÓÍ¥µ", "'åh¾T\r\u0001"), 0, false), Unscramble("Þ.", ""), $"{secondsLeft}", Unscramble("\u0080", "Ô·ö&¬"));
					______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(1000, delegate
					{
						int current = secondsLeft;
						secondsLeft = current - 1;
						closeButton.Label = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("¸thq^F@D^Q+b\u001E;\u0018\n\n:\u001Cðîà", "=Û\u0096O#DåBF¯"), 0, false) + ((secondsLeft > 0) ? (Unscramble("VU", "") + $"{secondsLeft}" + Unscramble("·", "VO6Âáª$¸Õ²")) : "");
						// At zero the button and close requests are re-enabled, and returning
						// false ends the tick.
						if (secondsLeft == 0)
						{
							closeButton.Sensitive = true;
							_canClose = true;
							return false;
						}
						return true;
					});
				}
			}
		}

		private static string Unscramble(string value, string key)
		{
			char c = (char)((uint)key[0] + (uint)key[1] + (uint)key[2] + (uint)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ (uint)(c + i * 7) % 255u);
			}
			return new string(array);
		}

		protected override bool OnCloseRequested()
		{
			return _canClose;
		}

		public static void OpenInfoPage()
		{
			string platform = WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__ ? Unscramble("¡\u0094kh|mR", "ö×æA\u00AD\u0083£Ðqd") : Unscramble("jovSp", "JÁh\u0092sÄ;|wT/");
			// The null-conditional Version makes a missing version add nothing between the two
			// fixed segments.
			string url = BaseAddress + Unscramble("¢×ÄÇË£¢ó", "\u001BnPÃ0¡") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("Xêÿ®", "{I;~Éª}\u0010¸\tÁ") + platform;
			// The account lookup runs only when the selected id differs both from a static value
			// on the account type and from Guid.Empty. SingleOrDefault throws if more than one
			// account has that id, and no match leaves the URL without the account part.
			if (__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_ != WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x && __xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_ != Guid.Empty)
			{
				WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x account = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x.SingleOrDefault((WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x item) => item._xx_xxxx__xxxx__x___x == __xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_);
				if (account != null)
				{
					url = url + Unscramble("K\u0011\u0016ãàüª", "¤vÓUú¦Îº×") + account._____xxxx__xxxx___xx_;
				}
			}
			______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(url, true);
		}

		public static void ShowCountdown(Widget anchor, string message, int seconds, Action onElapsed)
		{
			// Cancelling the previous popup first keeps at most one countdown on screen at a time.
			_countdown?.Cancel();
			_countdown = new CountdownPopup(anchor, message, seconds, onElapsed);
			_countdown.Show();
		}
	}
}
