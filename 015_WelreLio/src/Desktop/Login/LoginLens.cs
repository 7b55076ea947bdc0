/*
 * Provides the two views shown inside the login window: a form for the user name and password, and
 * a spinner view shown while a login is in progress. The form starts a login on a button click or
 * an Enter key, swaps in the spinner, and tries the account service first. It uses the session
 * authenticator instead when that service is unavailable or reports an invalid password. On
 * success it records the user id and closes the window; on failure it sets the window's error
 * message and shows a new form.
 */
using System;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Shared;
using WelreLio.Shared.Services;
using WelreLio.Infrastructure.Logging;
using WelreLio.Client.Configuration;

namespace WelreLio.Desktop.Login
{
    
    /// <summary>
    /// Lens for entering the user name and password.
    /// </summary>
    public class LoginLens : VBox
    {
        /// <summary>
        /// Owning window, used for switching views, setting the error text, reading options and the
        /// account service, and closing after success.
        /// </summary>
        readonly LoginWindow loginWindow;
        TextEntry userNameEntry;
        PasswordEntry passwordEntry;

        /// <summary>
        /// Builds and return UI for this lens.
        /// </summary>
        public LoginLens(LoginWindow loginWindow, String userName)
        {
            this.loginWindow = loginWindow;
			this.HeightRequest = 170;
			this.WidthRequest = 260; 
            this.userNameEntry = new StyledTextEntry();
            userNameEntry.HeightRequest = 28;
            userNameEntry.Text = userName;
            // The localization key is built at run time by Unscramble; placeholders and labels
            // below are made the same way.
            userNameEntry.PlaceholderText = Localization.GetText(Unscramble("eeff4f5ff7a0c4451c5b9b353bbac70e", "½qB\u0008ð7\t\t"), 0, false);
            userNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // Enter in the user name field starts a login directly, without moving to the password
            // field.
            userNameEntry.KeyReleased += OnUserNameKeyReleased;

            passwordEntry = new StyledPasswordEntry();
            passwordEntry.HeightRequest = 28;
            passwordEntry.PlaceholderText = Localization.GetText(Unscramble("MyvrJK\u001Dv./&8s4\n\u0001\n÷èüñ", "¸lÛ\u0008÷E"), 0, false);
            passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
            passwordEntry.KeyReleased += OnPasswordKeyReleased;

            LinkLabel forgotPasswordLink = new LinkLabel(Localization.GetText(Unscramble("159d392a05a9ecae363d70d9bf02803f", "§þ\u009A%©\u0006lË"), 0, false));
			forgotPasswordLink.HeightRequest = 28;
			forgotPasswordLink.HorizontalPlacement = WidgetPlacement.Center;
			forgotPasswordLink.MarginTop = 10;
			forgotPasswordLink.NavigateToUrl += (sender, e) =>
			{
				loginWindow.ErrorMessage = "";
				loginWindow.ShowLens<ForgotPasswordLens>(LensTransition.Forward);
			};


			LinkLabel resendEmailLink = new LinkLabel(Localization.GetText(Unscramble("3d633259204577110b20f474be5e1866", "D³|òõ\u001FÚÐþx"), 0, false));
			resendEmailLink.HeightRequest = 28;
			resendEmailLink.HorizontalPlacement = WidgetPlacement.Center;
			resendEmailLink.NavigateToUrl += (sender, e) =>
			{
				loginWindow.ErrorMessage = "";
				loginWindow.ShowLens<ResendEmailLens>(LensTransition.Forward);
			};


			Button loginButton = new StyledButton(Localization.GetText(Unscramble("90aa9be84a6cd02ec95a53932461eabf5b681455d277bf359ff0e38efb85fcc581f94f53d6c29323c4bb07b0e5292d913", "%¡ã5×}r¡$\\T!K1¯Q½¼"), 0, false));
			loginButton.HeightRequest = 28;
			loginButton.HorizontalPlacement = WidgetPlacement.Fill;
			loginButton.Clicked += OnLoginClicked;

            this.PackStart(userNameEntry, false);
            this.PackStart(passwordEntry, false);
            this.PackStart(loginButton, false);
			this.PackStart(forgotPasswordLink, false);
			this.PackStart(resendEmailLink, false);

            // Focus goes to the password entry when a user name was passed in, otherwise to the
            // user name entry; the callback returns false.
            UiScheduler.RunAfter(10, () => {
                if (userNameEntry.Text == "")
                    userNameEntry.SetFocus();
                else
                    passwordEntry.SetFocus();
                return false;
            });
            // Only on Windows does Enter on the focused login button start a login; elsewhere the
            // two links are taken out of focus.
            if (PlatformInfo.IsWindows)
            {
                loginButton.KeyReleased += OnLoginButtonKeyReleased;
            }
            else
            {
				forgotPasswordLink.CanGetFocus = false;
				resendEmailLink.CanGetFocus = false;
			}
        }
        /// <summary>
        /// Button clicks and the Enter handlers below all await the same LoginAsync.
        /// </summary>
        async void OnLoginClicked(Object sender, EventArgs e)
        {
            await LoginAsync();
        }
        async void OnUserNameKeyReleased(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }
        async void OnPasswordKeyReleased(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }
        async void OnLoginButtonKeyReleased(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }

        /// <summary>
        /// Replaces the view with LoadingLens for at least 500 ms before any credentials are
        /// checked, then ends by closing the window or by showing a new LoginLens.
        /// </summary>
        async Task LoginAsync()
        {
			loginWindow.ErrorMessage = "";
			loginWindow.ShowLens<LoadingLens>(LensTransition.Forward);
			await Task.Delay(500);

			bool loggedIn = false;
			String errorMessage = null;
            Guid userId = Guid.Empty;
			FailureReason failureReason = FailureReason.None;
			bool useFallbackLogin = false;

            // The session authenticator is used when the account service is unavailable, and below
            // when the service answers InvalidPassword.
            if (!loginWindow.AccountService.IsAvailable())
            {
                useFallbackLogin = true;
            }
            else
            {
                var result = await loginWindow.AccountService.LoginAsync(userNameEntry.Text, passwordEntry.Password);
                // The user id is kept even on failure, so an unconfirmed account can still be
                // handed to ShowConfirmAccount.
                if (result.AccountInfo != null) userId = result.AccountInfo.UserId;
                if (result.IsSuccess())
                {
                    loggedIn = true;
                    SecurityManager.SaveCredentials(result, ((LoginOptions)loginWindow.Options).Server, passwordEntry.Password, true);
                }
                else
                {
                    failureReason = result.FailureReason;
                    // On failure the result is expected to carry at least one error; only the
                    // first is used.
                    errorMessage = result.Errors[0];
				    if (failureReason == FailureReason.InvalidPassword)
				    {
					    Logger.Warning(LogMessage.Format(String.Concat(Unscramble("êÄÏ«¹ò¶\u008EÇ\u009D\u0090\u008Ern`9DR\\\\R$j=78\u000F\u0003Z[Õàüû¾ÄØÇß¬¸»ö±\u008B\u0088\u0093\u0095!d`qtJ\u0005\u0012", "InvalidPassword"), errorMessage), Array.Empty<object>()), 145);
					    useFallbackLogin = true;
				    }
			    }
            }

            if (useFallbackLogin)
            {
                // The service's error is dropped so the message shown comes from the
                // authenticator, which fills errorMessage and userId by reference.
                errorMessage = null;
                loggedIn = CurrentSession.Authenticator.Login(userNameEntry.Text, passwordEntry.Password, ((LoginOptions)loginWindow.Options).Server, ref errorMessage, ref userId);
            }

            if (loggedIn)
            {
                CurrentSession.UserId = userId;
                loginWindow.UserId = userId;
                // ExitOnClose is cleared before Close, so this close is made with it off.
                loginWindow.ExitOnClose = false;
                loginWindow.Close();

                // With a main window already open, the current view is captured before SetUser and
                // then reloaded; otherwise a new main window is created and shown.
                if (App.MainWindow != null) 
				{					
					var currentView = App.Shell.Navigator.CurrentView;
					App.Shell.SetUser(userId, false);
					currentView.Reload();
                }
                else
                {                    
                    App.CreateMainWindow(null).Show();
                }
            }
            else
            {
                // A built-in message is used when neither login path supplied one.
                if (errorMessage == null)
                    errorMessage = Unscramble("gW%?>0?\u0017\u000F\u0015X\u0013éêýõ\u0082ÌÂÅÑ·", "878b6f5b7a5698c3c1a8b8a3dc44a52f");

                // Everything from the marker onward is cut off the shown message and parsed on its
                // own.
                var markerIndex = errorMessage.IndexOf(Unscramble("\u0004$8 /ÍÇ", "ö|Õ\u0016+Oçá}"));
                if (markerIndex != -1)
                {
                    String sharedCredential = errorMessage.Substring(markerIndex);
                    errorMessage = errorMessage.Substring(0, markerIndex);

                    // The first and last characters are dropped and the rest must split into
                    // exactly three pieces; for example "(m|u|p)" becomes "m|u|p", giving
                    // DisplayLogin("u", "p"), while any other count is logged.
                    sharedCredential = sharedCredential.Substring(1, sharedCredential.Length - 2);

                    String[] parts = sharedCredential.Split(new Char[] { '|' });
                    if (parts.Length != 3)
                        Logger.Error(LogMessage.Format(Unscramble("invalidSharedCredential", "9d7d9a3ec30ea7f154e091d48c3d3ce9"), new object[] { sharedCredential }), 192);
                    else
                    {
                        var first = parts[1];
                        var second = parts[2];

                        loginWindow.DisplayLogin(first, second);
                    }
                }
                // This check runs after the marker handling, and the error message is still set
                // and the form still shown afterwards.
                if (failureReason == FailureReason.AccountNotConfirmed)
                {
                    // We need to let the user confirm his/her account
                    loginWindow.ShowConfirmAccount(userId);
                }
                loginWindow.ErrorMessage = errorMessage;
                // A new LoginLens is shown in place of this one.
                loginWindow.ShowLens<LoginLens>(LensTransition.Backward);
            }
        }
        
        /// <summary>
        /// XORs each character with (seed + 7i) mod 255, where seed is the sum of the key's first
        /// four characters truncated to a char. A key shorter than four characters throws. For
        /// example, a seed of 100 gives masks 100, 107, 114 for the first three characters, and
        /// masks restart at 0 after reaching 254. Only the first four key characters matter.
        /// </summary>
        static String Unscramble(String text, String key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^
                    ((seed + i * 7) % 255));
            return new String(chars);
        }

        /// <summary>
        /// The logger's name is produced by Unscramble when the class is first initialized.
        /// </summary>
        static readonly ILogger Logger = LogManager.GetLogger(Unscramble("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8QKL[W\u0016.+\"", "266a875e3052d92c24275065f95bec17"));
    }

    /// <summary>
    /// Loading lens.
    /// </summary>
    public class LoadingLens : VBox
    {
        public LoadingLens(LoginWindow loginWindow)
        {
			this.HeightRequest = 170;
			this.WidthRequest = 260;
			// Uses the same 260 by 170 size as LoginLens, with only a centered 30 by 30 spinner
			// placed 20 below the top.
			this.PackStart(new LoadingSpinner()
			{
				HorizontalPlacement = WidgetPlacement.Center, 
				WidthRequest = 30,
				HeightRequest = 30,
				MarginTop = 20
			});
		}
	}
}
