/*
 * Shows an upgrade prompt drawn over a background image, with a message, a buy button, a continue
 * button and a features text read from an embedded resource. Build sets up the layout once from
 * the constructor. When delayContinue is set, a one-second timer counts down from 5 and keeps the
 * continue button disabled and close requests refused, through the shared canClose flag, until it
 * reaches zero. OpenPurchasePage builds the purchase URL from the app version, the platform and,
 * when known, the signed-in account name. ShowCountdownNotice keeps at most one static
 * CountdownNotice popup open at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixlerio;
using WelreLio.Controls;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
namespace WelreLio.Dialogs
{
	public class UpgradeDialog : BaseDialog
	{
		public override bool ShouldPreventActionItemCommands => true;
		/// <summary>
		/// Loaded in Build; its pixel size sets both the dialog size and the drawn size, so the
		/// image always covers the canvas.
		/// </summary>
		private Image backgroundImage;
		/// <summary>
		/// Any non-empty dark theme name counts as dark; this picks the text and button colours and
		/// the title font scale.
		/// </summary>
		private static bool IsDarkTheme => !string.IsNullOrEmpty(ThemeManager.DarkThemeName);
		public static Color ForegroundColor
		{
			get
			{
				if (IsDarkTheme)
				{
					return new Color(0.8, 0.8, 0.8);
				}
				return new Color(0.2, 0.2, 0.2);
			}
		}
		public static Color BackgroundColor
		{
			get
			{
				if (IsDarkTheme)
				{
					return new Color(0, 0, 0);
				}
				return new Color(1, 1, 1);
			}
		}
		/// <summary>
		/// Returned from OnCloseRequested; false only while the delayed-continue countdown is
		/// running.
		/// </summary>
		private bool canClose = true;
		private const int DefaultTextWidth = 180;
		private const int DefaultLineHeight = 18;
		public UpgradeDialog(string message, bool delayContinue)
		{
			Build(message, delayContinue);
		}
		public void CloseDialog()
		{
			Dispose();
		}
		/// <summary>
		/// Draws the image at half its pixel size from the origin, matching the Width and Height
		/// set in Build.
		/// </summary>
		private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width / 2, backgroundImage.Height / 2, 1.0);
		}
		/// <summary>
		/// XORs each char with (sum of the first four key chars + 7·i) mod 255; for a key summing
		/// to 300 the masks are 45, 52, 59, and so on. Applying it twice with the same key restores
		/// the text.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
			}
			return new string(array);
		}
		private void Build(string message, bool delayContinue)
		{
			backgroundImage = SessionContext.Images.Load(ThemeManager.ResolveResourcePath(Decode("¡\u0094aI`xII\0qY0!%7/H$\u0019\u001Aåìã¹ËÕËÁÛ¥\u00ADá¦³\u0083", "Ú\u0001ÅT~e+\u0097")));
			// Half the image size, the same extent DrawBackground paints.
			base.Width = backgroundImage.Width / 2;
			base.Height = backgroundImage.Height / 2;
			base.Padding = 0.0;
			DrawingCanvas canvas = new DrawingCanvas(DrawBackground);
			Content = canvas;
			// A null message falls back to a localized default title.
			if (message == null)
			{
				message = AppServices.Localizer.Translate(Decode("", ""), 0, false);
			}
			Label titleLabel = new ThemedLabel(message)
			{
				HorizontalPlacement = WidgetPlacement.Center,
				Wrap = WrapMode.Word,
				TextAlignment = Alignment.Center,
				Font = ((Widget)canvas).Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
				TextColor = ForegroundColor
			};
			canvas.AddChild((Widget)titleLabel, new Rectangle(15.0, 20.0, 380.0, 40.0));
			ColoredButton buyButton = new ColoredButton(AppServices.Localizer.Translate(Decode("", ""), 0, false), ForegroundColor, BackgroundColor);
			double dWidth = 140.0;
			double dHeight = 24.0;
			// Buy spans x 55–195 and continue spans 215–355, leaving a 20-unit gap on either side
			// of x 205.
			canvas.AddChild((Widget)buyButton, new Rectangle(205.0 - dWidth - 10.0, 126.0, dWidth, dHeight));
			buyButton.Clicked += delegate
			{
				// Clears any countdown block before opening the purchase page and disposing the
				// dialog.
				canClose = true;
				OpenPurchasePage();
				CloseDialog();
			};
			Button continueButton = new ColoredButton(AppServices.Localizer.Translate(Decode("", "õ\u001DwIÃ»v\u0010ù"), 0, false), ForegroundColor, BackgroundColor);
			canvas.AddChild((Widget)continueButton, new Rectangle(215.0, 126.0, dWidth, dHeight));
			continueButton.Clicked += delegate
			{
				CloseDialog();
			};
			string text;
			// Reads the whole features text from a resource embedded in this assembly.
			using (Stream stream = Assembly.GetAssembly(typeof(UpgradeDialog)).GetManifestResourceStream(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¥\u0087\u0099tlp~`\\\\[[1?}.\u0019\u001C", "é\u0005¤åÝá")))
			{
				using (StreamReader streamReader = new StreamReader(stream))
				{
					text = streamReader.ReadToEnd();
                }
			}
			Label featuresLabel = new ThemedLabel(text)
			{
				TextColor = ForegroundColor
			};
			canvas.AddChild((Widget)featuresLabel, new Rectangle(35.0, 160.0, 340.0, 260.0));
			// Disables continue and blocks closing for five seconds; the label shows the count
			// next to the button text.
			if (delayContinue)
			{
				continueButton.Sensitive = false;
				int count = 5;
				canClose = false;
				continueButton.Label = AppServices.Localizer.Translate(Decode("XWIV\u007F%!;?2\nE?\u0018ùåëÙý×ÏÃ", "\u0084ÞùÀl<\u009CÄ"), 0, false) + Decode("\r\u001C", "") + $"{count}" + Decode("¯", "4E!ë²hh\u0088âi®~¨");
				// Each tick lowers count; the labels read 5, 4, 3, 2, 1, then the plain text at 0,
				// where continue is re-enabled and returning false ends the ticks.
				PlatformUtils.StartTimer(1000, delegate
				{
					count--;
					continueButton.Label = AppServices.Localizer.Translate(Decode("", "E\u0089ÉCñÇ"), 0, false) + ((count > 0) ? (Decode("ïþ", "¯½¥¼\rÝî^") + $"{count}" + Decode("\u0010", "\u001AåíKvÆ®mâB&")) : "");
					if (count == 0)
					{
						continueButton.Sensitive = true;
						canClose = true;
						return false;
					}
					return true;
				});
			}
		}
		/// <summary>
		/// Refuses user close requests during the countdown.
		/// </summary>
		protected override bool OnCloseRequested()
		{
			return canClose;
		}
		/// <summary>
		/// The URL is PurchaseUrl, then the entry assembly version (empty if null), then a platform
		/// tag chosen by IsMac, then optionally the user name.
		/// </summary>
		public static void OpenPurchasePage()
		{
			string str = (AppServices.Platform.IsMac ? Decode("", "\u001B¹\u00A0î\u0088(6©£¶\u008F@") : Decode("-&-\u001A\u000F", ""));
			string text = PurchaseUrl + Decode("\u0012GT7;32c", "B>\u0005§") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("Á\u0081\u0086Á", "") + str;
			// The user name is appended only for a real account: not the local account id, not
			// Guid.Empty, and found in the account list. SingleOrDefault throws if two accounts
			// share the id.
			if (SessionContext.CurrentAccountId != WelreLio.Model.AccountStore.Account.LocalAccountId && SessionContext.CurrentAccountId != Guid.Empty)
			{
				WelreLio.Model.AccountStore.Account account = SessionContext.Accounts.All.SingleOrDefault((WelreLio.Model.AccountStore.Account candidate) => candidate.Id == SessionContext.CurrentAccountId);
				if (account != null)
				{
					text = text + Decode("(pqBC]\u0005", "\u00A01rÉ÷²\u0014[/") + account.UserName;
				}
			}
			PlatformUtils.OpenUrl(text, true);
		}
		/// <summary>
		/// Replaces any earlier notice; Close on it only disposes it if it is still active.
		/// </summary>
		public static void ShowCountdownNotice(Widget anchor, string message, int seconds, Action onElapsed)
		{
			if (activeNotice != null)
			{
				activeNotice.Close();
			}
			activeNotice = new CountdownNotice(anchor, message, seconds, onElapsed);
			activeNotice.Show();
		}
		private static readonly string PurchaseUrl = Decode("rU\\_E\u0007kd%.\u0017I\u001A\u001D\u0019áøðññ\u0088ÎÛÖíº¤¸¬\u0080Ã", "©?\u000B&\u0016å");
		private static CountdownNotice activeNotice = null;
		/// <summary>
		/// A popup under an anchor widget that counts down whole seconds, runs a callback at zero,
		/// then disposes itself.
		/// </summary>
		private class CountdownNotice
		{
			public bool IsActive;
			private PopupWindow popup;
			private int secondsLeft;
			private Action onElapsed;
			private Label countdownLabel;
			public CountdownNotice(Widget anchor, string message, int seconds, Action elapsedAction)
			{
				secondsLeft = seconds;
				onElapsed = elapsedAction;
				// Fixed 300×80 popup owned by the main window.
				popup = new PopupWindow(DesktopApp.Current.MainWindow, 300.0, 80.0);
				Box box = new VBox
				{
					HorizontalPlacement = WidgetPlacement.Center
				};
				ImageButton upgradeButton = new ImageButton(SessionContext.Images.Load(Decode("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨Ýæô\u008CÙÞÐ", "\u0010äî\u0001íD")), ButtonStyle.Flat)
				{
					MarginTop = 5.0,
					ExpandHorizontal = false
				};
				// Clicking the image opens the upgrade options.
				upgradeButton.Activated += delegate
				{
					SessionContext.ShowUpgradeOptions(null, false);
				};
				box.PackStart(upgradeButton);
				box.PackStart(new ThemedLabel(message)
				{
					HorizontalPlacement = WidgetPlacement.Center
				});
				countdownLabel = new ThemedLabel
				{
					HorizontalPlacement = WidgetPlacement.Center
				};
				box.PackStart(countdownLabel);
				countdownLabel.Text = AppServices.Localizer.Translate(Decode("", "\u0017\tEÎli"), seconds.ToString(Decode("o\u0018", "À&Mì9\tl\u008F\u00ADhÏCÈ\rLF2õ")));
				popup.Content = box;
				// Centres the popup horizontally on the anchor's screen bounds, 150 below its top;
				// an anchor at x 100 that is 500 wide puts the popup at x 200.
				Rectangle anchorBounds = SessionContext.Layout.GetScreenBounds(anchor);
				Point point2 = anchorBounds.Location;
				point2.X += (anchorBounds.Width - popup.Width) / 2;
				point2.Y += 150.0;
				popup.Location = point2;
			}
			/// <summary>
			/// IsActive is shared with Close: the timer keeps running while it is true and stops
			/// once Close or the zero tick clears it.
			/// </summary>
			public void Show()
			{
				IsActive = true;
				popup.Show();
				PlatformUtils.StartTimer(1000, delegate
				{
					// After Close, the next tick stops without touching the disposed popup.
					if (!IsActive)
					{
						return false;
					}
					secondsLeft--;
					countdownLabel.Text = AppServices.Localizer.Translate(Decode("", "Ô3\u0003³\u00ADµ»a"), secondsLeft.ToString(Decode("\u0094Ñ", "")));
					// onElapsed runs before the popup is disposed.
					if (secondsLeft == 0)
					{
						onElapsed();
						popup.Dispose();
						IsActive = false;
					}
					return IsActive;
				});
			}
			public void Close()
			{
				if (IsActive)
				{
					popup.Dispose();
					IsActive = false;
				}
			}
			/// <summary>
			/// Same algorithm as the outer Decode, kept as a separate copy for this nested class.
			/// </summary>
			private static string Decode(string text, string key)
			{
				char c = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
				}
				return new string(array);
			}
		}
	}
}
