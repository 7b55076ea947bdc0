/*
 * Builds the sign-in form and runs the sign-in sequence behind it. The constructor stacks email,
 * password and a hidden code entry above a button and two links. Enter in any entry, a click on
 * the button, or Enter on the button when an AppDescription flag is set, calls LoginAsync.
 * LoginAsync passes the LoginProgressControl type to the window, then authenticates remotely, or
 * through a local call when a window check returns false or one failure reason comes back. A
 * flagged account needs two submits: the first success only reveals the code entry, and the second
 * verifies the code. Every failure writes a message into the window and passes back the
 * LoginControl type, while full success closes the window.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.CrossCutting.Dependencies;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class LoginControl : VBox
    {
        /// <summary>
        /// Shared by all instances. LoginAsync logs two things through it: the fallback to local
        /// sign-in and a detail section that does not split into three parts.
        /// </summary>
        private static readonly ILogger Logger = ______xx_x__x___xxxx_xxx.GetLogger(DecodeString("FÊÇ}", "FÊÇ}"));
        private readonly AccountWindow _window;

        private TextEntry _emailEntry;
        private PasswordEntry _passwordEntry;
        /// <summary>
        /// Starts hidden. LoginAsync makes it visible the first time a flagged account signs in,
        /// and from then on its Visible state decides whether the next attempt verifies the code.
        /// </summary>
        private TextEntry _codeEntry;

        /// <summary>
        /// The email argument prefills the email entry and decides which entry gets focus first.
        /// The window is kept for every later call made by the link handlers and LoginAsync.
        /// </summary>
        public LoginControl(AccountWindow window, string email)
        {
            _window = window;
            HeightRequest = 170;
            WidthRequest = 260;

            _emailEntry = new _x_xx_xxxx___x_xxx___xxx
            {
                HeightRequest = 28,
                Text = email,
                PlaceholderText = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÈúûÍÇÈ\u0098ñ«¬»·Î¡\u0081\u0087\u009Bk\u007FBxSTYZN'", "ÈúûÍÇÈ\u0098ñ«¬»·Î¡\u0081\u0087\u009Bk\u007FBxSTYZN'"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill
            };
            // Each entry submits on Return or NumPadEnter, so sign-in can start from any field
            // without reaching the button.
            _emailEntry.KeyReleased += OnEmailKeyReleased;
            _passwordEntry = new _xx_x_xxxxx_x_x__xx___x_
            {
                HeightRequest = 28,
                PlaceholderText = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÖðÁËÁÒ\u0092\u008F¥¶±±È½\u0095\u0088p}~j{", "8è3>Egx\u0014"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill
            };
            _passwordEntry.KeyReleased += OnPasswordKeyReleased;
            _codeEntry = new _x_xx_xxxx___x_xxx___xxx
            {
                HeightRequest = 28,
                PlaceholderText = DecodeString("\u008A\u0081¸¿¶\u00AD", "\u008A\u0081¸¿¶\u00AD"),
                Visible = false,
                HorizontalPlacement = WidgetPlacement.Fill
            };
            _codeEntry.KeyReleased += OnCodeKeyReleased;

            LinkLabel firstLink = new LinkLabel(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÈúûÍÇÈ\u0098ñ«¬»·Î¡\u0081\u0087\u009Bk\u007FBxSTYZN'", "ÈúûÍÇÈ\u0098ñ«¬»·Î¡\u0081\u0087\u009Bk\u007FBxSTYZN'"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10
            };
            // Both links clear the window's message string before calling the window's generic
            // method. Each link passes its own type argument but the same enum value.
            firstLink.NavigateToUrl += (sender, e) =>
            {
                _window.__xx__x___xxx_x___x___x = "";
                _window._x___x_xxx___x__xx__xxx_<_xx__xxx__x_xxx_xxx_xx_>(__xxx___xx___xxxx_x__x_x.__x_x_xxx__xxxx_xx___xxx);
            };
            LinkLabel secondLink = new LinkLabel(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("wS $ 1s(\u0004\u0015\u0010î©ÍçùÂÞÔùÜ¥¢¡µ\u0096", "¦wå/\u001F\u000E"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center,
            };
            secondLink.NavigateToUrl += (sender, e) =>
            {
                _window.__xx__x___xxx_x___x___x = "";
                _window._x___x_xxx___x__xx__xxx_<_x_x_xx__x__x_xxx_xxxx__>(__xxx___xx___xxxx_x__x_x.__x_x_xxx__xxxx_xx___xxx);
            };

            Button loginButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("0\u0012ãåÿð°éÃÔÓ¯æ\u0083¹º\u008D\u0085", "(0\u007F\u009CD¦t6"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Fill
            };
            loginButton.Clicked += OnLoginClicked;

            PackStart(_emailEntry, false);
            PackStart(_passwordEntry, false);
            PackStart(_codeEntry, false);
            PackStart(loginButton, false);
            PackStart(firstLink, false);
            PackStart(secondLink, false);

            // The callback focuses the email entry when it is empty and the password entry
            // otherwise, so a prefilled email puts the cursor on the password. The callback
            // returns false.
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(10, () =>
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

            // With the flag set, Enter on the focused button also submits. Without it, the two
            // links are kept out of keyboard focus.
            if (AppDescription._x_x___xx__x_xxx_____x_)
            {
                loginButton.KeyReleased += OnLoginButtonKeyReleased;
            }
            else
            {
                firstLink.CanGetFocus = false;
                secondLink.CanGetFocus = false;
            }
        }

        /// <summary>
        /// These handlers are async void because Xwt event delegates return void. Each one only
        /// awaits the same LoginAsync.
        /// </summary>
        private async void OnLoginClicked(object sender, EventArgs e)
        {
            await LoginAsync();
        }
        private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }
        private async void OnPasswordKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }
        private async void OnCodeKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }
        private async void OnLoginButtonKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }

        /// <summary>
        /// Runs one complete sign-in attempt and reads the entries at call time. A second submit
        /// after the code entry appears therefore repeats the whole authentication before the code
        /// is checked.
        /// </summary>
        private async Task LoginAsync()
        {
            _window.__xx__x___xxx_x___x___x = "";
            // Passes the progress type to the window and then waits 500 ms before any sign-in call
            // starts.
            _window._x___x_xxx___x__xx__xxx_<LoginProgressControl>(__xxx___xx___xxxx_x__x_x.__x_x_xxx__xxxx_xx___xxx);
            await Task.Delay(500);
            bool succeeded = false;
            string message = null;
            // Keeps its default unless the remote attempt fails. A fallback to local sign-in
            // leaves the remote reason in place.
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_xx_x__xxx_xx_xxxx_ failureReason = default;
            Guid userId = Guid.Empty;
            bool useLocalLogin = false;

            // When this check returns false, no remote call is made and the attempt goes straight
            // to the local call.
            if (!_window.__x__x_xxxx___xx_xx___.____xx_x___x_x_xx_x_xx())
            {
                useLocalLogin = true;
            }
            else
            {
                WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x__xxx_xx_x_xxxx__x_xxx authenticationResult = await _window.__x__x_xxxx___xx_xx___._x_xxx___x_x_x__xx_xx(_emailEntry.Text, _passwordEntry.Password);
                // UserId is taken whenever AccountInfo is present, even on failure, so the failure
                // handling below can pass it on.
                if (authenticationResult.AccountInfo != null)
                {
                    userId = authenticationResult.AccountInfo.UserId;
                }
                if (((WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x__xxx_xx_x_xxxx__x_xxx>)authenticationResult).__x_xxxx_xx_xx_x___xx__x())
                {
                    succeeded = true;
                    // On remote success, the result, a property of the window's cast member, the
                    // password and true are handed to DependencyContainer. This happens before any
                    // code verification.
                    DependencyContainer._x______xx_x__xxx__xx_(authenticationResult, ((WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx)_window._x____xxx__xxxx_x_x_x_x_).___xx__x_xxx_xx____xxx_x, _passwordEntry.Password, true);
                }
                else
                {
                    failureReason = authenticationResult.FailureReason;
                    // Errors is read at index 0, so a failed result must carry at least one error
                    // or this line throws.
                    message = ((WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x__xxx_xx_x_xxxx__x_xxx>)authenticationResult).Errors[0];
                    // Only this failure reason falls back to local sign-in, and the remote message
                    // is logged first.
                    if (failureReason == WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_xx_x__xxx_xx_xxxx_._______x___xxx_xxx_)
                    {
                        Logger._xx_x_xx____xxxxxx_x_xx_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("\t!(\u000E\u001AO\u0019\u0013¤ø÷ëÖÂÜ\u0095Ø¶¸¸¶¸Æ\u0081\u009B\u009Cjd?8HOAX\u001B#=$23\u0015\u0018S\u0016îëîú½ÈÄÕÐ®éî", "ò3JÛ¬9¯/t") + message), 162);
                        useLocalLogin = true;
                    }
                }
            }

            if (useLocalLogin)
            {
                // Resets the message so a remote error text cannot outlive a local attempt. The
                // local call fills both message and userId by ref.
                message = null;
                succeeded = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.__xx__xxx_xxxxx___xx__x(_emailEntry.Text, _passwordEntry.Password, ((WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx)_window._x____xxx__xxxx_x_x_x_x_).___xx__x_xxx_xx____xxx_x, ref message, ref userId);
            }
            if (succeeded)
            {
                // Single throws unless exactly one account in the collection has this userId. Both
                // sign-in paths must therefore yield an id that is present there.
                _x_x__x_xxx___xxxxxx_xx_ account = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.Single(candidate => candidate.__x_______x__xxx__x_ == userId);
                if (account._____x__x_xx_xx__xxx_xxx)
                {
                    // On the first pass, this reveals the code entry, writes a prompt into the
                    // window and returns without closing, so the user submits again with the code
                    // filled in.
                    if (!_codeEntry.Visible)
                    {
                        _codeEntry.Visible = true;
                        message = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("9íêþöÇ\u0089ïÖß¬¿¿¬ñ²\u009A\u009B½biewmgX@S\u0001&42\u000C\0\u001D\u0006\u0013óíë", "¿¥¾È¾ÿ´\u009A½\u008A|xv§Àªªz¬^"), 0, false);
                        _window.__xx__x___xxx_x___x___x = message;
                        _window._x___x_xxx___x__xx__xxx_<LoginControl>(__xxx___xx___xxxx_x__x_x.___xx____x___xxxxx_x__x_);
                        return;
                    }
                    // The code is only ever checked through the remote call. When this window
                    // check fails, the attempt stops with a message, even after a local success.
                    if (!_window.__x__x_xxxx___xx_xx___.____xx_x___x_x_xx_x_xx())
                    {
                        message = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u0005!.:2\u0003E3\u001Aãèûûè\u008DãßÌÚ´£±¯¡\u0086\u009E\u0099\u009Bey}tL{UFK,>6>", "±\u007Fé&i\u008CuþMÑ¿"), 0, false);
                        _window.__xx__x___xxx_x___x___x = message;
                        _window._x___x_xxx___x__xx__xxx_<LoginControl>(__xxx___xx___xxxx_x__x_x.___xx____x___xxxxx_x__x_);
                        return;
                    }
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult verificationResult = await _window.__x__x_xxxx___xx_xx___._xxxx_x__x_xx__xx___xx_x(userId, _codeEntry.Text);
                    if (!((WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult>)verificationResult).__x_xxxx_xx_xx_x___xx__x())
                    {
                        message = _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÿ«¨¼¸¹Ë\u00AD\u0090\u0099m|~c0q[\\| +;9/%\u001E\u0006\u0011ÃèêðÊÆØØÞÖ¥¬\u00A0²\u008D\u0087¶\u0096\u0097jhp", "á\u0004¸\u001DÕ·ügâ"), 0, false);
                        _window.__xx__x___xxx_x___x___x = message;
                        _window._x___x_xxx___x__xx__xxx_<LoginControl>(__xxx___xx___xxxx_x__x_x.___xx____x___xxxxx_x__x_);
                        return;
                    }
                    // After a correct code, the account flag is set and the userId is passed with
                    // true, both before the success steps below.
                    account._x__xxxx_xx_x_______x_x = true;
                    _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.__xx__xx_____x___xxxx(userId, true);
                }
                // The window closes only after userId has been stored on both the static member
                // and the window.
                _x_xxx____x___x__x_____x._x_xxxx__x_x_xxxxxxx___ = userId;
                _window._x_x_x__xx__x__xx_x_x = userId;
                _window.__xxx_x_xx_x_xx_xx__x_x_ = false;
                _window.Close();

                // If the static member is already set, the current instance's main view is updated
                // for this user. Otherwise a new instance is made from null and shown.
                if (_xx_x___xxx__x_x_x_xx_x_.____xx__x_x_xxx_x_x___x_ != null)
                {
                    _xxx__xx_x____xxx___x___ mainView = _xx_x___xxx__x_x_x_xx_x_.Current._xxx___xxxx_xxxxx___x___._xxxxxxx_xxx_xx_xxx_x__x;
                    _xx_x___xxx__x_x_x_xx_x_.Current.____x_x_x_______xx___x_(userId, false);
                    mainView._x_xx_xx_xxxx_xxx__x_x_x();
                }
                else
                {
                    _xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_(null).Show();
                }
            }
            else
            {
                if (message == null)
                {
                    // A failure with no message, for example a local call that left it null, gets
                    // this fixed text.
                    message = DecodeString("R`pdSORLZ\"m84\u0005\0\u001EW\u001B÷þüè", "ã¤\u008Bò");
                }
                // Everything from the marker onward is cut out of the shown message, stripped of
                // its first and last characters, and split on '|'. For a stripped section "p|q|r",
                // the window receives "q" and "r" and the first part is ignored. Any other number
                // of parts only logs a warning.
                int detailsIndex = message.IndexOf(DecodeString(",<ÐØÇÕï", "R×²\u009A\t\\\u0091\u000B6ÆZÊ0"));
                if (detailsIndex != -1)
                {
                    string details = message.Substring(detailsIndex);
                    message = message.Substring(0, detailsIndex);
                    details = details.Substring(1, details.Length - 2);
                    string[] parts = details.Split('|');
                    if (parts.Length != 3)
                    {
                        Logger.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString(",\u0002\u0005\u001Bíáë¶ÿÑßÆÖ®ç½¡®\u008A\u0084\u0096Øfuax<POCNZ4m/k\u001F", "erreur"), details), 240);
                    }
                    else
                    {
                        string firstPart = parts[1];
                        string secondPart = parts[2];
                        _window._xx__xx___xxx____xxx__(firstPart, secondPart);
                    }
                }
                // This reason passes userId to the window, which is Guid.Empty when no AccountInfo
                // came back.
                if (failureReason == WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_xx_x__xxx_xx_xxxx_._x_xx__xx_xxx__x_____)
                {
                    _window._x_x_x_x_xx_x_x_xx_x_x__(userId);
                }
                // Every failure path ends here by writing the message to the window and passing
                // back the LoginControl type.
                _window.__xx__x___xxx_x___x___x = message;
                _window._x___x_xxx___x__xx__xxx_<LoginControl>(__xxx___xx___xxxx_x__x_x.___xx____x___xxxxx_x__x_);
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the key's
        /// first four characters. Because % binds tighter than ^ and the mask stays below 255, only
        /// the low eight bits change. For example, a key sum of 300 gives masks 45, 52 and 59 at
        /// indexes 0 to 2. Running it twice with the same key restores the input, and a key shorter
        /// than four characters throws.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
