/*
 * Builds the account-registration panel of the welcome page. It has six text or password fields,
 * newsletter and agreement checkboxes, a register button and a link back to the start view.
 * Clicking the button or pressing Return in the confirm-password field (and, on Windows, on the
 * focused button) runs RegisterAsync. RegisterAsync first runs ValidateInput, which stops at the
 * first failing field and reports it through the page's ErrorMessage. Only input that passes is
 * sent to AccountService.RegisterAsync. The result then leads to ConfirmationView or back to
 * RegisterView. All label and error texts come from DecodeString followed by Localizer.Translate.
 */
using WelreLio.Shared;
using Xwt;

namespace WelreLio.Welcome
{
    public class RegisterView : VBox
    {
        /// <summary>
        /// Used by the handlers to switch views, set ErrorMessage and reach AccountService.
        /// </summary>
        private readonly WelcomePage _page;
        private readonly TextEntry _firstNameEntry;
        private readonly TextEntry _lastNameEntry;
        private readonly TextEntry _emailEntry;
        private readonly TextEntry _organizationEntry;
        /// <summary>
        /// The password fields are read through Password rather than Text, both in validation and
        /// when registering.
        /// </summary>
        private readonly PasswordEntry _passwordEntry;
        private readonly PasswordEntry _confirmPasswordEntry;
        private readonly CheckBox _newsletterCheckBox;
        private readonly CheckBox _agreementCheckBox;

        public RegisterView(WelcomePage page)
        {
            _page = page;

            // The panel is made 40 units taller on macOS than on other platforms.
            HeightRequest = SystemInfo.IsMacOS ? 310 : 270;
            WidthRequest = 260;

            _firstNameEntry = new StyledTextEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("o[X,(){\u0010\u000C\r\u0018\u0016QÊìçïìÈÝÒ", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _lastNameEntry = new StyledTextEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("o[X,(){\u0010\u000C\r\u0018\u0016QÊìçïìÈÝÒ", "'\u001CsB^\u0091§TxhyXÛ"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _emailEntry = new StyledTextEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("¼ifbz{\rf^_V(c\u00116\u0003\0\u001C", "'\u001CsB^\u0091§TxhyXÛ"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _organizationEntry = new StyledTextEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("ãÇÔÐ¬\u00ADÿ\u0094°\u0081\u0084\u009AÕ@e\u007F~vT@dZ1:'8,\u0001", "3h.±I9\u0089+"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _passwordEntry = new StyledPasswordEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("¶\u0090`d`q3hDUP.i\u001E4/\u0010\u001D\u001E\n\u001B", "\u0013ê\u0005ïý"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            _confirmPasswordEntry = new StyledPasswordEntry { HeightRequest = 28, PlaceholderText = Localizer.Translate(DecodeString("ãÇÔÐ¬\u00ADÿ\u0094°\u0081\u0084\u009AÕ@e\u007F~vT@dZ1:'8,\u0001", "ë\u0013ø¯:-\u0016ã"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            // The newsletter box starts checked and the agreement box starts unchecked. The
            // chained assignment sets both MarginTop and MarginBottom to 3.
            _newsletterCheckBox = new StyledCheckBox(Localizer.Translate(DecodeString("\u0083§´°\u008C\u008Dß´o`g{2mOFKS#9 >\u0010", "2ôo1\u0085µbsC"), 0, false)) { State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };
            _agreementCheckBox = new StyledCheckBox(Localizer.Translate(DecodeString("ÏûøÌÈÉ\u009Bð¬\u00AD¸¶ñ¯\u0083\u0080\u009EqoblzBdZo'(=\u0015,\u0004\u0005\u001D", "ím4»ª\u0019Ñ"), 0, false)) { State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };

            var button = new StyledButton(Localizer.Translate(DecodeString("\u0080¢³µ\u008F\u0080À¹\u0093cb|7cUKTH&\u000B2;0\u0013\u0003\0", "ÒÍÎã¾\u0098Ì"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            button.Clicked += OnRegisterClicked;

            LinkLabel link = new LinkLabel(Localizer.Translate(DecodeString(")\u001D\u001Aîæ÷¹ÒÊËÚÔï\u0084\u00A0±´\u008A", ".4¦dÓo\u00161;\u0011ê²è"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            link.NavigateToUrl += (sender, e) =>
            {
                page.ShowView<StartView>(ViewTransition.Back);
            };

            PackStart(_firstNameEntry);
            PackStart(_lastNameEntry);
            PackStart(_emailEntry);
            PackStart(_organizationEntry);
            PackStart(_passwordEntry);
            PackStart(_confirmPasswordEntry);

            // Both checkboxes share one centred row instead of taking a row each.
            var checkBoxRow = new HBox { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center };
            checkBoxRow.PackStart(_newsletterCheckBox);
            checkBoxRow.PackStart(_agreementCheckBox);

            PackStart(checkBoxRow);
            PackStart(button);
            PackStart(link);

            _firstNameEntry.SetFocus();
            // Only Key.Return is handled here; NumPadEnter does not submit this form.
            _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
            if (SystemInfo.IsWindows)
            {
                button.KeyReleased += OnRegisterButtonKeyReleased;
            }
            else
            {
                // On platforms other than Windows the link is removed from keyboard focus, so
                // tabbing moves only through the fields and the button.
                link.CanGetFocus = false;
            }
        }

        /// <summary>
        /// Async void is required by the event signature, so errors from RegisterAsync are not
        /// returned to any caller.
        /// </summary>
        private async void OnRegisterClicked(object sender, System.EventArgs e)
        {
            await RegisterAsync();
        }

        private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                await RegisterAsync();
            }
        }

        private async void OnRegisterButtonKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                await RegisterAsync();
            }
        }

        /// <summary>
        /// When validation fails, nothing else happens: the view stays as it is, and the message
        /// set by ValidateInput is the only feedback.
        /// </summary>
        private async System.Threading.Tasks.Task RegisterAsync()
        {
            if (ValidateInput())
            {
                _page.ErrorMessage = "";
                _page.ShowView<ProgressView>(ViewTransition.Forward);

                // The fixed one-second pause keeps ProgressView visible for at least that long
                // before the request.
                await System.Threading.Tasks.Task.Delay(1000);

                // The checkbox states are turned into booleans. ClientInfo.SourceId is sent with
                // the user's data.
                var result = await _page.AccountService.RegisterAsync(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _organizationEntry.Text, _newsletterCheckBox.State == CheckBoxState.On, _agreementCheckBox.State == CheckBoxState.On, ClientInfo.SourceId);

                if (result.IsSuccess())
                {
                    _page.ShowView<ConfirmationView>(ViewTransition.Forward);
                }
                else
                {
                    // An empty error list gives null from FirstOrDefault, which ?? replaces with
                    // an empty message.
                    _page.ErrorMessage = System.Linq.Enumerable.FirstOrDefault(result.Errors) ?? "";
                    _page.ShowView<RegisterView>(ViewTransition.Back);
                }
            }
        }

        /// <summary>
        /// Checks the fields in form order and returns at the first failure, so only one message is
        /// shown at a time. For example, if the first name is blank and the email is malformed,
        /// only the first-name message appears.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("dNOYS$d\u001D78\u000F\u0003Z6ëúãþðÂêÚÈ²¼\u0081·°\u0081", "$É[Öäï²\r\u0019\t¥¤"), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("~()#9:J'\u001D\u001Eéé\u00A0ØõÐÙØÖØ\u008A¬§¯¬\u0088\u009D\u0092", "1=]nO¥å\u008E²\u001FI"), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("µ\u0091akar2oEVQQh\0=(\u0011\0\u001E\u0010;èíúö", "ékµæ\u0011pì"), 0, false);
                return false;
            }
            // This runs only after the blank check above, so IsValid is never called with an empty
            // or whitespace-only email.
            if (!Utilities.EmailValidator.IsValid(_emailEntry.Text))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("È©Î×ÓÖÇ¼\u009A¼«¶ÌÍ\u0093\u0094Á\u0092§¯¬\u0088\u009D\u0092", "\u0004%fá_<ç\u0096¥"), 0, false);
                return false;
            }
            if (string.IsNullOrWhiteSpace(_organizationEntry.Text))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("dNOYS$d\u001D78\u000F\u0003Z6ëúãþðÂùÀß³¦®»¸", "\u0008\rë\u001F¨7´"), 0, false);
                return false;
            }
            // A whitespace-only password fails whatever its length. Otherwise 7 characters fail
            // and 8 pass; spaces count towards the length.
            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("ÎøùóÉÊ\u009A÷\u00AD®¹¹ð¬\u0082\u0085\u009Bn`tG\u007FV_DU3,", "Z`K\u0084\u008A]Ñ"), 0, false);
                return false;
            }
            // string.Equals is an ordinal, case-sensitive comparison, so "Secret12" and "secret12"
            // count as different.
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _page.ErrorMessage = Localizer.Translate(DecodeString("r\u0012g%u1A³)\u009A\u009D\u001D9¾³@laXbrMypynavkVdv|Z+!1\u0007", "7\u0093N\u008E³{êÐùq \u009BÀSó"), 0, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the first four key characters into one char and XORs each character of value with
        /// (sum + 7·i) % 255. The % is applied before the XOR. For example, a sum of 250 gives 250
        /// at position 0 and 2 at position 1. Running the method again with the same key gives back
        /// the original input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var temp = (char)((key[0] + key[1] + key[2] + key[3]));
            var charArray = value.ToCharArray();
            for (var i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (temp + i * 7) % 255);
            }
            return new string(charArray);
        }
    }
}
