/*
 * Shows a borderless-style window whose canvas draws a logo at half its pixel size and lays a
 * centred message, two buttons and an info text from an embedded resource over it. The text
 * colours switch between dark grey on white and light grey on black, depending on whether a
 * licence notice string is set. When built with lockClose, a one-second timer counts down from
 * five, and the cancel button and window closing stay blocked through the shared canClose flag
 * until it ends. Static helpers open a registration page built from the running version, and keep
 * at most one nested countdown popup alive at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using WelreLio;
using Xwt.Drawing;
using _x_x__x____x_x_xx_xx_x_._xxxxxx_x_x_xxxx____;
using _x______x____x__x_x_xx_._xx______x_xx__xx_xxxx_._xx_xxxxx__xxxx_x___x_;
using _x_____xxx__xxxx_xx___;
using __xx_x_x_x_x__xx__x__;
using _x______x____x__x_x_xx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x {
	/// <summary>
	/// Licence notice window
	/// </summary>
	public class __x__x__xx_xx_xx__xx : _x_x__x____x_x_xx_xx_x_ {
		/// <summary>
		/// The launch logo size
		/// </summary>
		private const int LogoSize = 180;

		/// <summary>
		/// The launch logo margin
		/// </summary>
		private const int LogoMargin = 18;

		/// <summary>
		/// The launch logo
		/// </summary>
		private Image logoImage;

		/// <summary>
		/// True when a licence notice is set
		/// </summary>
		private static bool HasLicenseNotice {
			get {
                // Both colour properties below depend on this flag, so the scheme changes whenever
                // the notice string changes.
                return !string.IsNullOrEmpty(_xxxx__xxxxxxxx__x_xx_x._____xx_xx_xx__x__x__xxx);
			}
		}

		/// <summary>
		/// Fore color for the widget
		/// </summary>
		public static Xwt.Drawing.Color _x_x_x_x_x___x_x___x_xxx {
			get {
				// No notice gives dark grey text (0.2) on a white background.
				if (!HasLicenseNotice)
					return new Xwt.Drawing.Color(0.2, 0.2, 0.2);

				// With a notice, the text is light grey (0.8) and pairs with the black background
				// below.
				return new Xwt.Drawing.Color(0.8, 0.8, 0.8);
			}
		}

		/// <summary>
		/// Background color for the widget
		/// </summary>
		public static Xwt.Drawing.Color _xxxxxxxxx_xx_x_x_x___x {
			get {
				if (!HasLicenseNotice)
					return new Xwt.Drawing.Color(1.0, 1.0, 1.0);

				return new Xwt.Drawing.Color(0.0, 0.0, 0.0);
			}
		}

		/// <summary>
		/// True when the window may be closed
		/// </summary>
		private bool canClose = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public __x__x__xx_xx_xx__xx(string message, bool lockClose) {
			Initialize(message, lockClose);
		}

		/// <summary>
		/// Dispose method.
		/// </summary>
		public void ___x__x____x__x_xxx_x_x() {
			// Clicking either button ends here, disposing the window rather than going through
			// OnCloseRequested.
			Dispose();
		}

		/// <summary>
		/// Blocks action item commands while the window is open
		/// </summary>
		public override bool ShouldPreventActionItemCommands {
			get {
				// Always true, so action item commands are blocked for as long as this window
				// exists, not only while it is locked.
				return true;
			}
		}

		/// <summary>
		/// Render routine for the logo
		/// </summary>
		private void DrawLogo(Context context, Rectangle dirtyRect, Rectangle bounds) {
			// The image is drawn at the origin at half its width and height with full opacity,
			// which matches the window size set in Initialize, so the logo fills the whole window.
			context.DrawImage(logoImage, 0, 0, logoImage.Width / 2, logoImage.Height / 2, 1);
		}

		/// <summary>
		/// Builds the window content
		/// </summary>
		private void Initialize(string message, bool lockClose) {
			logoImage = _x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_._xx_xxxxx__xxxx_x___x_(_xxxx__xxxxxxxx__x_xx_x._x_x_xx_xxx_x__x___x_x_(DecodeString("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[5îëöýì\u0088øÄÜ°¨´²ð\u0095\u0082\u0094", "")));
			// The window takes half the image size; the child rectangles below use fixed
			// coordinates, so they assume a logo large enough to hold them.
			Width = logoImage.Width / 2;
			Height = logoImage.Height / 2;
			Padding = 0;

			var canvas = new ___xx_x___xx____xxx___x_(DrawLogo);
			Content = canvas;

			// Default message
			if (message == null)
				message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("HgyFoUQK/\":u7\u0019\u0017\u0005\u001FáéÇõñÚÀ", "#ï7Ã\u0013?\u008C2"), 0, false);

			// The label font is scaled by 1.1 when a notice is set and by 1.25 otherwise, and it
			// takes its colour from the current scheme.
			var messageLabel = new _xxxx_x___xx_xxxxx___xxx(message) { HorizontalPlacement = WidgetPlacement.Center, Wrap = WrapMode.Word, TextAlignment = Alignment.Center, Font = canvas.Font.WithScaledSize(HasLicenseNotice ? 1.1 : 1.25), TextColor = _x_x_x_x_x___x_x___x_xxx };
			canvas.AddChild(messageLabel, new Rectangle(15, 20, 380, 40));

			// Buy button
			var buyButton = new __xxx__xx__x_xxx___x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), _x_x_x_x_x___x_x___x_xxx, _xxxxxxxxx_xx_x_x_x___x);
			var buttonWidth = 140;
			var buttonHeight = 24;
			// The buy button sits at x = 205 - 140 - 10 = 55 and ends at 195, while cancel starts
			// at 215, leaving a 20-pixel gap centred on x = 205.
			canvas.AddChild(buyButton, new Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
			buyButton.Clicked += (object sender, EventArgs e) => {
				// Closing is allowed again before the window is disposed, so a pending countdown
				// cannot block it.
				canClose = true;
				__xxx__x__x__xx_x_x__x__();
				___x__x____x__x_xxx_x_x();
			};

			// Cancel button
			var cancelButton = new __xxx__xx__x_xxx___x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÄuÜKqE\u0001"), 0, false), _x_x_x_x_x___x_x___x_xxx, _xxxxxxxxx_xx_x_x_x___x);
			canvas.AddChild(cancelButton, new Rectangle(215, 126, buttonWidth, buttonHeight));
			cancelButton.Clicked += (object sender, EventArgs e) => {
				___x__x____x__x_xxx_x_x();
			};

			// Read the information text
			string infoText;
			// The info text is read whole from a resource embedded in this assembly, and both the
			// stream and the reader are disposed after reading.
			using (Stream stream = Assembly.GetAssembly(typeof(__x__x__xx_xx_xx__xx)).GetManifestResourceStream(DecodeString("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8HTL@X$\"\u000C 0\u000F\u000F\u0005\u000BQòõà", "+<Gö}Tª(À;"))) {
				using (var reader = new StreamReader(stream)) {
					infoText = reader.ReadToEnd();
				}
			}
			var infoLabel = new _xxxx_x___xx_xxxxx___xxx(infoText) { TextColor = _x_x_x_x_x___x_x___x_xxx };
			canvas.AddChild(infoLabel, new Rectangle(35, 160, 340, 260));

			if (lockClose) {
				cancelButton.Sensitive = false;

				// OnCloseRequested returns this flag, so the window refuses to close until the
				// countdown clears it.
				canClose = false; // The window cannot be closed until the countdown ends

				// Captured by the timer closure, so each tick lowers the same counter: the label
				// shows 5, then 4 down to 1, and at 0 the number is left out.
				var secondsLeft = 5;
				cancelButton.Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "¹U}ÊÅúZ7"), 0, false) + DecodeString("ÀÏ", "\u009E$ý m") + string.Format("{0}", secondsLeft) + DecodeString("\u001D", "");

				// The callback's boolean goes back to the timer helper: true while counting and
				// false once zero is reached.
				____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(1000, () => {
					--secondsLeft;
					cancelButton.Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ïÂÒÛ\u0080¨º®\u0088\u0087\u0081Ø°duq\u007FmI[SO", "ùµá\u0018yN¹+\u009DW#k_"), 0, false) + (secondsLeft > 0 ? DecodeString("¶µ", "\u008Dc8mÄvµ") + string.Format("{0}", secondsLeft) + DecodeString("5", "<üª8i\u001A>\u008AL#") : "");

					if (secondsLeft == 0) {
						cancelButton.Sensitive = true;

						canClose = true; // The countdown is over, so the window may close

						// Returning false here ends the ticks after the button is re-enabled.
						return false;
					}

					return true;
				});
			}
		}

		/// <summary>
		/// Raised when the window closes
		/// </summary>
		/// <returns>True if the window may close</returns>
		protected override bool OnCloseRequested() {
			return canClose;
		}

		private static readonly string RegisterUrl = DecodeString("https://register.example/desktop/netdata/register-user-short", "M;É\u0019gV»");
		/// <summary>
		/// Holds the single live countdown popup, so a new one can cancel the previous one.
		/// </summary>
		private static __x__x__xx_xx_xx__xx.CountdownDialog countdownDialog = null;

		/// <summary>
		/// Opens the registration page for the running version
		/// </summary>
		public static void __xxx__x__x__xx_x_x__x__() {
			// The edition suffix depends on a static application flag.
			string edition = WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x ? DecodeString("", "") : DecodeString("X] \u0005\u0002", "");

			// If the entry assembly has no version, the null-conditional gives null, which
			// concatenates as an empty string.
			string url = RegisterUrl + DecodeString("\u00016#&(\u0002\rR", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("@\u0002\u0007F", "Õ\u0011N1¿\u0013A") + edition;

			// The entry suffix is added only when the selected identifier is neither the excluded
			// value nor Guid.Empty.
			if (_x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__ != WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_
				&& _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__ != Guid.Empty)
			{
				// SingleOrDefault returns null when nothing matches and throws when more than one
				// entry shares the identifier.
				var entry = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.SingleOrDefault(item => item._x_x__xxxxx_x__x__x___xx == _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__);
				if (entry != null)
					url += DecodeString("YãàõòÎ\u0094", "JÄä\u008B\u0086´:IHâ¥") + entry.__x__xx__xx_x_xxx__xxxx_;
			}

			____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(url, true);
		}

		/// <summary>
		/// Pops up the countdown dialogue
		/// </summary>
		public static void _x__xx_xxx_xx__x__xx__xx(Widget owner, string message, int seconds, Action onElapsed) {
			// A popup that is still running is disposed first, so its timer stops on its next
			// tick.
			if (countdownDialog != null) countdownDialog.Cancel();
			countdownDialog = new __x__x__xx_xx_xx__xx.CountdownDialog(owner, message, seconds, onElapsed);
			countdownDialog.Show();
		}

		private static string DecodeString(string text, string key) {
			// The seed is the sum of the first four key characters, so the key must have at least
			// four.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// The countdown dialogue
		/// </summary>
		private class CountdownDialog {

			/// <summary>
			/// The Dialogue
			/// </summary>
			private _xxx__xx_x_xx_x_____x frame;

			/// <summary>
			/// True while the dialogue is shown
			/// </summary>
			public bool isShown;

			/// <summary>
			/// How many seconds are left?
			/// </summary>
			private int secondsLeft;

			/// <summary>
			/// What to do when the countdown ends
			/// </summary>
			private Action onElapsed;

			/// <summary>
			/// The message in the dialog
			/// </summary>
			private Label countdownLabel;

			/// <summary>
			/// Constructor
			/// </summary>
			public CountdownDialog(Widget owner, string message, int seconds, Action elapsed) {
				secondsLeft = seconds;
				onElapsed = elapsed;

				// The frame is 300 by 80 and is owned by the main window, whatever owner is passed
				// in; the owner is used only for placement.
				frame = new _xxx__xx_x_xx_x_____x(______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________, 300, 80);

				Box box = new VBox() { HorizontalPlacement = WidgetPlacement.Center };

				var logoButton = new _xxx___x_xxxx_x_xxxx__(_x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_._xx_xxxxx__xxxx_x___x_(DecodeString("òÅÑù°¨¹¹ð¡\u0089\u0080\u0091vf`9WHMT_2f\u001F$2J\u001B\u001C\u001E", "\u00ADwm\u0014vã")), ButtonStyle.Flat) { MarginTop = 5, ExpandHorizontal = false };
				logoButton._xx_xx__x_xx_x__x += (object sender, EventArgs e) =>
				{
					// The logo button calls a static application helper with null and false; it
					// does not affect the countdown.
					_x__x_x_xx____x____xx_xx.__x_xx__xx__x_x__xxxx(null, false);
				};
				box.PackStart(logoButton);

				box.PackStart(new _xxxx_x___xx_xxxxx___xxx(message) { HorizontalPlacement = WidgetPlacement.Center });

				countdownLabel = new _xxxx_x___xx_xxxxx___xxx() { HorizontalPlacement = WidgetPlacement.Center };
				box.PackStart(countdownLabel);
				// The first label shows the full starting count before any tick runs.
				countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), new[] { seconds.ToString(DecodeString("\u0084á", "\u0007\u001B»ìU\u0091")) });

				frame.Content = box;

				Rectangle ownerBounds = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xxx_x_x_____x_xx_xx_(owner);
				Point location = ownerBounds.Location;
				// This centres the popup horizontally over the owner: an 800-wide owner and the
				// 300-wide frame give an offset of (800 - 300) / 2 = 250. The popup is also placed
				// 150 pixels below the owner's top.
				location.X += (ownerBounds.Width - frame.Width) / 2;
				location.Y += 150;
				frame.Location = location;
			}

			/// <summary>
			/// Shows the dialogue and starts the countdown
			/// </summary>
			public void Show() {
				isShown = true;

				frame.Show();

				____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(1000, () => {

					// After Cancel, the next tick stops without counting or calling onElapsed.
					if (!isShown)
						return false;

					--secondsLeft;

					countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), new[] { secondsLeft.ToString(DecodeString("V/", "µ\u0003iõ\u009EKÚ")) });

					// Only exactly zero ends the popup, so a count that starts at zero or below
					// would keep ticking without stopping.
					if (secondsLeft == 0) {
						// The callback runs before the frame is disposed, and isShown is then
						// cleared so the tick returns false.
						onElapsed();
						frame.Dispose();
						isShown = false;
					}

					return isShown;
				});
			}

			private static string DecodeString(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int index = 0; index < chars.Length; index++)
					chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
				return new string(chars);
			}

			/// <summary>
			/// Cancel dialog
			/// </summary>
			public void Cancel() {
				// The isShown guard makes repeated Cancel calls harmless, and it also skips popups
				// that have already elapsed.
				if (isShown) {
					frame.Dispose();
					isShown = false;
				}
			}
		}
	}
}
