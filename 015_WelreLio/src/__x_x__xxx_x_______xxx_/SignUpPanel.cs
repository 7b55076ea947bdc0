/*
 * A sign-up form in a fixed-width vertical box with six text entries, two checkboxes side by side,
 * a button and a link back to the controller's generic method. Clicking the button or pressing
 * Return in the confirm-password entry runs SubmitAsync. On Mac, pressing Return on the focused
 * button also runs it. SubmitAsync first runs Validate, which checks the fields in a fixed order
 * and stores one translated message in the controller's ____xxxxx_xx__x__xxxx__x string at the
 * first failure. Only after validation passes does it clear that string, call the generic method,
 * wait a second and await the controller's request with all field values. The result then decides
 * which type the generic method is called with next. Every label is produced by Translator.GetText
 * on output from the same XOR routine as the other panel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class SignUpPanel : VBox
    {
        private readonly _x__xx__x_xxx_xx_xx_x _controller;
        private readonly TextEntry _firstNameEntry;
        private readonly TextEntry _lastNameEntry;
        private readonly TextEntry _emailEntry;
        private readonly TextEntry _additionalEntry;
        private readonly PasswordEntry _passwordEntry;
        private readonly PasswordEntry _confirmPasswordEntry;
        private readonly CheckBox _firstOptionCheckBox;
        private readonly CheckBox _secondOptionCheckBox;

        public SignUpPanel(_x__xx__x_xxx_xx_xx_x controller)
        {
            _controller = controller;
            // Windows gets 40 extra pixels of height (310 instead of 270); the width is the same
            // on every platform.
            HeightRequest = global::WelreLio.Common.PlatformInfo.IsWindows ? 310: 270;
            WidthRequest = 260;

            _firstNameEntry = new _xx_xx____x__xxxx_x__ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "Y6Î{P\u0092\r1Íp8"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _lastNameEntry = new _xx_xx____x__xxxx_x__ {HeightRequest=28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("I}zNFW\u0019r*+:4O$\u000E\u0005\tÊêÿü", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill};
            _emailEntry = new _xx_xx____x__xxxx_x__ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\t=:\u000E\u0006\u0017Y2êëúô\u008FíÂ×Ô¨", "\r\"ë2*½ñ\r¾}-;Þ¸q6"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _additionalEntry = new _xx_xx____x__xxxx_x__ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "`¨ã\u0006\"\"\u0013â"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _passwordEntry = new ___x_xx________x_x_x__x_ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _confirmPasswordEntry = new ___x_xx________x_x_x__x_ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("EanzrC\u0005~V'. {\u001F\u000C\u0004\u0017\u0011\rëÝõèÑÞßÅÚ", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            // The first checkbox starts checked and the second unchecked, so a user who touches
            // neither sends true and false.
            _firstOptionCheckBox = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "Æû·ê1°ì\u0017="), 0, false)) { State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };
            _secondOptionCheckBox = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "í 3\u001FÑ"), 0, false)) { State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };

            var signUpButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("?ëèüøù\u008BàÜÝ¨¦á\u0095¯\u0081\u008A\u0086\u009C@klyhJ_", "æ,[\rC\u008F\u000Eß4"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            signUpButton.Clicked += OnSignUpClicked;

            var loginLink = new LinkLabel(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            // Same target as the other panel's link: the generic method with the same type and
            // value.
            loginLink.NavigateToUrl += (sender, e) => { controller.__xx_xx_x_xx_xxxx_x__xx<_xxx__xx_x__x_x_xxx___>(__x_xxxx__xx_xx__x_x.___x_xx____x__xxxxxx____); };

            PackStart(_firstNameEntry, false);
            PackStart(_lastNameEntry, false);
            PackStart(_emailEntry, false);
            PackStart(_additionalEntry, false);
            PackStart(_passwordEntry, false);
            PackStart(_confirmPasswordEntry, false);
            // The checkboxes share one centered row, so they take a single line of the form's
            // fixed height.
            var optionsBox = new HBox {HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center};
            optionsBox.PackStart(_firstOptionCheckBox);
            optionsBox.PackStart(_secondOptionCheckBox);
            PackStart(optionsBox, false);
            PackStart(signUpButton, false);
            PackStart(loginLink, false);
            
            _firstNameEntry.SetFocus();
            // Only Key.Return is matched here and in the button handler; numeric-pad Enter does
            // nothing, unlike the other panel's entry.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
            // Outside Mac the link is removed from keyboard focus, so tabbing moves between the
            // entries, checkboxes and button only.
            if (global::WelreLio.Common.PlatformInfo.IsMac)
                signUpButton.KeyReleased += OnSignUpButtonKeyReleased;
            else
                loginLink.CanGetFocus = false;
        }
        private async void OnSignUpClicked(object sender, EventArgs e) { await SubmitAsync(); }
        private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e) { if (e.Key.Equals(Key.Return)) { await SubmitAsync(); } }
        private async void OnSignUpButtonKeyReleased(object sender, KeyEventArgs e) { if (e.Key.Equals(Key.Return)) { await SubmitAsync(); } }

        private async Task SubmitAsync()
        {
            // When validation fails, nothing below runs; the message Validate stored stays in the
            // controller and the generic method is not called.
            if (Validate())
            {
                _controller.____xxxxx_xx__x__xxxx__x = "";
                _controller.__xx_xx_x_xx_xxxx_x__xx<_x_x_xx___xxxxxx__x_x__x>(__x_xxxx__xx_xx__x_x._x_xx_xx__xx____xxxxx_);
                await Task.Delay(1000);
                // Argument order is email, password, first name, last name, the additional entry,
                // the two checkbox states as booleans, then a fixed constant. Text values are
                // passed untrimmed, exactly as entered.
                var result = await _controller.__x_____xxx_xxx_x_xx__x._____xxx____x_x_xxx_xx_(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _additionalEntry.Text, _firstOptionCheckBox.State == CheckBoxState.On, _secondOptionCheckBox.State == CheckBoxState.On, _xxxxx_x_xx_xxx_xxxxxx._xxx_x___xxxxxx___x_xx__);
                if (result._x_x___xxxxx__xxxx___x__())
                {
                    _controller.__xx_xx_x_xx_xxxx_x__xx<_x_x__x_xxxx__xxxxxx_xxx>(__x_xxxx__xx_xx__x_x._x_xx_xx__xx____xxxxx_);
                }
                else
                {
                    // If Errors is empty, an empty string is stored instead of null. The generic
                    // method is then called with this panel's type.
                    _controller.____xxxxx_xx__x__xxxx__x = result.Errors.FirstOrDefault() ?? "";
                    _controller.__xx_xx_x_xx_xxxx_x__xx<SignUpPanel>(__x_xxxx__xx_xx__x_x.___x_xx____x__xxxxxx____);
                }
            }
        }

        /// <summary>
        /// Same character-wise XOR as in the other panel: the mask for index i is (sum of the key's
        /// first four chars + 7i) % 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) { chars[i] ^= (char)((seed + (i * 7)) % 255); }
            return new string(chars);
        }
        /// <summary>
        /// Checks run top to bottom and return at the first failure, so only one message is stored
        /// per attempt. For example, a form with a blank last name and a short password reports
        /// only the last-name problem.
        /// </summary>
        private bool Validate()
        {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("bDUW-.~\u001B1\u0002\u0005\u001DTÌáüåôÊÌôÐ²´º\u009B½\u008E\u008F", ""), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "íÎÁ6\u009Ak»Û\u00A0"), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "¢\u009DXÂ¼\u007F"), 0, false);
                return false;
            }
            // The format check is reached only for non-blank text, so blank input always gets the
            // earlier message rather than this one.
            if (!WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._____xx_xxx_xx_x_x__x_x(_emailEntry.Text))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_additionalEntry.Text))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("ÒôÅÇÝÞî\u008B¡²µ\u008DÄ¼\u0091stg{{vYTJQ' 1", "ì»(ÅEä"), 0, false);
                return false;
            }
            // The password must contain a non-whitespace character and have at least 8 characters.
            // For example, "abc1234" fails because it has 7 characters, and eight spaces fail the
            // whitespace test even though the length is enough.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "e\u0081z\u0010ÕA"), 0, false);
                return false;
            }
            // string.Equals(string) compares ordinally and case-sensitively, so "Secret12" and
            // "secret12" fail. A blank confirmation also fails here, because the password already
            // passed the non-blank check.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _controller.____xxxxx_xx__x__xxxx__x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "Õ^T§U\u0088jâÕlrð"), 0, false);
                return false;
            }
            return true;
        }
    }
}
