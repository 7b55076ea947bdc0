/*
 * Builds a fixed-size vertical registration form and turns its contents into a registration
 * request on the host object. Several triggers all lead to RegisterAsync: a click on the register
 * button, Return in the confirm-password field, and Return on the button when a static flag is
 * set. ValidateInput checks the fields in a fixed order and stops at the first failure, writing a
 * localized message into the host's _x___xxx_xx______xxx__xx field. Every visible label comes from
 * passing an encoded literal through Decode and then Localization.GetText.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class _xx______xxxxx_____xx_x_ : Xwt.VBox
    {
        /// <summary>
        /// Shared host that receives the message text, the generic __x_x___x_xx_x_x__xxxxx_ calls
        /// and the registration request; it is set once here and never replaced.
        /// </summary>
        private readonly __xxx__xx_x__x_x___xxxx _host;
        private readonly Xwt.TextEntry _firstNameEntry;
        private readonly Xwt.TextEntry _lastNameEntry;
        private readonly Xwt.TextEntry _emailEntry;
        private readonly Xwt.TextEntry _organizationEntry;

        private readonly Xwt.PasswordEntry _passwordEntry;
        private readonly Xwt.PasswordEntry _confirmPasswordEntry;

        private readonly Xwt.CheckBox _subscribeCheckBox;
        private readonly Xwt.CheckBox _agreeCheckBox;

        public _xx______xxxxx_____xx_x_(__xxx__xx_x__x_x___xxxx host)
        {
            _host = host;

            // The taller 310 height is used when this static flag is true, otherwise 270; the
            // width stays 260 in both cases.
            HeightRequest = WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x ? 310 : 270;

            WidthRequest = 260;

            // Each text entry gets the same 28-unit height and fills the form width; only the
            // placeholder text differs.
            _firstNameEntry = new ___xxxxx_x__x__x__xx__x_
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÙÍÊÞÖ§é\u0082º»\u008A\u0084ß¾iu}aRBGT", "^Nt|A§;³")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };
            _lastNameEntry = new ___xxxxx_x__x__x__xx__x_
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÙÍÊÞÖ§é\u0082º»\u008A\u0084ß´atz[}NO", "")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };
            _emailEntry = new ___xxxxx_x__x__x__xx__x_
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÝÉÆÂÚÛí\u0086¾¿¶\u0088Ã±\u0096bc}", "Û`ãyßTÈ")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };
            _organizationEntry = new ___xxxxx_x__x__x__xx__x_
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "I ÁÖh\u009F")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };

            _passwordEntry = new _x__x___x_____x__x__xx__
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };
            _confirmPasswordEntry = new _x__x___x_____x__x__xx__
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "d¦Ôfõëc8È\u000B\u008E\u0092R\u0006K")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };

            _subscribeCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\"\u009D\u0081»H")))
            {
                // The subscribe box starts checked and the agreement box unchecked, so untouched
                // boxes send true and false to the registration call; the chained MarginTop =
                // MarginBottom = 3 sets both margins to 3.
                State = Xwt.CheckBoxState.On,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MarginTop = MarginBottom = 3
            };
            _agreeCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("*\u001C\u001Dïåö¶ÓÉÊÝÕì\u0080¾£»\u0097\u0089\u0080\u008EgmYyJ@M^x3)&8", "A\u0096<Z/j")))
            {
                State = Xwt.CheckBoxState.Off,
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MarginTop = MarginBottom = 3
            };

            var registerButton = new ______x_xx____x__x__xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("cGTP,-\u007F\u00140\u0001\u0004\u001AUÁûõöêÀíÐÙ®½¡¢", "j§]·")))
            {
                HeightRequest = 28,
                HorizontalPlacement = Xwt.WidgetPlacement.Fill,
            };
            // Mouse clicks reach RegisterAsync through OnRegisterClicked.
            registerButton.Clicked += OnRegisterClicked;

            var switchLink = new Xwt.LinkLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ú¬\u00AD¿µ\u0086Æ£\u0099\u009Alb=VNOFX", "Ý\u001Fc^<&ãíQ\u0093á")))
            {
                HeightRequest = 28,
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                MarginTop = 10,
            };
            // The link's navigate event is not used to open a URL; it calls the host's generic
            // method with __x__x_x__xxx___x_x_x_ and the same enum value used after a failed
            // registration.
            switchLink.NavigateToUrl += (sender, e) =>
            {
                host.__x_x___x_xx_x_x__xxxxx_<__x__x_x__xxx___x_x_x_>(___x_____x_xxx_xxxxx_xxx.____xxxxxx_xx_x_xx_xx);
            };

            // The false argument keeps each widget at its requested size instead of expanding, and
            // packing order is the top-to-bottom order on screen.
            PackStart(_firstNameEntry, false);
            PackStart(_lastNameEntry, false);
            PackStart(_emailEntry, false);
            PackStart(_organizationEntry, false);

            PackStart(_passwordEntry, false);
            PackStart(_confirmPasswordEntry, false);

            // Both checkboxes share one centered 28-unit row.
            var optionsBox = new Xwt.HBox
            {
                HeightRequest = 28,
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            optionsBox.PackStart(_subscribeCheckBox);
            optionsBox.PackStart(_agreeCheckBox);
            PackStart(optionsBox, false);

            PackStart(registerButton, false);
            PackStart(switchLink, false);

            _firstNameEntry.SetFocus();
            // Return in the confirm-password entry submits the form.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
            // When this flag is false, Return on the button is not handled and the link is taken
            // out of keyboard focus instead.
            if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
            {
                registerButton.KeyReleased += OnRegisterButtonKeyReleased;
            }
            else
            {
                switchLink.CanGetFocus = false;
            }
        }

        /// <summary>
        /// XORs each character with a mask built from the key, so applying it twice with the same
        /// key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the key's first four characters are read, and the cast to char wraps their sum
            // modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }

        /// <summary>
        /// async void matches the event-handler signature; each handler here only forwards to
        /// RegisterAsync.
        /// </summary>
        private async void OnRegisterClicked(object sender, EventArgs e)
        {
            await RegisterAsync();
        }

        /// <summary>
        /// Only Return triggers submission; every other key release is ignored.
        /// </summary>
        private async void OnConfirmPasswordKeyReleased(object sender, Xwt.KeyEventArgs e)
        {
            if (e.Key.Equals(Xwt.Key.Return))
            {
                await RegisterAsync();
            }
        }

        private async void OnRegisterButtonKeyReleased(object sender, Xwt.KeyEventArgs e)
        {
            if (e.Key.Equals(Xwt.Key.Return))
            {
                await RegisterAsync();
            }
        }

        private async Task RegisterAsync()
        {
            // On a validation failure nothing else happens here, because ValidateInput has already
            // written its message.
            if (ValidateInput())
            {
                // Clearing first keeps a message from an earlier attempt from lingering while the
                // request runs.
                _host._x___xxx_xx______xxx__xx = "";
                _host.__x_x___x_xx_x_x__xxxxx_<____xxxx_x___xxxx__x_>(___x_____x_xxx_xxxxx_xxx._x__xx_xx_x__xx_xx_xx_x_);

                // The fixed 1000 ms pause comes before the request is sent, so every submission
                // takes at least one second.
                await Task.Delay(1000);

                // Arguments go in the order email, password, first name, last name, organization,
                // then each checkbox as true only when its state is exactly On, then a fixed enum
                // value.
                var result = await _host._xx_xxx______xxxxxxx___x.__xxx_xx__xxx__xxxxxx_(_emailEntry.Text,
                    _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text,  _organizationEntry.Text, _subscribeCheckBox.State == Xwt.CheckBoxState.On,
                        _agreeCheckBox.State == Xwt.CheckBoxState.On, _xxxx__xxxxxxxx__x_xx_x._____xx_xx_xx__x__x__xxx);

                // The result decides which type the host's generic method receives next.
                if (result._x_x__xx_____x__x__x_x__())
                {
                    _host.__x_x___x_xx_x_x__xxxxx_<_xx______x_x_____xx___>(___x_____x_xxx_xxxxx_xxx._x__xx_xx_x__xx_xx_xx_x_);
                }
                else
                {
                    // FirstOrDefault gives null when Errors is empty, and ?? turns that into an
                    // empty string; only the first error is kept.
                    _host._x___xxx_xx______xxx__xx = result.Errors.FirstOrDefault() ?? "";
                    // On failure the host's generic method is called with this form's own type.
                    _host.__x_x___x_xx_x_x__xxxxx_<_xx______xxxxx_____xx_x_>(___x_____x_xxx_xxxxx_xxx.____xxxxxx_xx_x_xx_xx);
                }
            }
        }

        /// <summary>
        /// Returns true only when every check passes; the first failing check writes its localized
        /// message and returns false, so only one message is set per attempt.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("DnoysD\u0004}WX/#z\u0016\u000B\u001A\u0003\u001E\u0010âÊúèÒÜá×Ð¡", "\u0085\u0004ûzëFÄ"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "TÈ6çá"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÎøùóÉÊ\u009A÷\u00AD®¹¹ð¨\u0085\u0080\u0089kgwRsDE_", "\u009D\u0008øëbz±zìÈ.ª"));
                return false;
            }

            // The static format check runs only after the blank check, so it never receives a
            // blank address.
            if (!WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx_xxx_x_x___xxx__xxx(_emailEntry.Text))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0003'40\u000C\r_4\u0010áäúµëÇÆÖÒ¬¨\u0096·\u0080\u0081\u0083", "O\u0008!ÎÇ\u0005YW7"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_organizationEntry.Text))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÞÈÉÃÙÚê\u0087½¾\u0089\u0089À¸\u0095wx{wGr]PN-+<=", "Í\u009D¶xEr´I¤ß/'\u0095"));
                return false;
            }

            // IsNullOrWhiteSpace runs first so Length is read only on a usable value; at least 8
            // characters are required, so "abcd1234" passes, "abcd123" fails, and eight spaces
            // fail the first test.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_xxxx__x____xx__xxx|x€rp€z—¦‚€œš¢ª|¤˜‰¨kCZX:alkWc]_dy", "\u0089-ÃO_´\rDüQúÌó²Ã"));
                return false;
            }

            // string.Equals is an ordinal, case-sensitive comparison, so "Secret12" against
            // "secret12" counts as a mismatch.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _host._x___xxx_xx______xxx__xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_xx___xxx_x___xx_x_x|x€rp€z—¦‚€œš¢ªœŒwƒznohbl\u0081K", "LK[e¬âU"));
                return false;
            }

            return true;
        }
    }
}
