/*
 * Shows a fixed-size window drawn over a themed background image, with a localized message, a
 * button that opens a purchase page in the browser and a close button, and also hosts a separate
 * countdown popup. Initialize builds the whole canvas once, from the constructor. When a countdown
 * is requested, both the close button and the window's close request stay blocked until a
 * one-second timer has ticked five times. OpenPurchasePage builds its URL from Unscramble results
 * plus the running version, the platform and, for a paid active product, its code. ShowCountdown
 * keeps at most one CountdownWindow alive through the static currentCountdown field.
 */
using System;
using Xwt;
using System.IO;
using System.Reflection;
using Xwt.Drawing;
using System.Linq;

namespace WelreLio.Desktop
{
	public class WinWelreLioInfoWindow : InfoWindow
	{
		/// <summary>
		/// Loaded in Initialize and drawn at half its pixel size; the window's Width and Height
		/// come from the same halved dimensions, so image and window match.
		/// </summary>
		Image backgroundImage;
		const int FrameWidth = 180;
		const int FrameMargin = 18;

		/// <summary>
		/// Any non-empty active dark theme name counts as dark; the colors and the title font scale
		/// below switch on this.
		/// </summary>
		static bool IsDarkTheme { get { return !string.IsNullOrEmpty (Theme.ActiveDarkTheme); } }

		public static Color ThemeForegroundColor { get { return IsDarkTheme ? new Color (0.8, 0.8, 0.8) : new Color (0.2, 0.2, 0.2); } }
		public static Color ThemeBackgroundColor { get { return IsDarkTheme ? new Color (0, 0, 0) : new Color (1, 1, 1); } }
		/// <summary>
		/// Read by OnCloseRequested; it is false only while the countdown runs, so close requests
		/// are refused until the countdown reaches zero.
		/// </summary>
		bool  canClose = true;

		public WinWelreLioInfoWindow (string message, bool showCountDown) {
			Initialize (message, showCountDown);
		}

		public void CloseWindow ()
		{
			Dispose ();
		}

		/// <summary>
		/// Each char is XORed with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four chars: with seed 100, char 0 uses 100 and char 1 uses 107. Applying it twice with
		/// the same key restores the text, and a key shorter than four chars throws
		/// IndexOutOfRangeException.
		/// </summary>
		static string Unscramble (string text, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		public override bool ShouldPreventActionItemCommands {
			get {
				return true;
			}
		}

		void DrawBackground (Context ctx, Rectangle dirtyRect, Rectangle bounds)
		{
			// The half-size drawing matches the Width and Height set in Initialize; dirtyRect and
			// bounds are not used.
			ctx.DrawImage (backgroundImage, 0, 0, backgroundImage.Width/2, backgroundImage.Height/2);
		}

		void Initialize (string message, bool showCountDown) {
			backgroundImage = App.ImageCache.Load (Theme.GetImagePath (Unscramble ("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B4\u0001\0\u000B\u0006RÖúöêþÂÈ\u009AË¬®", "R\\æ¼ù\u008cTÉÝÚ\u0092¢ÞC")));
			Width = backgroundImage.Width / 2;
			Height = backgroundImage.Height / 2;
			Padding = WidgetSpacing.Zero;

			var canvas = new DrawingCanvas (DrawBackground);
			Content = canvas;

			// Only a null message falls back to the localized default; an empty string is kept as
			// given.
			if (message == null) {
				message = WelreLio.Main.Localizer.Localize (Unscramble ("¨õ¶çòè¹Ç(=.w«ÚÛÃíüçè¹Ç", "¶çòè"), 0, false);
			}

			var title = new WinWelreLioLabel (message) {
				HorizontalPlacement = WidgetPlacement.Center,
				Wrap = Xwt.WrapMode.Word,
				TextAlignment = Alignment.Center,
				Font = canvas.Font.WithScaledSize (IsDarkTheme ? 1.1 : 1.25),
				TextColor = ThemeForegroundColor
			};

			canvas.AddChild (title, new Rectangle (15, 20, 380, 40));

			var buyButton = new WinWelreLioButton (WelreLio.Main.Localizer.Localize (Unscramble ("lC]Z\u0003)=/\u000B\u0006\u001EY+õëáûÅÍáÙÊ", "'øÙ0e\u0095\u0089"), 0, false), ThemeForegroundColor, ThemeBackgroundColor);

			var widthP = 140d;
			var height = 24d;

			// With widthP 140, the buy button spans x 55 to 195 and the close button spans 215 to
			// 355, leaving a 20-unit gap centered on x 205.
			canvas.AddChild (buyButton, new Rectangle (205 - widthP - 10, 126, widthP, height));

			buyButton.Clicked += delegate {
				// canClose is set back to true before the page opens and the window is disposed,
				// even if the click comes mid-countdown.
				canClose = true;
				OpenPurchasePage();

				CloseWindow ();
			};

			var closeButton = new WinWelreLioButton (WelreLio.Main.Localizer.Localize (Unscramble ("ßÒÏÕò", "\u008bÞ¡ÀÇÌãÆ"), 0, false), ThemeForegroundColor, ThemeBackgroundColor);
			canvas.AddChild (closeButton, new Rectangle (215, 126, widthP, height));

			closeButton.Clicked += delegate {
				CloseWindow ();
			};
			string infoText;
			// The info text is read in full from an embedded resource of this assembly, and both
			// the stream and the reader are disposed when the using blocks end.
			using (Stream stream = Assembly.GetAssembly (typeof(WinWelreLioInfoWindow)).GetManifestResourceStream (Unscramble ("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=OQO]WY!\t'5\u000C\u0002\u001A\u0006R÷òå", "&·Òñt\u00118f\u009EÕ¼©\u0092Ç"))) {
				using (StreamReader reader = new StreamReader (stream)) {
					infoText = reader.ReadToEnd ();
				}
			}

			var infoLabel = new WinWelreLioLabel (infoText) {
				TextColor = ThemeForegroundColor
			};

			canvas.AddChild (infoLabel, new Rectangle (35, 160, 340, 260));

			// The close button starts disabled with a label built from n, and a 1000 ms timer
			// lowers n on each tick. With n = 5, the fifth tick reaches zero, drops the number
			// from the label, re-enables the button and returns false to stop the timer; earlier
			// ticks return true to keep it running.
			if (showCountDown) {
				closeButton.Sensitive = false;
				canClose = false;

				int n = 5;
				closeButton.Label = WelreLio.Main.Localizer.Localize (Unscramble ("", "Okñ\u001E%£M\u0092,gd·"), 0, false) + Unscramble ("¦¥", "\u0004Þ¶ìnÁÇC") + string.Format("{0}", n) + Unscramble ("$", "Ø¨¾ÌQV\\þ´\u0083");
				PlatformServices.StartTimer (1000, () => {
					
					n--;
					closeButton.Label = WelreLio.Main.Localizer.Localize (Unscramble ("iDX!\u000E60\u0014\u000E\u0001\u001BRÎëèúúêÌÀÞ°", "þ\u007Fü³ö"), 0, false) + (n > 0 ? Unscramble ("76", "\u0094\u0016mþá?°Á2") + string.Format("{0}", n) + Unscramble ("\u00A0", "Ðó£Í\u008cÇ´²\u007fÑÖ¢Ç©»¹\u0093Ø·«´ó»¨¯ûÁ¾¯·¬ª²¸¨¯ªÏ¹¥ª®³") : "");
					if (n == 0) {
						closeButton.Sensitive = true;
						canClose = true;

						return false; 
					} else {
						return true;
					}
				});
			}
		}

		/// <summary>
		/// Returning canClose keeps the window open while the countdown runs.
		/// </summary>
		protected override bool OnCloseRequested ()
		{
			return canClose;
		}

		/// <summary>
		/// Static, so it can run without an open info window. The URL is PurchaseUrl, then an
		/// Unscramble segment, the entry assembly's version, another segment and a platform string
		/// chosen by Device.IsMac.
		/// </summary>
		public static void OpenPurchasePage() {
			var platformName = WelreLio.Main.Device.IsMac ? Unscramble ("Ñ×ÜÉâÜríä±ÀÊÆ", "\u0096\\ùõÈÄ7¿ÂA\u009F{") : Unscramble ("?8\u0003(=", "\u0086füh=\u008C");

			string url = PurchaseUrl + Unscramble ("\u0087Ì©¸¦¸\u0087Ô", "¿¡½¨+") + Assembly.GetEntryAssembly ().GetName ().Version + Unscramble ("b$!d", "n3f<\r\u000E«ì]ï%û\u001B\u0010") + platformName;
			// The product code is appended only when the active product is neither the free trial
			// nor Guid.Empty and a licensed product has that Id. SingleOrDefault throws if several
			// products match, and yields null, which skips the code, if none does.
			if (App.ActiveProductId != WelreLio.Model.ProductCatalog.Product.FreeTrialId && App.ActiveProductId != Guid.Empty) {
				var product = App.Licensing.Products.SingleOrDefault (p => p.Id == App.ActiveProductId);
				if (product != null) {
					url = url + Unscramble ("=GDQ^Rx", "\\ðYtíô\u0085\u0088«") + product.Code;
				}
			}
			PlatformServices.OpenUrl (url, true);
		}

		/// <summary>
		/// Any countdown already showing is closed before the new one is created and started, so
		/// only the latest call's popup and onFinished stay active.
		/// </summary>
		public static void ShowCountdown (Widget owner, string message, int seconds, Action onFinished) { 
			if (currentCountdown != null)
				currentCountdown.Close ();
			
			currentCountdown = new CountdownWindow (owner, message, seconds, onFinished);
			currentCountdown.Start ();
		}

		static readonly string PurchaseUrl = Unscramble ("æÿêáèîæÆ·Á¾¾", "Q¥Pg¢Øm¨ÎÂnÓÞ¤");

		static CountdownWindow currentCountdown = null;

		/// <summary>
		/// A popup frame holding a settings button, the message and a label with the seconds left,
		/// placed on the owner's screen and driven by its own one-second timer.
		/// </summary>
		class CountdownWindow {
			/// <summary>
			/// Set by Start and cleared on finish or by Close; the timer callback returns it, so
			/// clearing it stops the timer on the next tick.
			/// </summary>
			public bool isRunning;
			PopupFrame frame;
			int secondsLeft;
			Action  onFinished;
			Label countdownLabel;

			public CountdownWindow (Widget owner, string message, int seconds, Action onFinished) {
				secondsLeft = seconds;
				this.onFinished = onFinished;
				frame = new PopupFrame (UiText.Popups.CountdownTitle, 300, 80);

				var box = new VBox () { HorizontalPlacement = WidgetPlacement.Center };

				var settingsButton = new WinWelreLioImageButton (App.ImageCache.Load (Unscramble ("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÈíÉ\u0083ÄÕ¥", "BÜ»\u0015>YÆgF÷")), Xwt.ButtonStyle.Flat) {
						MarginTop = 5,
						ExpandHorizontal = false
				};
				settingsButton.ImageClicked += (object sender, System.EventArgs e) => {
					App.ShowOptions (null, false);
				};

				box.PackStart (settingsButton);
				box.PackStart (new WinWelreLioLabel (message) {
					HorizontalPlacement = WidgetPlacement.Center,
				});

				countdownLabel = new WinWelreLioLabel () { HorizontalPlacement = WidgetPlacement.Center };
				box.PackStart (countdownLabel);

				countdownLabel.Text = WelreLio.Main.Localizer.Localize (Unscramble ("", ")<eÛ\u0088,`\u0008>"), new string[] { secondsLeft.ToString (Unscramble ("\u0081æ", "")) });
				frame.Content = box;

				// Centers the frame horizontally on the owner's screen and puts it 150 units below
				// that screen's top. For example, on a 1920-wide screen a 300-wide frame starts at
				// x 810 past the screen's left edge.
				Rectangle screen = App.ScreenHelper.GetScreenBounds (owner);
				var p=  screen.Location;
				p.X += (screen.Width - frame.Width)/2;
				p.Y += 150;
				frame.Location = p;
			}

			public void Start () {

				isRunning = true;
				frame.Show ();

				PlatformServices.StartTimer (1000, () => {
					if (!isRunning)
						return false;

					secondsLeft--;
					countdownLabel.Text = WelreLio.Main.Localizer.Localize (Unscramble ("\u0015(\u0004\r*\u0012\u0014ðâý÷\u008EõËÃÙ±¾¸¶¸¯\u0083·\u0094vde|pQC", "\u0090ßÀ\"("), new string[] { secondsLeft.ToString (Unscramble ("d\u0001", "a\u00A0»lÆ#\u009AØ")) });

					// onFinished runs before the frame is disposed; reaching zero clears
					// isRunning, so a later Close does nothing.
					if (secondsLeft == 0) {
						onFinished ();
						frame.Dispose ();

						isRunning = false;
					}
					return isRunning;
				});
			}

			/// <summary>
			/// Disposes only while running, so calling it twice, or after the countdown has
			/// finished, has no effect.
			/// </summary>
			public void Close () {
				if (isRunning) {
					frame.Dispose ();
					isRunning = false;
				}
			}

			/// <summary>
			/// Same transform as the outer class's Unscramble.
			/// </summary>
			static string Unscramble (string text, string key) {
				char seed = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
				}
				return new string (chars);
			}
		}
	}
}
