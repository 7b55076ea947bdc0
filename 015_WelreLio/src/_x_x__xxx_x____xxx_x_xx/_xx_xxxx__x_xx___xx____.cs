/*
 * Builds a vertical registration form of six text inputs, two check boxes, a button and a link,
 * and submits it through the host object given to the constructor. Clicking the button, pressing
 * Return in the confirm-password input, or on Mac pressing Return on the button all run
 * RegisterAsync. RegisterAsync checks the inputs in a fixed order, stopping at the first failure,
 * and writes a message to a string property on the host. When every check passes it clears that
 * message, calls the host's generic method, waits one second, awaits the submission call, and then
 * calls the generic method again with a type chosen by the result. Every placeholder, label and
 * validation message comes from GetText applied to a Decode result.
 */
using System;
using System.Linq;

using WelreLio.___xx_xxx_________xx_x__;

using WelreLio._xxx__xxx__xx__x__x_xxxx;


namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class _xx_xxxx__x_xx___xx____ : global::Xwt.VBox
    {
        /// <summary>
        /// RegisterAsync and ValidateInput use the host in two ways: its string property holds the
        /// current message, and its generic method is called with a type argument and a value
        /// before and after each submission.
        /// </summary>
        private readonly _x___xxx___x_xx_xxxx__x_ _host;

        private readonly global::Xwt.TextEntry _firstNameEntry;
        private readonly global::Xwt.TextEntry _lastNameEntry;
        private readonly global::Xwt.TextEntry _emailEntry;
        private readonly global::Xwt.TextEntry _userNameEntry;
        private readonly global::Xwt.PasswordEntry _passwordEntry;
        private readonly global::Xwt.PasswordEntry _confirmPasswordEntry;

        private readonly global::Xwt.CheckBox _firstOptionCheckBox;
        private readonly global::Xwt.CheckBox _secondOptionCheckBox;

        public _xx_xxxx__x_xx___xx____(_x___xxx___x_xx_xxxx__x_ host)
        {
            _host = host;
            // Height depends on the platform check: 310 when IsWindows is true, otherwise 270; the
            // width is always 260.
            HeightRequest = _xxx_x__xxx________xxx_x.IsWindows ? 310 : 270;
            WidthRequest = 260;

            _firstNameEntry = new __x_x_x_xxxxx_____xxxxxx();
            _firstNameEntry.HeightRequest = 28;
            _firstNameEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "7ÒÎó_|o²~"));
            _firstNameEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            _lastNameEntry = new __x_x_x_xxxxx_____xxxxxx();
            _lastNameEntry.HeightRequest = 28;
            _lastNameEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "\u0084\u001B\u0013¡æ"));
            _lastNameEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            _emailEntry = new __x_x_x_xxxxx_____xxxxxx();
            _emailEntry.HeightRequest = 28;
            _emailEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "F`q{qB\u0002\u007FU&!!x\u0018\t\n\u001B\u0015", ""));
            _emailEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            _userNameEntry = new __x_x_x_xxxxx_____xxxxxx();
            _userNameEntry.HeightRequest = 28;
            _userNameEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "O{xLHI\u001Bp,-86q3\u001E\u0011\tìèýò", "U\u009Fè-ÐT£¯\u009B"));
            _userNameEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            _passwordEntry = new ___x_xxxx___xxx_x_x__xx_();
            _passwordEntry.HeightRequest = 28;
            _passwordEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "$\u009Bé¶\u0095Wðª^Ä"));
            _passwordEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            _confirmPasswordEntry = new ___x_xxxx___xxx_x_x__xx_();
            _confirmPasswordEntry.HeightRequest = 28;
            _confirmPasswordEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "\u0096»¦~@\u0090G|fHÃ"));
            _confirmPasswordEntry.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            // The first check box starts checked and the second unchecked; RegisterAsync sends
            // each state to the submission call as a boolean that is true only when the state is
            // On.
            _firstOptionCheckBox =
                new _xx__xx__xxx_xxx__xx_x(_x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "g\u0085\u0018pL©Ú°«")))
                {
                    State = global::Xwt.CheckBoxState.On,
                    VerticalPlacement = global::Xwt.WidgetPlacement.End,
                    MarginTop = MarginBottom = 3
                };

            _secondOptionCheckBox =
                new _xx__xx__xxx_xxx__xx_x(_x_x_xx___xxx_x_x_x___.GetText(Decode(
                "", "*[\u0019¼e\u0003"))) { State = global::Xwt.CheckBoxState.Off, VerticalPlacement = global::Xwt.WidgetPlacement.End,
                MarginTop = MarginBottom = 3 };

            var registerButton = new _xx_x____x___xxx____x__x(
                _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "ñÕ¢¦¾¿ñª\u0082\u0093\u0092m$RjzGYQz!*?\"0\u0011", "\u00A0K²\u0017\u0019þª"))
            );

            registerButton.HeightRequest = 28;
            registerButton.HorizontalPlacement =
                 global::Xwt.WidgetPlacement.Center;

            // The button is one of several triggers for RegisterAsync, alongside the Return-key
            // handlers wired below.
            registerButton.Clicked += OnRegisterClicked;

            var loginLink = new global::Xwt.LinkLabel(
                _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "Hz{MGH\u0018q+,;7N+\u0001\u0012\u0015í", ""))
            );
            loginLink.HeightRequest = 28;
            loginLink.HorizontalPlacement = global::Xwt.WidgetPlacement.End;
            loginLink.MarginTop = 10;
            // This calls the host's generic method with the same value that RegisterAsync passes
            // when submission fails. It uses the constructor parameter, which is the same object
            // stored in _host.
            loginLink.NavigateToUrl += (sender, e) => host._____x_x_xxx____x_xx_xx_<______x__x____xxxx_x_x_x>(_xx_xx_x_xx_x__x_x_x_._____xx_xx___x_xx__xxxx);

            // PackStart appends from top to bottom, so this order is the on-screen order: six
            // inputs, the check-box row, the button, then the link.
            PackStart(_firstNameEntry);
            PackStart(_lastNameEntry);
            PackStart(_emailEntry);
            PackStart(_userNameEntry);
            PackStart(_passwordEntry);
            PackStart(_confirmPasswordEntry);

            var optionsBox =
                new global::Xwt.HBox { HeightRequest = 28, HorizontalPlacement = global::Xwt.WidgetPlacement.End
                };
            optionsBox.PackStart(_firstOptionCheckBox);
            optionsBox.PackStart(_secondOptionCheckBox);
            PackStart(optionsBox);

            PackStart(registerButton);
            PackStart(loginLink);

            _firstNameEntry.SetFocus();
            // Pressing Return in the last input submits the form, so it can be filled and sent
            // from the keyboard alone.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;

           
            // On Mac the button gets its own Return handler; on other platforms the link is taken
            // out of keyboard focus instead.
            if (_xxx_x__xxx________xxx_x.IsMac)
            {
                registerButton.KeyReleased += OnRegisterButtonKeyReleased;
            }
            else
            {
                loginLink.CanGetFocus = false;
            }
        }

        /// <summary>
        /// The event signature requires async void; all of the work is in RegisterAsync.
        /// </summary>
        private async void OnRegisterClicked(object sender, global::System.EventArgs e)
        {
            await RegisterAsync();
        }

        /// <summary>
        /// Turns an encoded string into display text using a mask derived from the key. Because XOR
        /// is its own inverse, the same routine would also produce the encoded form from plain
        /// text.
        /// </summary>
        private static string Decode(
            string encoded,
            string key)
        {
            // Adds the first four key characters and keeps the sum as a char, so it wraps modulo
            // 65536. The key must have at least four characters, otherwise indexing throws.
            var t = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);

            char[] w = encoded.ToCharArray();

            for (int x = 0; x < w.Length; x++)
            {
                // The mask steps by 7 for each position and is reduced modulo 255, so it stays
                // between 0 and 254. For example, with t = 100, position 0 gives 100, position 1
                // gives 107, position 22 gives 254 and position 23 gives 6.
                var d = (t + x*7)%255;
                // A mask below 255 can only flip the low eight bits, so the high byte of each char
                // passes through unchanged.
                w[x] =(char)(w[x] ^ d);
            }

            return new string(w);
        }

        /// <summary>
        /// Only Return submits; every other key is ignored.
        /// </summary>
        private async void OnConfirmPasswordKeyReleased(object sender, global::Xwt.KeyEventArgs e)
        {
            if (e.Key.Equals(global::Xwt.Key.Return))
            {
                await RegisterAsync();
            }
        }

        /// <summary>
        /// The same Return-only rule as the confirm-password handler, attached to the button only
        /// on Mac.
        /// </summary>
        private async void OnRegisterButtonKeyReleased(object sender, global::Xwt.KeyEventArgs e)
        {
            if (e.Key.Equals(global::Xwt.Key.Return))
            {
                await RegisterAsync();
            }
        }

        /// <summary>
        /// Does nothing when validation fails, because ValidateInput has already written its
        /// message to the host.
        /// </summary>
        private async global::System.Threading.Tasks.Task RegisterAsync()
        {
            if (ValidateInput())
            {
                // The message is cleared before the first host call, so a message left over from
                // an earlier attempt is not carried into this submission.
                _host.__xx_xxxxx_xxx__xx___x_x = "";
                _host._____x_x_xxx____x_xx_xx_<_x__x_x_x_x_xx_x__xx____>(_xx_xx_x_xx_x__x_x_x_.____x_x___x_xx_x_xx____);

                // The one-second wait happens after the first host call and before the submission
                // starts.
                await global::System.Threading.Tasks.Task.Delay(1000);

                // Arguments go in this order: email, password, first name, last name, user name,
                // the two check-box booleans, then a constant. The entry texts are passed
                // untrimmed, even though validation ignores surrounding whitespace.
                ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x result =
                    await _host.__x_xxx_x__x_xx__x___xxx._xxxxx__x_x_x_x_x__xxx_(
                        _emailEntry.Text, _passwordEntry.Password,
                        _firstNameEntry.Text,
                        _lastNameEntry.Text, _userNameEntry.Text,
                        _firstOptionCheckBox.State == global::Xwt.CheckBoxState.On,
                        _secondOptionCheckBox.State == global::Xwt.CheckBoxState.On,
                        __x__xxxx_xx__xxx__xx_x._xx_xxx____x_xxxxxxx_x_x);

                // When the result's check method returns true, the host is called with a different
                // type argument but the same value used before submission.
                if (result.___x_x_x_______x_x_x_x__())
                {
                    _host._____x_x_xxx____x_xx_xx_<____x___xx__xx___x______>(_xx_xx_x_xx_x__x_x_x_.____x_x___x_xx_x_xx____);
                }
                else
                {
                    // Only the first error is shown; if the result has no errors, the message
                    // becomes empty.
                    _host.__xx_xxxxx_xxx__xx___x_x = result.Errors.FirstOrDefault()??"";

                    _host._____x_x_xxx____x_xx_xx_<_xx_xxxx__x_xx___xx____>(_xx_xx_x_xx_x__x_x_x_._____xx_xx___x_xx__xxxx);
                }

               
            }
        }

        /// <summary>
        /// Checks first name, last name, email presence, email format, user name, password, then
        /// confirmation. It returns false at the first failure, so only that failure's message is
        /// set.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "ª\u009C\u009Dhdu7lHI\\Rm\u00078+,\u000F\u0003\u0013=ëûããÐÄÁÖ", "\u0097D$îÎe\u00A0¾"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "Uq~JBS\u0015\u000E&7>0K!\u001A\tòááñÑÅØÆ÷¡ª«", "ÃÄÌ»àv`"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "i]Z.&7y\u0012\n\u000B\u001A\u0014¯ÅæåîÍÅÕü\u00AD¦§¹", ""
                        ));
                return false;
            }

            // The format check runs only when the email is not blank, because the presence check
            // above returns first.
            if (!__xxxx_xx____xx_xx_xxx_.____xxxx_xx_xx__x_xx__(_emailEntry.Text))
            {
                _host.__xx_xxxxx_xxx__xx___x_x =_x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "ÀâóõÏÀ\u0080ùÓ¤£¿ö\u0096\u0088\u009B\u0095\u0097jnTu~OA", "å|¼et\u0018"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_userNameEntry.Text))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "?ëèüøù\u008BàÜÝ¨¦á\u009B´\u0097\u0098\u009B\u0097f]|soJJ_\\", "2\u0080¹\u000FzS"));
                return false;
            }
            // A password of only whitespace fails even when it has eight or more characters. For
            // example, "abc" fails here on length, before the confirmation is compared.
            if ((string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password
                .Length < 8))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "UO Îd°Ä®¾¬¹*)Ûùê÷ü", ""));
                return false;
            }

            // Equals on strings is ordinal, so the comparison is case- and whitespace-sensitive;
            // "Secret12" and "secret12" do not match.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _host.__xx_xxxxx_xxx__xx___x_x = _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "Ûùêñïñõüü—øýòïñ88?§¤®W\nY_", "#%ÀX\u0012¶Ë\u00ADý<"));
                return false;
            }
            return true;
        }
    }
}
