/*
 * Builds a registration form of six text or password entries, two check boxes, a button and a link
 * inside an inner VBox, and submits it through the host passed to the constructor. Clicking the
 * button, pressing Return in the confirm-password entry, or pressing Return on the focused button
 * on macOS all lead to RegisterAsync, which runs Validate first. Validate and RegisterAsync report
 * messages by writing to the host's __x__xx_xxx__x__ property. They pick the next step by calling
 * the host's generic _xx_xxx_x_xx_xxxxxxxx___ method with different type arguments. Each visible
 * text is produced by Decode and then passed to _x___xx__x_____x__xxxxxx.GetText.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx_xx__x_______________x.___xx__xxxxx__xxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    public class RegisterView : VBox {
        /// <summary>
        /// Host from the constructor: it receives the message strings and the
        /// _xx_xxx_x_xx_xxxxxxxx___ calls, and its ___xx_x____xxxxx_x___ member performs the
        /// registration call.
        /// </summary>
        private readonly _xxx_x_xx_x__xxxx___x__x _host;

        private readonly TextEntry _firstNameEntry;

        private readonly TextEntry _lastNameEntry;

        private readonly TextEntry _emailEntry;

        private readonly TextEntry _companyEntry;

        private readonly PasswordEntry _passwordEntry;

        private readonly PasswordEntry _confirmPasswordEntry;

        private readonly CheckBox _firstOptionCheckBox;

        private readonly CheckBox _secondOptionCheckBox;

        public RegisterView(_xxx_x_xx_x__xxxx___x__x host) {
            _host = host;
            // Windows gets 40 more units of height than other platforms, while the width stays 260
            // everywhere.
            HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 310 : 270;
            WidthRequest = 260;

            // Inner column that holds every form widget; it is packed into this view only at the
            // end of the constructor.
            VBox t = new VBox();

            // The entries are created as _x_x_xxx_x_x_xx___x_x__ and stored in TextEntry fields,
            // so that type must derive from TextEntry. Each placeholder is a decoded string run
            // through GetText.
            _firstNameEntry = new _x_x_xxx_x_x_xx___x_x__() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("", "\u0006ÓÓ*"),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            _lastNameEntry = new _x_x_xxx_x_x_xx___x_x__() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("ôÞß©£´ô\u00AD\u0087\u0088\u009F\u0093+@riUfN[X", "C}üò\u009DÜpU´óå]U"),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            _emailEntry = new _x_x_xxx_x_x_xx___x_x__() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("", "»ut¬¥Ó\u0012r"),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            _companyEntry = new _x_x_xxx_x_x_xx___x_x__() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            // The password fields use ___x__x___x__x__x_____, which the fields require to be a
            // PasswordEntry. Validate and RegisterAsync read their Password property, not Text.
            _passwordEntry = new ___x__x___x__x__x_____() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            _confirmPasswordEntry = new ___x__x___x__x__x_____() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("åÁÎÚÒ£å\u009E¶\u0087\u008E\u0080Û¿ketpRJ~TO0=>*;", "Ï×§R×e"),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            // The first option starts checked and the second starts unchecked. RegisterAsync sends
            // each one as a bool that is true only when its state is On.
            _firstOptionCheckBox = new _______xx_x____xx_xx__xx(_x___xx__x_____x__xxxxxx.GetText(Decode("", "%r\u009A8pUÝM«\u0011À}\u0013]K}¸"),0,false)) {
                State = CheckBoxState.On,
                VerticalPlacement = WidgetPlacement.Center,
                MarginBottom = 3,
                MarginTop = 3
            };
            _secondOptionCheckBox = new _______xx_x____xx_xx__xx(_x___xx__x_____x__xxxxxx.GetText(Decode("4\u001E\u001Féãô´íÇÈßÓê\u0082¼\u00AD\u0085\u0095\u008B\u0086\u0088ao[wtBOX~1+86", "{û\u009FY"),0,false)) {
                State = CheckBoxState.Off,
                VerticalPlacement = WidgetPlacement.Center,
                MarginBottom = 3,
                MarginTop = 3,
            };

            Button registerButton = new _x_x__xx_xxx_xx__x___x_(_x___xx__x_____x__xxxxxx.GetText(Decode("ØÊËÝ×Øè\u0081»¼\u008B\u0087Þ´\u008Ccl`~cJSXK+8", ""),0,false)) {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center
            };
            registerButton.Clicked += OnRegisterClicked;
            var loginLink = new LinkLabel(_x___xx__x_____x__xxxxxx.GetText(Decode("ØÊËÝ×Øè\u0081»¼\u008B\u0087Þ»\u0091adz", "ùüx-ãÓ[^òÈU"),0,false)) {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Start,
                MarginTop = 10
            };
            // Uses the constructor parameter host, which is the same object stored in _host. The
            // link's navigation is handled here by calling the host with type argument
            // _xx____xx________xx___x.
            loginLink.NavigateToUrl += (sender, e) => {
                host._xx_xxx_x_xx_xxxxxxxx___<_xx____xx________xx___x>(__x_xxx__xxxxxxx__x_xxx.____x_x____xxxxxxx__x__x);
            };

            t.PackStart(_firstNameEntry);
            t.PackStart(_lastNameEntry);
            t.PackStart(_emailEntry);
            t.PackStart(_companyEntry);
            t.PackStart(_passwordEntry);
            t.PackStart(_confirmPasswordEntry);
            // The two check boxes share one horizontal row, placed between the password entries
            // and the register button.
            HBox optionsBox = new HBox() {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Start
            };
            optionsBox.PackStart(_firstOptionCheckBox);
            optionsBox.PackStart(_secondOptionCheckBox);
            t.PackStart(optionsBox);
            t.PackStart(registerButton);
            t.PackStart(loginLink);
            _firstNameEntry.SetFocus();

            // Return in the last entry submits the form, so the user does not have to reach for
            // the button.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;

            // On macOS the register button gets its own Return handler. On other platforms the
            // button gets no key handler, and the link is taken out of keyboard focus instead.
            if (WelreLio.Common.ClientInfo.IsMacOS) {
                registerButton.KeyReleased += OnRegisterButtonKeyReleased;
            } else {
                loginLink.CanGetFocus = false;
            }

            PackStart(t);
        }
        /// <summary>
        /// All three event handlers are async void and only await RegisterAsync, so every trigger
        /// runs the same validation and submission path.
        /// </summary>
        private async void OnRegisterClicked(object sender, EventArgs e) {
            await RegisterAsync();
        }

        private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e) {
            // Only Key.Return submits; any other key released while typing is ignored.
            if (e.Key.Equals(Key.Return)) {
                await RegisterAsync();
            }
        }

        private async void OnRegisterButtonKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) {
                await RegisterAsync();
            }
        }

        /// <summary>
        /// Recovers a text from its encoded form. The key is the sum of the first four salt
        /// characters, cast to char, and each character is XORed with (key + 7*i) % 255. For
        /// example, a key of 300 gives a mask of 300 % 255 = 45 at index 0 and 307 % 255 = 52 at
        /// index 1. The mask is at most 254, so only the low byte of each character changes. XOR is
        /// its own inverse, so the same routine would also encode.
        /// </summary>
        private static string Decode(string text, string salt)
        {
            char key = (char) (salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// When Validate fails nothing is sent, and the message that Validate wrote stays on the
        /// host. Otherwise the message is cleared and the host is called with type argument
        /// _x_xx__xxx_x_xxxxxx_xx__. The registration call then receives the email, password, both
        /// names, the company, both check-box flags and a fixed last argument.
        /// </summary>
        private async Task RegisterAsync() {
            if (Validate()) {
                _host.__x__xx_xxx__x__ = "";
                _host._xx_xxx_x_xx_xxxxxxxx___<_x_xx__xxx_x_xxxxxx_xx__>(__x_xxx__xxxxxxx__x_xxx._x_xxxxxx_x__x___x_xx__);
                // The one-second wait comes before the request, so each submission that passes
                // validation takes at least a second.
                await Task.Delay(1000);
                _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx result = await _host.___xx_x____xxxxx_x___.___xx___xxx__xx_xxxxx_x_(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _companyEntry.Text, _firstOptionCheckBox.State == CheckBoxState.On, _secondOptionCheckBox.State == CheckBoxState.On, _____x_x__x_xx_x_xxx___.__xxx__xx_xxxx_____xx);

                // Success calls the host with ____x_xxx__xx__xx__x__. Failure shows only the first
                // error, or an empty message when the list has none, and calls the host with
                // RegisterView as type argument.
                if (result.Succeeded()) {
                    _host._xx_xxx_x_xx_xxxxxxxx___<____x_xxx__xx__xx__x__>(__x_xxx__xxxxxxx__x_xxx._x_xxxxxx_x__x___x_xx__);
                } else {
                    _host.__x__xx_xxx__x__ = result.Errors.FirstOrDefault() ?? "";
                    _host._xx_xxx_x_xx_xxxxxxxx___<RegisterView>(__x_xxx__xxxxxxx__x_xxx.____x_x____xxxxxxx__x__x);
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so each attempt sets one
        /// message. The order is first name, last name, email present, email format, company,
        /// password, then confirmation.
        /// </summary>
        private bool Validate() {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode(">èéãùú\u008AçÝÞ©©à\u0098µ\u0090\u0099\u0098\u0096gAggoWdPUZ", "ôoã2\u0090g\u000F)"),0,false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("²\u0094d`|}\u000Fd@QT*e\u001F0\u0013\u0014\u0007\u001B\u001BÏëâìÑÇÀÑ", ""),0,false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_emailEntry.Text)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""),0,false);
                return false;
            }

            if (!__x_x_xx__x_x_xxxxx___x_._xxx_x__x_xxx__x__x_xx_x(_emailEntry.Text)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("", "_D1p!\u0002Í\u009CçFÛ"),0,false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_companyEntry.Text)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("äÎÏÙÓ¤ä\u009D·¸\u008F\u0083Ú¶jybqqAxG^0'1:;", "\u001B$$=ë\u007FR»¿"),0,false);
                return false;
            }

            // Rejects blank passwords and any password shorter than 8 characters. A password with
            // surrounding spaces still passes if its total length is 8 or more.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("", "ÅÀ°¤bK°w¹NË¹"),0,false);
                return false;
            }

            // The comparison is ordinal and case-sensitive. It runs only after the previous check,
            // so _passwordEntry.Password is known to be non-blank here.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password)) {
                _host.__x__xx_xxx__x__ = _x___xx__x_____x__xxxxxx.GetText(Decode("¡\u0085\u0092\u0096mn>[qBE]\u0014\u0011)<%*\u000B\u0019\u0016\nÄèÀúèîËÅÛ×", "\u001C\u001B!\u008D{~y"),0,false);
                return false;
            }

            return true;
        }
    }
}
