/*
 * Builds a sign-in form inside a 260 by 170 box: an email entry, a password entry, a button and
 * two links, each 28 pixels tall. The button, or Return or keypad Enter in either entry, runs
 * SignInAsync; on Windows, Enter on the focused button does too. SignInAsync swaps the window's
 * content to the spinner box and waits half a second. It then tries a sign-in through a member of
 * the window, and falls back to a local credential check when that member's availability test
 * fails or a particular failure reason comes back. On success it stores the user id and closes the
 * window; on failure it writes the message into the window's message field and swaps this form
 * back in.
 */
using System;
using System.Threading.Tasks;
using WelreLio.garvabex;
using WelreLio.garvabex._x_xxx_x___x_x_x_x_____._x____x_x_xxxxx___x_x.__x___xxxx_x_;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x;

public class _xx_x____x_x_xx_xx_xxx_ : VBox
{
    /// <summary>
    /// Host window; the links and SignInAsync write its message field and call its generic
    /// content-swap method.
    /// </summary>
    private readonly _x_x__x____xx_xxxx_x_x_x _window;
    private TextEntry _emailEntry;
    private PasswordEntry _passwordEntry;

    /// <summary>
    /// email pre-fills the email entry and decides which entry takes the first focus.
    /// </summary>
    public _xx_x____x_x_xx_xx_xxx_(_x_x__x____xx_xxxx_x_x_x window, string email)
    {
        _window = window;
        HeightRequest = 170.0;
        WidthRequest = 260.0;
        _emailEntry = new _x_x_xx___x_xxxx_x__xx__();
        _emailEntry.HeightRequest = 28.0;
        _emailEntry.Text = email;
        _emailEntry.PlaceholderText = _xx__xxx_xx_______xx__xx.
            _x_x_x_xx_xxxxx__x__x__x(DecodeString("", "\u0089æ¡ÐóÃwTHi\u001DÀd/Y"), 0, false);
        _emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
        _emailEntry.KeyReleased += OnEmailKeyReleased;
        _passwordEntry = new ___xxxxxx__x_x_x___x___();
        _passwordEntry.HeightRequest = 28.0;
        _passwordEntry.PlaceholderText = _xx__xxx_xx_______xx__xx.
            _x_x_x_xx_xxxxx__x__x__x(DecodeString("\u008F»¸\u008C\u0088\u0089Û°kl{w\u000EwOFO4%#<", "\u001CiUð«ñ|Î\u00883"), 0, false);
        _passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
        _passwordEntry.KeyReleased += OnPasswordKeyReleased;
        LinkLabel linkLabel = new LinkLabel(_xx__xxx_xx_______xx__xx.
            _x_x_x_xx_xxxxx__x__x__x(DecodeString("", "¶ªÝ\u000C©\u001FÒ-\u009FwÜ®"), 0, false));
        linkLabel.HeightRequest = 28.0;
        linkLabel.HorizontalPlacement = WidgetPlacement.Center;
        linkLabel.MarginTop = 10.0;
        // The message field is cleared before swapping, so the next view does not show an error
        // left over from this form.
        linkLabel.NavigateToUrl += delegate
        {
            _window._xx__xxx__xxx_xxxx___x__ = "";
            _window.__xx_x_xxx_x__xx_x_xx___<__xx_x__xxx_xx__x___x__x>(_xx_xx__x_xxxx_x_xx_xxx_.
                __x_xx_xxxxxxxx__x___xx_);
        };
        LinkLabel linkLabel2 = new LinkLabel(_xx__xxx_xx_______xx__xx.
            _x_x_x_xx_xxxxx__x__x__x(DecodeString("", "HÆ\u000CËO³\u009DÅ\"\u008A"), 0, false));
        linkLabel2.HeightRequest = 28.0;
        linkLabel2.HorizontalPlacement = WidgetPlacement.Center;
        linkLabel2.NavigateToUrl += delegate
        {
            _window._xx__xxx__xxx_xxxx___x__ = "";
            _window.__xx_x_xxx_x__xx_x_xx___<_xxxx_x_xx_x_x_xx__xxx__>(_xx_xx__x_xxxx_x_xx_xxx_.
                __x_xx_xxxxxxxx__x___xx_);
        };
        Button button = new __xxx_____x__x_x_x___(_xx__xxx_xx_______xx__xx.
            _x_x_x_xx_xxxxx__x__x__x(DecodeString("})&\":;M&\u001E\u001F\u0016è£ØôÅÀÞ", "®\u008Cõ\u0008ÜÞU#+³\u001EÀÙ"), 0, false));
        button.HeightRequest = 28.0;
        button.HorizontalPlacement = WidgetPlacement.Fill;
        button.Clicked += OnSignInClicked;
        PackStart(_emailEntry);
        PackStart(_passwordEntry);
        PackStart(button);
        PackStart(linkLabel);
        PackStart(linkLabel2);
        // Focus is set through a callback scheduled with 10 rather than at once. The password
        // entry is chosen when an email was passed in, and the email entry when it is empty.
        __xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(10, () =>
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
        // Outside Windows the links cannot take focus, so Tab moves between the entries and the
        // button only.
        if (_x________xxxx_x_x_x__x.IsWindows)
        {
            button.KeyReleased += OnSignInKeyReleased;
        }
        else
        {
            linkLabel.CanGetFocus = false;
            linkLabel2.CanGetFocus = false;
        }
    }

    /// <summary>
    /// Sums the first four key characters into c, then XORs each character with (c + i * 7) % 255.
    /// For example, with c = 100, index 0 uses 100, index 1 uses 107 and index 36 uses 352 % 255 =
    /// 97. The key must have at least four characters. Running the result through again with the
    /// same key restores the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] +
                        key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    /// <summary>
    /// async void handlers: an exception thrown in SignInAsync is raised on the UI context, not
    /// returned to the caller.
    /// </summary>
    private async void OnSignInClicked(object sender, EventArgs e)
    {
        await SignInAsync();
    }

    /// <summary>
    /// The three key handlers make the same Return or keypad Enter test, so each of them starts a
    /// sign-in.
    /// </summary>
    private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
            await SignInAsync();
        }
    }

    private async void OnPasswordKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
            await SignInAsync();
        }
    }

    private async void OnSignInKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
            await SignInAsync();
        }
    }

    private async Task SignInAsync()
    {
        // Clears any earlier message, then shows the spinner box in place of this form while the
        // sign-in runs.
        _window._xx__xxx__xxx_xxxx___x__ = "";
        _window.__xx_x_xxx_x__xx_x_xx___<_x__xx__xxxx_xx_x_x_____>(_xx_xx__x_xxxx_x_xx_xxx_.
            __x_xx_xxxxxxxx__x___xx_);
        // The 500 ms pause lets the spinner show before the sign-in work starts.
        await Task.Delay(500);
        bool succeeded = false;
        string errorMessage = null;
        Guid userId = Guid.Empty;
        _____x__xxxx___xx_xx_xx failureReason = default;
        bool useLocalLogin = false;
        if (!_window._x___x_x____xx_x____x_x_._xx_xx_x__xx_xx_xx_x_x())
        {
            useLocalLogin = true;
        }
        else
        {
            _xxx_x_xxx_xxx______x_x result =
                await _window._x___x_x____xx_x____x_x_.__xx_x_xx___x_x____x_x(_emailEntry.
                    Text, _passwordEntry.Password);
            // The user id is kept even when sign-in fails, because a failure reason further down
            // passes it to the window.
            if (result.AccountInfo != null)
            {
                userId = result.AccountInfo.UserId;
            }

            // Success is read through the result's generic base type, not through a member of the
            // result itself.
            if (((________x______xxx__x__<_xxx_x_xxx_xxx______x_x>)result)._xx_x_xxxx__x_x_xxx_x__
                ())
            {
                succeeded = true;
                __x_x_x_x___x_xxx___xxx._xx____xxxxx__x_x_xx__x(result, ((___xxx_x_xxx__x_xxxx__xx)_window.__x___xxx___xxx_x_x_)
                    ._xx_x___x_x_x___x_x_xx_x, _passwordEntry.Password, loginTriggeredManually: true);
            }
            else
            {
                failureReason = result.FailureReason;
                // A failed result must carry at least one error, since only the first one is read.
                errorMessage = result.Errors[0];
                // For this one failure reason the error is logged with code 155 and the local
                // check is tried instead of failing.
                if (failureReason == _____x__xxxx___xx_xx_xx._xxx_xx_x)
                {
                    Logger._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("äÚÝÙÏä¤¼ù\u0093\u0082\u009C\u0083\u0099v+vlRN@R\u001C/%611HM#\u0012îå°öêÑÉÞÊµè£¹¾\u0085\u0087Ò\u0095nofx3\u0004", "\u009B<\u0005ÄèQ") +
                        errorMessage, Array.Empty<object>()), 155);
                    useLocalLogin = true;
                }
            }
        }

        if (useLocalLogin)
        {
            // Drops any remote error so that only the local check's message is shown.
            errorMessage = null;
            // The local check returns success and hands back its own message and user id through
            // out parameters.
            succeeded = __x_x_____xx___x___xx_xx._xxxxxxx_x___xxxxx____x_
                ._x__x__x_xxxx_x_x_x____(_emailEntry.Text, _passwordEntry.Password, ((___xxx_x_xxx__x_xxxx__xx)
                    _window.__x___xxx___xxx_x_x_)._xx_x___x_x_x___x_x_xx_x, out errorMessage, out userId);
        }

        if (succeeded)
        {
            // The user id is stored both in the static member and on the window before the window
            // closes.
            __x_x_____xx___x___xx_xx.___xx_xx_x_xx_xxxx_ = userId;
            _window._x_xxxx_x_x___x_xxxx_ = userId;
            _window.__x_xx_xx__xx_x___xxxx_x = false;
            ((WindowFrame)_window).Close();
            // When the static member is set, its active view is read before the user-id call and
            // refreshed after it. Otherwise a new window is created with a null Guid and shown.
            if (__xx____x_x_xxx_x_x__xx_._xxxxxxxxxx_xxxxxxxxxx_x != null)
            {
                __xx__xx_x_x_x_x_xx__xx_ activeView =
                    __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx.__x_x__x_x_x_xxx_x_x_x_x._x_xxxxx_xxx__xx_xxxxxx;
                __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx._xxx_x_xx_x__xx_xx_xxx(userId, false);
                activeView.____xxxxxxx__xxxxx_x__();
            }
            else
            {
                ((WindowFrame)__xx____x_x_xxx_x_x__xx_
                        ._x___xx_xx__xx_x___xx___(default(Guid?)))
                    .Show();
            }
        }
        else
        {
            // Supplies a fixed message when neither path produced one.
            if (errorMessage == null)
            {
                errorMessage = DecodeString("\u0016$4 /\u0003\u000E\0\u001Eæ©üøùÌÂ\u0093ß³º\u00A0¤", "«¡o\u0086TG\u0085«¡h");
            }

            // The text before the marker becomes the shown message. The rest, from the marker on,
            // holds three parts separated by '|'.
            int num = errorMessage.IndexOf(DecodeString("ÔÔÈðÿý÷", "ü;[û^ù#\u0090ó9Id"));
            if (num != -1)
            {
                string details = errorMessage.Substring(num);
                errorMessage = errorMessage.Substring(0, num);
                // Drops the first and last characters. For example, "#a|u|p#" becomes "a|u|p",
                // which splits into a, u and p, giving user name u and password p; the first part
                // is not used.
                details = details.Substring(1, details.Length - 2);
                string[] parts = details.Split('|');
                if (parts.Length != 3)
                {
                    // When the parts do not number exactly three, the details are logged with code
                    // 202 and no credentials are passed on.
                    Logger.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("(\u0006\u0019\u0017\u0011íï²ûÕÓÚÚÒã¹¥ª¶\u0088\u008AÔ\u009Dqe|8lC_B^0i+g#",
                        "\u001A:FÆ\u001BOCÂ\u00A0"), details), 202);
                }
                else
                {
                    string userName = parts[1];
                    string password = parts[2];
                    _window.__xx__x____xx____xxxxx_(userName, password);
                }
            }

            // Only this failure reason hands the user id to the window.
            if (failureReason == _____x__xxxx___xx_xx_xx._xxxx_xxx_x_)
            {
                _window.__x_____xxx___xxx___x___(userId);
            }

            // The form goes back in with a different enum value than the link handlers use, and
            // the message is set before the swap.
            _window._xx__xxx__xxx_xxxx___x__ = errorMessage;
            _window.__xx_x_xxx_x__xx_x_xx___<_xx_x____x_x_xx_xx_xxx_>(_xx_xx__x_xxxx_x_xx_xxx_.
                _x_xxx__x__x__xxxx__x_x);
        }
    }

    /// <summary>
    /// As a static field initializer this runs before the class is first used, so the logger exists
    /// before any handler fires.
    /// </summary>
    private static readonly ILogger Logger =
        ___x__xx_x_____x__x_x.GetLogger(DecodeString("}XR|7-:4O,\n\u0005\u0016ðäâ·ìÈÉÜÒ\u0095£´¯",
            "\u000C\u0019É:¯\u00AD\u0016A@Ì;"));
}
