/*
 * A registration page in the account window collects first name, last name, email, an extra text
 * field, a password with confirmation and two option check boxes. A click on the sign-up button,
 * Return in the confirm-password field, or Return on the button where keyboard focus is supported
 * all call one async routine. That routine runs ValidateInput first, and ValidateInput writes its
 * own message to the shared controller when it fails. Only when every check passes does the
 * routine show a progress page and send all values to the account client. It then shows a
 * completion page, or goes back to a sign-up page with the first server error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Utilities;
using Xwt;
namespace WelreLio.AccountViews {
    public class SignUpView : VBox {
        public SignUpView(AccountWindowController controller) {
            _controller = controller;
            // The page height depends on the platform layout flag: 310 on tall layouts, 270
            // otherwise. The width stays fixed at 260.
            base.HeightRequest = (PlatformInfo.UseTallLayout ? 310 : 270);
            base.WidthRequest = 260.0;
            _firstNameEntry = new StyledTextEntry();
            _firstNameEntry.HeightRequest = 28.0;
            _firstNameEntry.PlaceholderText = Localization.GetText(Decrypt("", "x\u001Cep¾¯\u0095xu"), 0, false);
            _firstNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _lastNameEntry = new StyledTextEntry();
            _lastNameEntry.HeightRequest = 28.0;
            _lastNameEntry.PlaceholderText = Localization.GetText(Decrypt("½hicyz\ng]^))`\u0019=\u0010\u001E?\u0019\u0012ã", ""), 0, false);
            _lastNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _emailEntry = new StyledTextEntry();
            _emailEntry.HeightRequest = 28.0;
            _emailEntry.PlaceholderText = Localization.GetText(Decrypt("QuBF^_\u0011\n\"32\u000CG5\u001A\u001Fìà", "¼Cç-\u0085¶.áOÝ\rÊ"), 0, false);
            _emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _extraInfoEntry = new StyledTextEntry();
            _extraInfoEntry.HeightRequest = 28.0;
            _extraInfoEntry.PlaceholderText = Localization.GetText(Decrypt("", "WÅþC\u0096\u0085±õyiRk\u008C"), 0, false);
            _extraInfoEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _passwordEntry = new StyledPasswordEntry();
            _passwordEntry.HeightRequest = 28.0;
            _passwordEntry.PlaceholderText = Localization.GetText(Decrypt("", "c\u008A\u00ADÍVüSÅ¢"), 0, false);
            _passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _confirmPasswordEntry = new StyledPasswordEntry();
            _confirmPasswordEntry.HeightRequest = 28.0;
            _confirmPasswordEntry.PlaceholderText = Localization.GetText(Decrypt("", "4HJ\"%"), 0, false);
            _confirmPasswordEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // The primary option starts checked and the secondary one starts unchecked. Their
            // states are sent to the account client as two booleans when the form is submitted.
            _primaryOptionCheckBox = new StyledCheckBox(Localization.GetText(Decrypt("ÍùöòÊË\u009Dö®¯¦¸óª\u008E\u0085\u008Amm{bxV", ""), 0, false)) {
                State = CheckBoxState.On,
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = MarginBottom = 3.0
            };
            _secondaryOptionCheckBox = new StyledCheckBox(Localization.GetText(Decrypt("", "\u0094\u0082xá×"), 0, false)) {
                State = CheckBoxState.Off,
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = MarginBottom = 3.0
            };
            Button signUpButton = new StyledButton(Localization.GetText(Decrypt("ðÒ£¥¿°ð©\u0083\u0094\u0093l'Se{DXV{\"+ #3\u0010", ""), 0, false));
            signUpButton.HeightRequest = 28.0;
            signUpButton.HorizontalPlacement = WidgetPlacement.Fill;
            signUpButton.Clicked += OnSignUpClicked;
            LinkLabel signInLink = new LinkLabel(Localization.GetText(Decrypt("", "¾@v3»êÆ\u0019Ü"), 0, false));
            signInLink.HeightRequest = 28.0;
            signInLink.HorizontalPlacement = WidgetPlacement.Center;
            signInLink.MarginTop = 10.0;
            signInLink.NavigateToUrl += delegate (object sender, NavigateToUrlEventArgs e) {
                controller.ShowPage<SignInView>(PageTransition.Back);
            };
            PackStart(_firstNameEntry, false);
            PackStart(_lastNameEntry, false);
            PackStart(_emailEntry, false);
            PackStart(_extraInfoEntry, false);
            PackStart(_passwordEntry, false);
            PackStart(_confirmPasswordEntry, false);
            // The two check boxes sit side by side in a centered horizontal box between the
            // password fields and the button.
            HBox optionsBox = new HBox {
                HeightRequest = 28.0,
                HorizontalPlacement = WidgetPlacement.Center
            };
            optionsBox.PackStart(_primaryOptionCheckBox);
            optionsBox.PackStart(_secondaryOptionCheckBox);
            PackStart(optionsBox, false);
            PackStart(signUpButton, false);
            PackStart(signInLink, false);
            _firstNameEntry.SetFocus();
            // Only Key.Return submits here. Keypad Enter is not checked, unlike on the
            // forgot-password page.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
            // The early return means the link's CanGetFocus is turned off only on platforms
            // without keyboard focus support.
            if (PlatformInfo.SupportsKeyboardFocus) {
                signUpButton.KeyReleased += OnSignUpButtonKeyReleased;
                return;
            }
            signInLink.CanGetFocus = false;
        }

        private async void OnSignUpClicked(object sender, EventArgs e) {
            await SignUpAsync();
        }

        private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) {
                await SignUpAsync();
            }
        }

        private async void OnSignUpButtonKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return)) {
                await SignUpAsync();
            }
        }

        /// <summary>
        /// When validation fails, nothing else happens: the page stays where it is and shows the
        /// message ValidateInput stored.
        /// </summary>
        private async Task SignUpAsync() {
            if (ValidateInput()) {
                _controller.ErrorMessage = "";
                _controller.ShowPage<ProgressView>(PageTransition.Forward);
                // The one-second delay keeps the progress page up for at least that long before
                // the request is sent.
                await Task.Delay(1000);
                // The argument order is email, password, first name, last name, the extra field,
                // the primary and secondary option flags, and a fixed Desktop source.
                AccountApi.SignUpResult result = await _controller.AccountClient.SignUpAsync(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _extraInfoEntry.Text, _primaryOptionCheckBox.State == CheckBoxState.On, _secondaryOptionCheckBox.State == CheckBoxState.On, SignUpSource.Desktop);
                if (result.IsSuccess()) {
                    _controller.ShowPage<CompletedView>(PageTransition.Forward);
                    return;
                }
                // Only the first server error is shown; an empty error list gives an empty
                // message.
                _controller.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
                _controller.ShowPage<SignUpView>(PageTransition.Back);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure. When several fields are
        /// wrong, only the earliest problem is reported, and each check stores its own localized
        /// message on the controller.
        /// </summary>
        private bool ValidateInput() {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("¾kh|xy\u000B`\\](&a\u001B4\u0017\u0018\u001B\u0017çÁççï×äÐÕÚ", ""), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("", ""), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_emailEntry.Text)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("ãÇÔÐ¬\u00ADÿ\u0094°\u0081\u0084\u009AÕNcbkvHJqV# <", ""), 0, false);
                return false;
            }
            // The email format is checked only after the blank check, so an empty field gets the
            // "missing" message rather than the "invalid" one.
            if (!Validation.IsValidEmail(_emailEntry.Text)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("pR#%?0p)\u0003\u0014\u0013ï¦ÆøëÅÇÛÝ\u0085ª¯¼°", "è<¼Rù6\u009E"), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_extraInfoEntry.Text)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("ïÛØ¬¨©û\u0090\u008C\u008D\u0098\u0096.JgfoJDVmL#?::\u000F\u000C", "É?ìµ\u0086"), 0, false);
                return false;
            }
            // The length is counted on the raw password, spaces included. For example, "  abc   "
            // is not whitespace-only and is 8 characters long, so it passes.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("«\u009F\u009Cict4mGH_Sj\u0002</\u0001\u000B\u0007\u0011,âùâïðÔÉ", ">\u0088;í"), 0, false);
                return false;
            }
            // string.Equals(string) compares ordinally, so the two passwords must match exactly,
            // including letter case and spaces.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password)) {
                _controller.ErrorMessage = Localization.GetText(Decrypt("", "±\u009E\u0004ÓñqÚ|.îhèÓ¥"), 0, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums the first four key characters into one seed, then XORs each character with (seed +
        /// 7·index) mod 255. For example, with seed 100 the character at index 2 is XORed with 114,
        /// and applying the routine a second time restores the input.
        /// </summary>
        private static string Decrypt(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (c + i * 7) % 'ÿ');
            }
            return new string(array);
        }

        private readonly AccountWindowController _controller;

        private readonly TextEntry _firstNameEntry;

        private readonly TextEntry _lastNameEntry;

        private readonly TextEntry _emailEntry;

        private readonly TextEntry _extraInfoEntry;

        /// <summary>
        /// The password fields are read through their Password property rather than Text.
        /// </summary>
        private readonly PasswordEntry _passwordEntry;

        private readonly PasswordEntry _confirmPasswordEntry;

        /// <summary>
        /// The state of each check box is turned into a boolean only when the form is submitted;
        /// nothing is read from them earlier.
        /// </summary>
        private readonly CheckBox _primaryOptionCheckBox;

        private readonly CheckBox _secondaryOptionCheckBox;
    }
}
