/*
 * Builds the sign-in form and runs the whole sign-in sequence for a login window. Pressing Enter
 * in any entry, or clicking the button, calls SignInAsync. SignInAsync swaps in LoginProgressView
 * and tries the account service or, when that reports offline, the local account store, then
 * handles the two-factor step. On success it records the user ID, closes the window and either
 * switches the running session's user or opens the front window. On failure it splits an optional
 * details block off the error and returns to LoginView with the message set. Decode turns each
 * stored literal back into text at run time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Accounts;
using WelreLio.Data.Accounts;
using WelreLio.Sys.Diagnostics;

namespace WelreLio.Login
{
	public class LoginView : VBox
	{
		readonly LoginWindow loginWindow;
		/// <summary>
		/// codeEntry starts hidden and is shown only once a two-factor account has passed the
		/// password step.
		/// </summary>
		TextEntry emailEntry, codeEntry;
		PasswordEntry passwordEntry;

		public LoginView(LoginWindow window, string email)
		{
			loginWindow = window;
			HeightRequest = 170;
			WidthRequest = 260;

			emailEntry = new StyledTextEntry
			{
				HeightRequest = 28,
				Text = email,
				PlaceholderText = Localizer.Translate(Decode("²St¥öY(", "f*Àq¶\u0081\u0082æ"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};
			emailEntry.KeyReleased += OnEmailKeyReleased;
			passwordEntry = new StyledPasswordEntry
			{
				HeightRequest = 28,
				PlaceholderText = Localizer.Translate(Decode("êÀîp1Ù¶", "åÿû\u000b»ì"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			passwordEntry.KeyReleased += OnPasswordKeyReleased;
			codeEntry = new StyledTextEntry
			{
				HeightRequest = 28,
				PlaceholderText = Decode("¥]TKBy", "×±¾ö"),
				Visible = false,
				HorizontalPlacement = WidgetPlacement.Fill
			};
			codeEntry.KeyReleased += OnCodeKeyReleased;

			var forgotPasswordLink = new LinkLabel(Localizer.Translate(Decode("\u008E¸¹³\u0089\u008AÚ·lmxv1`BF\\-=\06-\u0016\u001B\u001C\u0008å", "¤Èëà¸÷×ñ\ue765Ò¶ì\u0482Ï\ua7c2\uefeb∢®±\u1726Ü÷ç\ue833\U000e4077ÙÒùðÉó÷É@^k}E)3/o xKXO<<k\"/\u0015\t~lao"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
			forgotPasswordLink.NavigateToUrl +=
				delegate
				{
					loginWindow.ErrorMessage = "";
					loginWindow.ShowView<ForgotPasswordView>(ViewTransition.Forward);
				};
			var createAccountLink = new LinkLabel(Localizer.Translate(Decode("CgtpLM\u001FtP!$:u!\u001B\u0015\u0016\nàÍðùÎÝÁÂ", "\u000efÿ\u0013\u0090Öy"), 0, false))
				{ HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center };
			createAccountLink.NavigateToUrl +=
				delegate
				{
					loginWindow.ErrorMessage = "";
					loginWindow.ShowView<CreateAccountView>(ViewTransition.Forward);
				};
			var signInButton = new StyledButton(Localizer.Translate(Decode("¦¬w\ud8c8ÏÐïË¡ª¨ÆåÚíçÝÒÑ×", "D&\u0097xV"), 0, false)) {HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill};
			signInButton.Clicked += OnSignInClicked;
			PackStart(emailEntry);
			PackStart(passwordEntry);
			PackStart(codeEntry);
			PackStart(signInButton);
			PackStart(forgotPasswordLink);
			PackStart(createAccountLink);
			// After a 10 ms delay, focus goes to the email entry when it is empty and to the
			// password entry otherwise, so a prefilled email lets the user type the password
			// straight away.
			UiTimer.AddTimeout(10, delegate
			{
				if (emailEntry.Text == "")
					emailEntry.SetFocus();
				else passwordEntry.SetFocus();
				return false;
			});
			// On Windows the button itself also accepts Enter; on other platforms the two links
			// are removed from keyboard focus.
			if (PlatformInfo.IsWindows)  signInButton.KeyReleased += OnSignInKeyReleased;
			else forgotPasswordLink.CanGetFocus = createAccountLink.CanGetFocus = false;
		}

		private static readonly ILogger? logger =
			LogManager.GetLogger(Decode("¯Ôye\udb6f", "\u0086\u0015ì7«Ó.á"));

		/// <summary>
		/// These handlers are async void to match the event signatures; all five lead into
		/// SignInAsync.
		/// </summary>
		async void OnSignInClicked(object sender, EventArgs e) => await SignInAsync();

		async void OnEmailKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key is Key.Return or Key.NumPadEnter)
				await SignInAsync();
		}

		async void OnPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key is Key.Return or Key.NumPadEnter)
				await SignInAsync();
		}

		async void OnCodeKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key is Key.Return or Key.NumPadEnter)
				await SignInAsync();
		}

		async void OnSignInKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key is Key.Return or Key.NumPadEnter)
				await SignInAsync();
		}

		async Task SignInAsync()
		{
			loginWindow.ErrorMessage = "";
			loginWindow.ShowView<LoginProgressView>(ViewTransition.Forward);
			// Pauses for half a second with the progress view on screen before any account call.
			await Task.Delay(500);

			var loggedIn = false;
			string? error = null;
			Guid userId = Guid.Empty;
			LoginStatus failureReason = default;
			var useOfflineLogin = false;
			// When the service reports offline, the password is checked against locally stored
			// accounts instead, which also supply error and userId through out parameters.
			if (!loginWindow.AccountService.IsOnline())
				useOfflineLogin = true;
			else
			{
				var result = await loginWindow.AccountService.LoginAsync(emailEntry.Text,
					passwordEntry.Password);
				// userId is taken whenever account info comes back, even on failure, so the
				// disabled-account branch below can use it; otherwise it stays Guid.Empty.
				if (result.AccountInfo is not null)
					userId = result.AccountInfo.UserId;
				if (result.IsSuccess())
				{
					loggedIn = true;
					// Only a successful online result is applied to the desktop settings together
					// with the password.
					LoginResultHandler.Apply(result,
						((DesktopContext)loginWindow.Context).Settings,
						passwordEntry.Password, true);
				}
				else
				{
					failureReason = result.FailureReason;
					error = result.Errors[0];
					if (failureReason == LoginStatus.Unverified)
					{
						logger.Warning(Invariant.Format(Decode("x69=+@\u0008\0U\u000Fæøçýí\u0086ÉÁÉ«§·÷²\u008A\u008B\u009A\u0094,)G~rI\u000CRN5-\"&)D\u0007\u001D\u001Aáë®ùóÄÃß\u0096\u009F", "¼5¶\u0094\u007FE¸v/") + error), 162);
					}
				}
			}

			if (useOfflineLogin)
			{
				error = null;
				loggedIn = AppState.LocalAccounts.OfflineLogin(emailEntry.Text,
					passwordEntry.Password, ((DesktopContext)loginWindow
						.Context).Settings, out error, out userId);
			}

			if (loggedIn)
			{
				// Single requires exactly one local account with this ID; none or several throw.
				var account = AppState.LocalAccounts.Accounts.Single(candidate =>
				                                                     candidate.UserId ==
				                                                     userId);
				if (account.RequiresTwoFactor)
				{
					// On the first pass this reveals the code entry and sends the user back with a
					// prompt. The next sign-in repeats the password check and then reaches the
					// code check below.
					if (!codeEntry.Visible)
					{
						codeEntry.Visible = true;
						error = Localizer.Translate(Decode("\u007F+(<89K-\u0010\u0019îýáâ³ðÜÝÿ¡¤ºº®¢\u009F\u0085\u0090ChjpNF[DQM#)",
								"f]Í\u009Eçè"), 0, false);
						loginWindow.ErrorMessage = error;
						loginWindow.ShowView<LoginView>(ViewTransition.Back);
						return;
					}

					// The code can only be verified online, so an account that needs two factors
					// cannot finish an offline sign-in.
					if (!loginWindow.AccountService.IsOnline())
					{
						error = Localizer.Translate(Decode("`BSU/ `\u0014?\0\u0005\u0004\u0016\u000B¨ÄúïÇÛÞÒÊ\u0086£½´\u0084\u008B\u009B\u009F\u0092k^vkTA]SY", "ÐÎðåÉÈÄÔº"), 0, false);
						loginWindow.ErrorMessage = error;
						loginWindow.ShowView<LoginView>(ViewTransition.Back);
						return;
					}

					if (!(await loginWindow.AccountService.VerifyTwoFactorAsync(userId,
						    codeEntry.Text)).IsSuccess())
					{
						error = Localizer.Translate(Decode("z,-?5\u0006F.\u0015\u001Eëþüí\u008EóÙÚú¢©¥·\u00AD§\u0098\u0080\u0093@eu}IC_]]+*1#7\n\u00025\u001Bèäêò", "ÏÊAb/ø$(r6ã"), 0, false);
						loginWindow.ErrorMessage = error;
						loginWindow.ShowView<LoginView>(ViewTransition.Back);
						return;
					}

					// The account is marked verified both on the in-memory object and in the local
					// account store.
					account.TwoFactorVerified = true;
					AppState.LocalAccounts.SetTwoFactorVerified(userId, true);
				}

				AppState.CurrentUserId = userId;
				loginWindow.UserId = userId;
				// QuitOnClose is cleared before Close so that closing the login window does not
				// end the application.
				loginWindow.QuitOnClose = false;
				loginWindow.Close();
				if (DesktopApp.MainController is not null)
				{
					// The restorer is read from the active session before ChangeUser and used to
					// restore afterwards.
					var restorer = DesktopApp.SessionManager.ActiveSession.Restorer;
					DesktopApp.SessionManager.ChangeUser(userId, false);
					restorer.Restore();
				}
				else
					DesktopApp.ShowFrontWindow(null).Show();
			}
			else
			{
				// Falls back to a stored generic message when neither path supplied one.
				error ??= Decode("r@PD3/2,:\u0002M\u0018\u0014åàþ·û×ÞÜÈ", "©c\u0081\u0098QÁ\"XãB");
				var detailsStart = error.IndexOf(Decode("¬¼SY@Tl", "±\u0082Ö´îØ÷"));
				if (detailsStart != -1)
				{
					// Everything from the marker onward is the details block. After its first and
					// last characters are dropped, it must split on '|' into exactly three fields,
					// the second being the caption and the third the target. For example, a block
					// xa|b|cy becomes a|b|c, giving caption b and target c.
					var details = error.Substring(detailsStart);
					error = error.Substring(0, detailsStart);
					details = details.Substring(1, details.Length - 2);
					string[] parts = details.Split(new[] { '|' });
					if (parts.Length != 3)
						logger.Error(Invariant.Format(Decode("MedxLNJ\u0015^6>%71F\u001E\0\tëç÷·ø×ÃÞ\u009A²\u00AD½\u00A0¸\u0096Ë\u0089É|", "{æ&{!å0/¡"), details), 240);
					else
					{
						var caption = parts[1];
						var target = parts[2];
						loginWindow.ShowErrorDetails(caption, target);
					}
				}

				// userId here is whatever the online result returned, or Guid.Empty.
				if (failureReason == LoginStatus.DisabledAccount)
					loginWindow.ShowDisabledAccount(userId);

				loginWindow.ErrorMessage = error;
				loginWindow.ShowView<LoginView>(ViewTransition.Back);
			}
		}
		
		/// <summary>
		/// Each character is XORed with (seed + 7 × index) mod 255, where seed is the sum of the
		/// key's first four characters truncated to a char. For example, seed 100 gives masks 100,
		/// 107 and 114 for the first three characters. The key needs at least four characters.
		/// </summary>
		static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	/// <summary>
	/// Holds only a centred 30×30 spinner, with the same 260×170 size request as LoginView.
	/// </summary>
	public class LoginProgressView : VBox
	{
		public LoginProgressView(LoginWindow window)
		{
			HeightRequest = 170;
			WidthRequest = 260;

			PackStart(new BusySpinner() { HorizontalPlacement = WidgetPlacement.Center, WidthRequest = 30, HeightRequest = 30, MarginTop = 20});
		}
	}
}
