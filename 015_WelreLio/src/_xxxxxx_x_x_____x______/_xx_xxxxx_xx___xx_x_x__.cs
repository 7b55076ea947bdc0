/*
 * Builds the sign-in panel: an email entry, a password entry, a login button and two links,
 * stacked in a 260 by 170 box. Clicking the button, or releasing Return or keypad Enter in either
 * entry (or on the button on macOS), runs LoginAsync. LoginAsync shows the progress panel in the
 * owning window and tries the window's account service. It falls back to a legacy check when that
 * service is unavailable or reports an unmigrated account. On success it stores the user id and
 * closes the window; on failure it writes the error into the window's shared text field and shows
 * this panel again.
 */
using __x_xx___x_x__xxxxxx__xx_.______x__x____xx____________x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____xx______xxxx____;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._____xxxx__xxxx__x_x.__xx_xxxxx__x_x_____xxxx_x;
using WelreLio._____xxxx__xxxx__x_x.___xx____xx____xxx_x_x__;
using WelreLio.__x_x__x_x_x__x_____.___x___x_____x___x__x_;
using WelreLio.__x_xxxxxx_x_____xx_x_.__x_x____xx_xxxx_x_x_;
using WelreLio.__x_x__x_x_x__x_____.______x____xxx_x___xx_;
using WelreLio.__x_x__x_x_x__x_____.__x___xx_x_xxxxx_xx_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._xxxxxx_x_x_____x______.___x_x__x___x_x__xx__;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____xx______xxxx____._xx_xxx_xxxxx_____xx__xx__;
using WelreLio._xxxxxx_x_x_____x______.___x_x__x___x_x__xx__.____x__x_x_xx_x__x_x__;
using Xwt;
using System;
using System.Threading.Tasks;

namespace WelreLio._xxxxxx_x_x_____x______;

public class _xx_xxxxx_xx___xx_x_x__ : VBox
{

    private readonly __x_x____x_____xx___xxx_ _window;
    private Xwt.TextEntry _emailEntry;
    private Xwt.PasswordEntry _passwordEntry;
    private static readonly ILogger _logger = __x__x____x_x__x__x_xx_x.GetLogger(Decrypt("{^X\u0006930\u000EI*\u0010\u000Fèþþè±êÂÓÒ¬\u009F¹²©", "\u008CçËî$b\u000B\u009A"));

    /// <summary>
    /// The email argument fills the entry, so showing the panel again after a failed login keeps
    /// the address that was typed.
    /// </summary>
    public _xx_xxxxx_xx___xx_x_x__(__x_x____x_____xx___xxx_ window, string email)
    {
        _window = window;
        HeightRequest = 170.0;
        WidthRequest = 260.0;
        _emailEntry = new ____x_x_____xxx_xx_xx___();
        _emailEntry.HeightRequest = 28.0;
        _emailEntry.Text = email;
        _emailEntry.PlaceholderText = _xxxx_x_x__xx_x___x____.GetText(Decrypt("", "VAßçD§\u0080\u0004&û\u0004<<º"), 0, false);
        _emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
        _emailEntry.KeyReleased += OnEmailKeyReleased;
        _passwordEntry = new ___x_x_xx_xxxxxx__x____();
        _passwordEntry.HeightRequest = 28.0;
        _passwordEntry.PlaceholderText = _xxxx_x_x__xx_x___x____.GetText(Decrypt("ÒôÅÇÝÞî\u008B¡²µ\u008DÄ¡\u0099styznG", "Ä£q¼ö&z"), 0, false);
        _passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
        _passwordEntry.KeyReleased += OnPasswordKeyReleased;
        var signUpLink = new LinkLabel(_xxxx_x_x__xx_x___x____.GetText(Decrypt("mYVR*+}\u0016\u000E\u000F\u0006\u0018SÂäàþÏÓþÔÏ°½¾ª»", "\u007Fe\u001C(vv"), 0, false));
        signUpLink.HeightRequest = 28.0;
        signUpLink.HorizontalPlacement = WidgetPlacement.Center;
        signUpLink.MarginTop = 10.0;
        signUpLink.NavigateToUrl += delegate
        {
            // Every view switch in this class first writes the window's shared text field: empty
            // for the links and the progress panel, the error text at the end of a failed login.
            window._xx__xx___x____xx_____x = "";
            window.___xxxx__xxx__xx__xx___x<_xx_x_____x__x__x___xx_x>(__x___x__xx__xxx__xxx___._x_xxx___x_xx__xx_xxxxxx);
        };
        var forgotPasswordLink = new LinkLabel(_xxxx_x_x__xx_x___x____.GetText(Decrypt("ëßÜ¨¤µ÷¬\u0088\u0089\u009C\u0092*H`|ASKt_ %$6+", "\u008Aå\u0098¦úåÂSI["), 0, false));
        forgotPasswordLink.HeightRequest = 28.0;
        forgotPasswordLink.HorizontalPlacement = WidgetPlacement.Center;
        forgotPasswordLink.NavigateToUrl += delegate
        {
            window._xx__xx___x____xx_____x = "";
            window.___xxxx__xxx__xx__xx___x<__xxx____x_x______xx_x_x>(__x___x__xx__xxx__xxx___._x_xxx___x_xx__xx_xxxxxx);
        };
        var loginButton = new ___x__xxxx_x_x___xxx_xx_(_xxxx_x_x__xx_x___x____.GetText(Decrypt("\u0080¢³µ\u008F\u0080À¹\u0093cb|7lHI\\R", "OH¸tCS\u0001"), 0, false));
        loginButton.HeightRequest = 28.0;
        loginButton.HorizontalPlacement = WidgetPlacement.Fill;
        loginButton.Clicked += OnLoginClicked;
        PackStart(_emailEntry, false);
        PackStart(_passwordEntry, false);
        PackStart(loginButton, false);
        PackStart(signUpLink, false);
        PackStart(forgotPasswordLink, false);
        // After the delay, focus goes to the password entry if an email is already filled in,
        // otherwise to the email entry.
        DistribHelpers._x_x____x__xxx_xx_x_x__x(10, delegate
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
        // On macOS the button gets its own Enter handler; on other platforms the two links are
        // kept out of keyboard focus instead.
        if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
        {
            loginButton.KeyReleased += OnLoginButtonKeyReleased;
        }
        else
        {
            signUpLink.CanGetFocus = false;
            forgotPasswordLink.CanGetFocus = false;
        }
    }

    private async void OnLoginClicked(object sender, EventArgs e)
    {
        await LoginAsync();
    }

    /// <summary>
    /// Only Return and keypad Enter start a login; any other key release is ignored. The three key
    /// handlers differ only in the widget they are attached to.
    /// </summary>
    private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }
        await LoginAsync();
    }

    private async void OnPasswordKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }
        await LoginAsync();
    }

    private async void OnLoginButtonKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
        {
            return;
        }
        await LoginAsync();
    }

    /// <summary>
    /// The flags set in the first steps decide which of three endings runs: success closes the
    /// window, the legacy path replaces the result, and failure reports the error.
    /// </summary>
    private async Task LoginAsync()
    {
        bool succeeded = false;
        string error = null;
        Guid userId = Guid.Empty;
        _x_x_x__x_x_x___xx_x_x failureReason = default(_x_x_x__x_x_x___xx_x_x);
        bool useLegacyLogin = false;
        _window._xx__xx___x____xx_____x = "";
        // The progress panel is shown and held for half a second before any login call is made.
        _window.___xxxx__xxx__xx__xx___x<_xxxx_xxxx_xxxxxxxxx___>(__x___x__xx__xxx__xxx___._x_xxx___x_xx__xx_xxxxxx);
        await Task.Delay(500);
        if (!_window.__x_x____x_x_x_x_xx___xx.________xxxx______x_x___())
        {
            useLegacyLogin = true;
        }
        else
        {
            _x_x_xxxxx__xxxxx_x_x__ result = await _window.__x_x____x_x_x_x_xx___xx.__x_______x_xxx___x_xx_(_emailEntry.Text, _passwordEntry.Password);
            // The user id is read even when the login fails, so the TooManyDevices branch below
            // can pass it on.
            if (result.AccountInfo != null)
            {
                userId = result.AccountInfo.UserId;
            }
            if (result.___xxx___xxx__xx______x())
            {
                succeeded = true;
                _x_xxxx_x___x____x_xxx_x._xxxx___x_xxxxxx________(result, _window.__xx___xxx___x_____x_.__x____xxx_x__x____x_xxx, _passwordEntry.Password, true);
            }
            else
            {
                failureReason = result.FailureReason;
                // Only the first error is kept, so a failed result is expected to carry at least
                // one entry in Errors.
                error = result.Errors[0];
                // An unmigrated account is logged and retried through the legacy check; any other
                // failure keeps its error and reason.
                if (failureReason == _x_x_x__x_x_x___xx_x_x.AccountNotMigrated)
                {
                    _logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decrypt("¶¼øª\u0081®×\u0084ÿÄÇñûö\u0089þíÈ¾ÌÏÓ¡¹Ò\u0088·¡¯\u008E¬Ç\u008FÚÊÔÔê®Þèîìë\rOJ\u000B8Nx\u000E}{oqb ;!$%F\u001E)*\u000B\\", "ííÊ¯\u0016ÛQ&¬ÍîY\u0090") + error), 145);
                    useLegacyLogin = true;
                }
            }
        }
        if (useLegacyLogin)
        {
            // The error is reset so that only the legacy call's message survives; that call fills
            // both error and userId through its ref parameters.
            error = null;
            succeeded = ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.__xx____x___x_xx_xx__x__(_emailEntry.Text, _passwordEntry.Password, _window.__xx___xxx___x_____x_.__x____xxx_x__x____x_xxx, ref error, ref userId);
        }
        if (succeeded)
        {
            ___xxxx_x_x_xx__x_____x.__xx__xxx_xx_x___x___ = userId;
            _window._x__x_xxxxxxxx__x_xx___x = userId;
            _window._____x____x_____x__xxxxx = false;
            _window.Close();
            // If the shared instance exists, its current state is captured before the user switch,
            // and a method is then run on that captured state; otherwise a new instance is created
            // with no id and shown.
            if (_x_xxx_xxx___xx___xxxxx_._xx_x_xxxxxxx_xxxxx_ != null)
            {
                __xx__xxxx__x___xx____x_ previousState = _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx._xxxx__x__xx_x_xx__x__xx.__xx_x___x_xxxx_xxxx_xx_;
                _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.__x_xx__x__________xx_x_(userId, false);
                previousState.__xx____x__xxxxxxx___xx_();
            }
            else
            {
                _x_xxx_xxx___xx___xxxxx_._xx_x_x___x___xxx_xx__xx(default(Guid?)).Show();
            }
            return;
        }
        if (error == null)
        {
            error = Decrypt("", "\u0081ßx\u0002\u000Bj86ê¯");
        }
        // Text from the marker onward is split off the visible error. For example, a 9-character
        // suffix loses its first and last characters, leaving 7, which must split on '|' into
        // exactly three parts.
        int num = error.IndexOf(Decrypt("\u0007!?%,0È", "éØâ¶"));
        if (num != -1)
        {
            string text = error.Substring(num);
            error = error.Substring(0, num);
            text = text.Substring(1, text.Length - 2);
            string[] array = text.Split(new char[1] { '|' });
            // With any other part count the suffix is only logged, and the error keeps just the
            // text before the marker.
            if (array.Length != 3)
            {
                _logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decrypt("\u000C\"%;\r\u0001\u000BV\u001FñÿæöÎ\u0087ÝÁÎª¤¶ø¹\u0094\u0082\u0099ÛpocnzT\rO\u000B?", "ÀåîÎ£ÃÍÇÛÜá"), new object[] { text }), 192);
            }
            else
            {
                // Part 0 is ignored; parts 1 and 2 go to the window.
                string firstPart = array[1];
                string text2 = array[2];
                _window._x__x__x_xxxx_x_x__xx_x_(firstPart, text2);
            }
        }
        if (failureReason == _x_x_x__x_x_x___xx_x_x.TooManyDevices)
        {
            // userId is still Guid.Empty here if no account info came back.
            _window.__x_xx___xxx_xx_xxxxxx__(userId);
        }
        _window._xx__xx___x____xx_____x = error;
        _window.___xxxx__xxx__xx__xx___x<_xx_xxxxx_xx___xx_x_x__>(__x___x__xx__xxx__xxx___._xx_xx_xx_xx__x_xx____xx);
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, so the key must have at least four.
    /// Each character is XORed with (seed + 7·i) % 255. For example, a seed of 300 XORs character 0
    /// with 45 and character 1 with 52. Applying the same key again restores the input.
    /// </summary>
    private static string Decrypt(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
        }
        return new string(array);
    }
}
