/*
 * Builds a login form with email, password and initially hidden code entries, a login button and
 * two navigation links, and runs one sign-in flow when the button is clicked or Return or
 * NumPadEnter is released in an entry. LoginAsync first shows a spinner panel, then tries an
 * online login through the window's account service. It falls back to an offline check in the user
 * registry when the service is not online or reports the server unavailable. It then handles
 * two-factor verification and either closes the window and opens the user or slides back to a
 * login panel with a status message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Login;

public class LoginPanel : VBox
{
    private readonly LoginWindow _window;
    private readonly TextEntry _emailEntry;
    private readonly PasswordEntry _passwordEntry;
    /// <summary>
    /// Stays hidden until a two-factor user first passes the password step; after that its text is
    /// the code sent for verification.
    /// </summary>
    private readonly TextEntry _codeEntry;

    public LoginPanel(LoginWindow window, string email)
    {
        _window = window;
        // Same size request as LoginProgressPanel, so sliding between the two panels keeps one
        // footprint.
        HeightRequest = 170;
        WidthRequest = 260;
        _emailEntry = new FlatTextEntry()
        {
            HeightRequest = 28,
            Text = email,
            PlaceholderText = Localizer.GetText(Decode("¼ifbz{\rf^_V(c\u0001(\u0007\u001B\u001E\u0016\u0013àÃáßÌÉÆÚ", "8°\u008B\u0084;ÀöU"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        // Releasing Enter in the email field submits the form directly instead of only moving on
        // to the password.
        _emailEntry.KeyReleased += OnEmailKeyReleased;
        _passwordEntry = new FlatPasswordEntry()
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(Decode("¼ifbz{\rf^_V(c\u0004:\u0011\u001A\u0007\u0018\u000Cá", ""), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _passwordEntry.KeyReleased += OnPasswordKeyReleased;
        _codeEntry = new FlatTextEntry()
        {
            HeightRequest = 28,
            PlaceholderText = Decode(".%ÜÓÊÁ", ""),
            Visible = false,
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _codeEntry.KeyReleased += OnCodeKeyReleased;
        LinkLabel forgotPasswordLink =
            new LinkLabel(Localizer.GetText
                (Decode("", "=êãPlð"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10
            };
        // Both links clear the status message before navigating, so an earlier login error does
        // not carry onto the next panel.
        forgotPasswordLink.NavigateToUrl += (sender, e) =>
        {
            window.StatusMessage = "";
            window.ShowPanel<ForgotPasswordPanel>
                (PanelTransition.SlideForward);
        };
        LinkLabel createAccountLink =
            new LinkLabel(Localizer.GetText
                (Decode("¯\u009B\u0098mgh8QKL[Wn\u0004<0=\u0017\u000F0\u001B\u001Céøúï", "=¶?¸V\u0081K\u007Fy|îr"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center
            };
        createAccountLink.NavigateToUrl +=
            (sender, e) =>
            {
                window.StatusMessage = "";
                window.ShowPanel<CreateAccountPanel>
                    (PanelTransition.SlideForward);
            };
        Button loginButton = new
            FlatButton(Localizer.GetText
                (Decode("ÏûøÌÈÉ\u009Bð¬\u00AD¸¶ñª\u0082\u0093\u0092m", "Êx\u0085ÂÆT-\u0011×ya%¢"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Fill
            };
        loginButton.Clicked += OnLoginClicked;
        PackStart(_emailEntry, false);
        PackStart(_passwordEntry, false);
        PackStart(_codeEntry, false);
        PackStart(loginButton, false);
        PackStart(forgotPasswordLink, false);
        PackStart(createAccountLink, false);
        // Focus goes to the email entry when no email was passed in, otherwise straight to the
        // password.
        UiThread.RunAfter(10, delegate
        {
            if (_emailEntry.Text == "")
            {
                _emailEntry.SetFocus();
            }
            else
            {
                _passwordEntry.SetFocus();
            }

            return false;
        });
        // On Mac the button gets its own Enter handler; elsewhere the links are taken out of the
        // focus order so focus moves only between the entries and the button.
        if (PlatformInfo.IsMac)
        {
            loginButton.KeyReleased += OnLoginButtonKeyReleased;
        }
        else
        {
            forgotPasswordLink.CanGetFocus = false;
            createAccountLink.CanGetFocus = false;
        }
    }

    /// <summary>
    /// Sums the first four characters of key into a seed, so key needs at least four characters,
    /// then XORs each character at index i with (seed + i * 7) % 255; for a seed of 300 the masks
    /// are 45 at index 0 and 52 at index 1. Decoding the result again with the same key restores
    /// the input, since XOR undoes itself.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] +
                           key[2] +
                           key[3]);
        char[] chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] =
                (char)(chars[i] ^
                       (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Every handler funnels into the same LoginAsync; the key handlers below ignore all keys
    /// except Return and NumPadEnter.
    /// </summary>
    private async void OnLoginClicked(object sender,
        System.EventArgs e)
    {
        await LoginAsync();
    }

    private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }

        await LoginAsync();
    }

    private async void OnPasswordKeyReleased(object sender,
        KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }

        await LoginAsync();
    }

    private async void OnCodeKeyReleased(object sender,
        KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }

        await LoginAsync();
    }

    private async void OnLoginButtonKeyReleased(object sender,
        KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }

        await LoginAsync();
    }

    /// <summary>
    /// Clears the status and shows the spinner before any work, and the 500 ms delay keeps it on
    /// screen at least that long.
    /// </summary>
    private async Task LoginAsync()
    {
        _window.StatusMessage = "";
        _window.ShowPanel<LoginProgressPanel>(PanelTransition.SlideForward);
        await Task.Delay(500);

        var loggedIn = false;
        string errorMessage = null;
        var userId = Guid.Empty;
        LoginFailureReason failureReason = default;
        bool useOfflineLogin = false;

        if (!_window.AccountService.IsOnline())
        {
            useOfflineLogin = true;
        }
        else
        {
            var result = await _window.AccountService
                .LoginAsync(_emailEntry.Text, _passwordEntry.Password);

            // The user id is taken even when login fails, so the InvalidPassword branch can pass
            // it to ForgetPassword; without account info it stays Guid.Empty.
            if (result.AccountInfo != null)
            {
                AccountDetails accountInfo = result.AccountInfo;
                userId = accountInfo.UserId;
            }

            if (result.IsSuccess())
            {
                loggedIn = true;
                // Credentials are stored only after a successful online login, together with the
                // server URL and the typed password.
                CredentialStore.Save
                (
                    result,
                    _window.Settings.ServerUrl,
                    _passwordEntry.Password,
                    true
                );
            }
            else
            {
                failureReason = result.FailureReason;
                // Only the first error is kept, so a failed result must carry at least one error.
                errorMessage = result.Errors[0];

                // An unreachable server switches to the offline check; the online error is then
                // dropped when errorMessage is reset below.
                if (failureReason == LoginFailureReason.ServerUnavailable)
                {
                    Log.Warning(
                        LogText.Format(Decode("",
                                "\u0088P*òÈv") + errorMessage), 163);
                    useOfflineLogin = true;
                }
            }
        }

        if (useOfflineLogin)
        {
            errorMessage = null;
            // The offline check overwrites both errorMessage and userId through its out
            // parameters.
            loggedIn = UserRegistry.Instance.TryOfflineLogin(_emailEntry.Text,
                _passwordEntry.Password,
                _window.Settings.ServerUrl,
                out errorMessage, out userId);
        }

        if (loggedIn)
        {
            // Single throws unless exactly one registered profile has this id, so any successful
            // login, online or offline, must leave one matching profile.
            var user = UserRegistry.Instance.Users
                .Single(profile => profile.Id ==
                                   userId);

            if (user.RequiresTwoFactor)
            {
                // Two-factor takes two passes: the first reveals the code entry and returns with a
                // prompt, the second, with the entry already visible, checks the code.
                if (!_codeEntry.Visible)
                {
                    _codeEntry.Visible = true;
                    errorMessage =
                        Localizer.GetText
                            (Decode("sW$ <=O)\u000C\u0015\u0012ñåæ·ôÐÁóÝ\u00A0¾¾ª\u009E\u0093\u0099\u009C¸lntJzWX]I'-",
                                ""), 0, false);
                    _window.StatusMessage =
                        errorMessage;
                    _window.ShowPanel<LoginPanel>
                        (PanelTransition.SlideBack);

                    return;
                }

                // A code cannot be verified offline, so an offline two-factor user is sent back
                // with a message instead of being logged in.
                if (!_window.AccountService.IsOnline())
                {
                    errorMessage = Localizer.GetText
                        (Decode("", "ÌÒcrÀÕ\u0010e\u0092u"), 0, false);
                    _window.StatusMessage =
                        errorMessage;
                    _window.ShowPanel<LoginPanel>
                        (PanelTransition.SlideBack);

                    return;
                }

                if (!(await _window.AccountService
                        .VerifyTwoFactorCodeAsync(userId, _codeEntry.Text))
                    .IsSuccess())
                {
                    errorMessage = Localizer.GetText
                        (Decode("ÀâóõÏÀ\u0080ôß\u00A0¥¤¶«È¹\u0083\u0094EkrlpTlAO*\n?3;3\t\u0001\u0013çáì÷éÍÄÜÿ¡®¢°¸",
                            "Û ²Õ9ì"), 0, false);
                    _window.StatusMessage =
                        errorMessage;
                    _window.ShowPanel<LoginPanel>
                        (PanelTransition.SlideBack);

                    return;
                }

                // The verified flag is set on the in-memory profile and persisted through the
                // registry.
                user.TwoFactorVerified = true;
                UserRegistry.Instance.SetTwoFactorVerified(userId, true);
            }

            UserRegistry.LastUserId = userId;
            _window.LoggedInUserId = userId;
            // Closing the login window must not quit the application once a user is logged in.
            _window.QuitOnClose = false;
            _window.Close();
            if (App.MainWindow != null)
            {
                // The view is read before OpenUser, so the reload targets the view that was
                // current before the switch.
                var view = App.Workspace.CurrentBrain.View;
                App.Workspace.OpenUser
                    (userId, false);
                view.Reload();
            }
            else
            {
                App.CreateMainWindow(null).Show();
            }
        }
        else
        {
            if (errorMessage == null)
            {
                // Fallback text for failures that produced no message.
                errorMessage = Decode("", "\u001D\u0080ëÇÒ=ZÃ");
            }

            // A marker inside the message splits off a data section; the visible message keeps
            // only the text before it.
            var next = errorMessage.IndexOf(Decode("¹«¥£ªIC", ""));
            if (next != -1)
            {
                var data = errorMessage[next..];
                errorMessage = errorMessage[..next];
                // Dropping the first and last characters leaves the rest of the marker in
                // parts[0]; only parts[1] and parts[2], the existing user id and name, are used.
                data = data[1..^1];
                var parts = data.Split('|');
                if (parts.Length != 3)
                {
                    // A section that does not split into exactly three fields is logged with its
                    // data, and no existing user is offered.
                    Log.Error(
                        LogText.Format(
                            Decode(
                                "0îñïùõÇ\u008AÓÍË²¢ºû\u0091\u009D\u0082\u009E\u0090a-riMD\u0010D[7:6(A\u0013_\u000B",
                                ""), data), 241);
                }
                else
                {
                    var existingUserId = parts[1];
                    var userName = parts[2];
                    _window.OfferExistingUser(existingUserId, userName);
                }
            }

            if (failureReason ==
                LoginFailureReason.InvalidPassword)
            {
                // A rejected password makes the window forget the password for that user id, which
                // may be Guid.Empty when no account info came back.
                _window.ForgetPassword(userId);
            }

            // Every failure path ends here, showing the message on a fresh slide back to the login
            // panel.
            _window.StatusMessage =
                errorMessage;
            _window.ShowPanel<LoginPanel>
                (PanelTransition.SlideBack);
        }
    }


    /// <summary>
    /// Shared logger for the unreachable-server warning and the malformed-data error.
    /// </summary>
    private static readonly ILogger
        Log =
            LogManager.GetLogger(
                Decode("", "ð¡^L\u00AD)½Aì\u0095¸"));
}

/// <summary>
/// Spinner panel shown while LoginAsync runs, with the same size request as LoginPanel.
/// </summary>
public class LoginProgressPanel : VBox
{
    public LoginProgressPanel(LoginWindow window)
    {
        HeightRequest = 170;
        WidthRequest = 260;
        PackStart(new BusySpinner
        {
            HorizontalPlacement = WidgetPlacement.Center,
            WidthRequest = 30,
            HeightRequest = 30,
            MarginTop = 20
        });
    }
}
