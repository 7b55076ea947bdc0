/*
 * Builds a sign-up form with four text entries, two password entries, two check boxes, a button
 * and a link. The form is submitted by clicking the button, by releasing Return in the
 * confirm-password entry or, on macOS, by releasing Return on the button. SubmitAsync first runs
 * ValidateInput, which stops at the first failed check and stores a message in
 * _host.__x__x__x_x_xx_x_x___x. If every check passes, it follows the same steps as the email
 * panel: it clears that field, calls the host with _xx___xxx_xx_xxx___x_x__ and waits one second.
 * It then sends all field values to _host.____x__xx__x___xx_x._xxxx_x__xxx_xxxx_____x_ and calls
 * the host again with a type argument chosen by the result.
 */
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class SignupPanel : VBox
    {
        /// <summary>
        /// The target of every error message and of each _x_xxx_______xx_xx__x___ call made by this
        /// panel.
        /// </summary>
        private readonly _xx_x__x__x____________ _host;

        private readonly TextEntry _firstNameEntry;
        private readonly TextEntry _lastNameEntry;
        private readonly TextEntry _emailEntry;
        private readonly TextEntry _additionalEntry;

        /// <summary>
        /// These two are read through Password rather than Text, both when they are compared and
        /// when the value is submitted.
        /// </summary>
        private readonly PasswordEntry _passwordEntry;
        private readonly PasswordEntry _confirmPasswordEntry;

        /// <summary>
        /// Each box's state is turned into a bool, true only for CheckBoxState.On, when the form is
        /// submitted.
        /// </summary>
        private readonly CheckBox _primaryOptionCheckBox;
        private readonly CheckBox _secondaryOptionCheckBox;


        public SignupPanel(_xx_x__x__x____________ host)
        {
            _host = host;

            // The form is 40 pixels taller on Windows (310) than on other platforms (270); the
            // width is the same everywhere.
            HeightRequest = WelreLio.Core.ClientInfo.IsWindows ? 310 : 270;
            WidthRequest = 260;

            _firstNameEntry = new _x__xxx_x_xx_xx____xx_x()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };
            _lastNameEntry = new _x__xxx_x_xx_xx____xx_x()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "øßù\u0084hm¦Û"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };

            _emailEntry = new _x__xxx_x_xx_xx____xx_x()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("*\u001C\u001Dïåö¶ÓÉÊÝÕì\u008C½¶·\u0089", "CL\u007F_àQ"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };
            _additionalEntry = new _x__xxx_x_xx_xx____xx_x()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("y-*>6\u0007I\"\u001A\u001Bêä¿ÍìÃßÚÚ¯¬", ""), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };

            _passwordEntry = new ___x_x__x__x________xx()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÖðÁËÁÒ\u0092\u008F¥¶±±È½\u0095\u0088p}~j{", ""), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };
            _confirmPasswordEntry = new ___x_x__x__x________xx()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("wS $ 1s(\u0004\u0015\u0010î©ÍúòÅÃÃÕï§¾§¬\u008D\u009B\u0094", "Ðìs\u0002ä"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };

            _primaryOptionCheckBox = new __x__xxx___x__xxxxxx__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ">Våw{u"), 0, false))
            {
                // The first option starts checked, so it is sent as true unless the user clears
                // it.
                State = CheckBoxState.On,
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = MarginBottom = 3,
            };
            _secondaryOptionCheckBox = new __x__xxx___x__xxxxxx__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("rT%'=>N+\u0001\u0012\u0015í¤ØöëÃßÑÈ¶¬´\u009E°±\u0089\u0092\u0097@{q~p", ""), 0, false))
            {
                // The second option starts unchecked.
                State = CheckBoxState.Off,
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = MarginBottom = 3,
            };

            var signupButton = new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u007F+(<89K \u001C\u001Dèæ¡ÕïÁÊÆÜ\u0081¤\u00ADº©\u008D\u009E", "ñ¯\r\u008C:"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Fill
            };
            signupButton.Clicked += OnSignupClicked;

            var backLink = new LinkLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "z\u0006OW\u001A¬ò/w4Ô"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10,
            };
            backLink.NavigateToUrl += (sender, args) =>
            {
                host._x_xxx_______xx_xx__x___<_xxxx__x_xx_xxxxxx_xx_xx>(_xx_x___xxx_xxx____xxx._x_x_xxxx____xxxxx_xx_xx);
            };

            // The packing order sets the order on screen, from top to bottom: the four text
            // entries, the two password entries, the option row, the button and then the link.
            this.PackStart(_firstNameEntry, false);
            this.PackStart(_lastNameEntry, false);
            this.PackStart(_emailEntry, false);
            this.PackStart(_additionalEntry, false);
            this.PackStart(_passwordEntry, false);
            this.PackStart(_confirmPasswordEntry, false);

            // The two check boxes sit side by side in a row that is centred.
            var optionsBox = new HBox()
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center
            };
            optionsBox.PackStart(_primaryOptionCheckBox);
            optionsBox.PackStart(_secondaryOptionCheckBox);
            this.PackStart(optionsBox, false);

            this.PackStart(signupButton, false);
            // Unlike in the email panel, the link does not expand, so no widget here takes up the
            // spare height.
            this.PackStart(backLink, false);

            // The first-name entry gets focus when the panel is built, because it is the first
            // field checked by ValidateInput.
            _firstNameEntry.SetFocus();

            // Only the confirm-password entry submits on a key press; the other entries have no
            // key handler.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;

            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                signupButton.KeyReleased += OnSignupButtonKeyReleased;
            }
            else
            {
                // On platforms other than macOS the link is taken out of keyboard focus. The
                // button has no key handler on those platforms.
                backLink.CanGetFocus = false;
            }
        }

        private async void OnSignupClicked(object sender, System.EventArgs e)
        {
            await SubmitAsync();
        }

        private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
        {
            // Only Key.Return is matched here, so NumPadEnter does not submit this form.
            if (e.Key.Equals(Key.Return))
            {
                await SubmitAsync();
            }
        }

        /// <summary>
        /// The same routine as in the email panel: the seed is the sum of the first four key
        /// characters, and each character is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private async void OnSignupButtonKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                await SubmitAsync();
            }
        }

        private async Task SubmitAsync()
        {
            // When a check fails, nothing is sent and the host is not called. The only effect is
            // the message that ValidateInput stores.
            if (ValidateInput())
            {
                _host.__x__x__x_x_xx_x_x___x = "";
                _host._x_xxx_______xx_xx__x___<_xx___xxx_xx_xxx___x_x__>(_xx_x___xxx_xxx____xxx.__x__x_______xxxxx_);

                await Task.Delay(1000);

                // Arguments go in this order: email, password, first name, last name, the
                // additional field, the first option, the second option, and then
                // _xxxx__x_xx__x_xx__._x_x_x_xxxx__x_x__x.
                var result = await _host.____x__xx__x___xx_x._xxxx_x__xxx_xxxx_____x_
                    (
                        _emailEntry.Text,
                        _passwordEntry.Password,
                        _firstNameEntry.Text,
                        _lastNameEntry.Text,
                        _additionalEntry.Text,
                        _primaryOptionCheckBox.State == CheckBoxState.On,
                        _secondaryOptionCheckBox.State == CheckBoxState.On,
                        _xxxx__x_xx__x_xx__._x_x_x_xxxx__x_x__x
                    );
                if (result._x___x_x__x___xxxxx_x())
                {
                    _host._x_xxx_______xx_xx__x___<__xx_xxxx_x__x__xx_x_xxx>(_xx_x___xxx_xxx____xxx.__x__x_______xxxxx_);
                }
                else
                {
                    // If Errors is empty, the host field is set to an empty string. After that the
                    // host is called with SignupPanel as the type argument.
                    _host.__x__x__x_x_xx_x_x___x = result.Errors.FirstOrDefault() ?? "";
                    _host._x_xxx_______xx_xx__x___<SignupPanel>(_xx_x___xxx_xxx____xxx._x_x_xxxx____xxxxx_xx_xx);
                }
            }
        }

        /// <summary>
        /// Returns false at the first failed check, in this order: first name, last name, email
        /// blank, email rejected by _xxx__x____x__x____x_xxx, additional field, password, and then
        /// the confirmation match. Each failure writes its own message to the host field, so only
        /// one message is set per call.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("lFWQ+,|\u0015\u000F\0\u0007\u001BRÎãâëöÈÊøÚ±½\u009E¶³\u0080", "&:[l\u008AyoO"), 0, false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("AervNO\u0001zR#\"<w-\u000E\u001D\u0006\u0015ííÔõþÏÁ", ",\u0012;\u008B¦ö¼ðIÜ"), 0, false);
                return false;
            }
            // Runs only after the blank check, so _xxx__x____x__x____x_xxx always receives
            // non-blank text.
            if (!WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx._xxx__x____x__x____x_xxx(_emailEntry.Text))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_additionalEntry.Text))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "\u009CUJ\u0088I\u000BB¨ß£Ë(Ð"), 0, false);
                return false;
            }

            // A whitespace-only password of any length fails through IsNullOrWhiteSpace. Otherwise
            // the length decides: seven characters fail and eight pass.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "`\u0011·ÕBaÎø"), 0, false);
                return false;
            }

            // string.Equals(string) is ordinal, so the two passwords must match exactly, including
            // letter case.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _host.__x__x__x_x_xx_x_x___x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u00173\0\u0004\0\u0011SÈäõðÎ\u0089þÔÏ°½¾ª»\u0095©\u009Bµl~\\ykEE", "àèÛ\u00AD\u0003Å\u0011×[lª/"), 0, false);
                return false;
            }

            // Reached only when every field above has passed its check.
            return true;
        }
    }
}
