/*
 * Builds two pages of the account dialog that collect form input and send it to the dialog's API
 * client: a registration form with six text fields and two option checkboxes, and a password-reset
 * form with a single email field. Each page keeps its owning AccountDialog, which it uses to set
 * the status message, switch pages and reach the API. Both submit paths follow the same sequence:
 * clear the status, show the busy page, wait one second, await the API call, then move forward to
 * the confirmation page or go back to the form with the first error. Every label, placeholder and
 * validation message is produced by running a scrambled literal through the page's private
 * DecodeText and then Localization.GetText.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common.Api;
using static WelreLio.___xx_xxx_________xx_x__.Localization;
using WelreLio.Common;

namespace WelreLio.AccountViews
{
    /// <summary>
    /// Registration form laid out as a vertical stack; it submits only after ValidateInput passes.
    /// </summary>
    public class SignUpPage : VBox
    {
        /// <summary>
        /// The owning dialog is the only route to page switching, the status line and ApiClient.
        /// </summary>
        private readonly AccountDialog dialog;
        /// <summary>
        /// Field initializers call the static DecodeText, so they run before the constructor body
        /// without needing an instance.
        /// </summary>
        private readonly TextEntry firstNameEntry = new StyledTextEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("", "\u0011\u0019Ei@\u000B"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        private readonly TextEntry lastNameEntry = new StyledTextEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("", "\u001B\u0083Ö`Â"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        private readonly TextEntry emailEntry = new StyledTextEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("´\u009E\u009Fjbs5nFW^Pk\t>;\u0008\u0004", "7\r£\t\u0092Ü\u001B{\u0099³7"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        private readonly TextEntry userNameEntry = new StyledTextEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("ÔþÿÉÃÔ\u0094\u008D§¨¿³Ê¾\u0081\u009Csfn{x", "\u007F(\tßÖ_Û\u0096Uù¶"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        private readonly PasswordEntry passwordEntry = new StyledPasswordEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("cGTP,-\u007F\u00140\u0001\u0004\u001AUÒèãäéÊÞ×", "«&B\u0013ïâË"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        private readonly PasswordEntry confirmPasswordEntry = new StyledPasswordEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("?6X@p9<Ê¼Æ·¼º­«¬®¿ÐýÑ¾ÒãÙéÎÖÐ", "ª®$d\u0018^Î"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        /// <summary>
        /// Assigned in the constructor rather than inline; both are read in SubmitAsync as
        /// booleans.
        /// </summary>
        private readonly CheckBox primaryOptionCheckBox;
        private readonly CheckBox secondaryOptionCheckBox;
        public SignUpPage(AccountDialog owner)
        {
            dialog = owner;
            // Large-layout platforms get an extra 40 units of height, 310 instead of 270.
            HeightRequest = Platform.UsesLargeLayout ? 310 : 270;
            WidthRequest = 260;
            // The first option starts checked and the second unchecked, so a user who changes
            // neither sends true and false.
            primaryOptionCheckBox = new StyledCheckBox(GetText(DecodeText("\u0007#040\u0001C8\u0014åàþ¹ÐÀÛÀÖ¤¼»³¯", "FîKÂÅæDT}~\r"), 0, false)) { State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };
            secondaryOptionCheckBox = new StyledCheckBox(GetText(DecodeText("ðÒ£¥¿°ð©\u0083\u0094\u0093l'Yyj@^VI5-+\u001F30\u000E\u0013\u0014Âõïüò", "_C^?+Ë\u0098¤y3."), 0, false)) { State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3 };
            Button signUpButton = new StyledButton(GetText(DecodeText("ðÀé´·Åýî¸¹²Çº§Åï÷ºÊºé¥¢¤½æûÙÍÔÑ", "ðÜÖÉÚÛÏ\u009C\u0084ËàÆÈ018=57"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            signUpButton.Clicked += async (sender, e) =>
            {
                await SubmitAsync();
            };
            // Return in the last field submits the form, so the user does not have to reach the
            // button.
            confirmPasswordEntry.KeyReleased += async (sender, e) =>
            {
                if (e.Key.Equals(Key.Return))
                {
                    await SubmitAsync();
                }
            };
            LinkLabel signInLink = new LinkLabel(GetText(DecodeText("]IFBZ[m\u0006>?6\u0008C8\u0014åàþ", "!\u0095ítr!,"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            // Going back to sign-in discards nothing here; the typed values stay in this page's
            // fields.
            signInLink.NavigateToUrl += (sender, e) =>
            {
                owner.ShowPage<SignInPage>(Transition.Back);
            };
            // Pack order sets the visual order from top to bottom, and false keeps each row from
            // expanding.
            PackStart(firstNameEntry, false);
            PackStart(lastNameEntry, false);
            PackStart(emailEntry, false);
            PackStart(userNameEntry, false);
            PackStart(passwordEntry, false);
            PackStart(confirmPasswordEntry, false);

            // Both checkboxes share one centered row.
            HBox optionsBox = new HBox() { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center };
            optionsBox.PackStart(primaryOptionCheckBox);
            optionsBox.PackStart(secondaryOptionCheckBox);
            PackStart(optionsBox, false);

            PackStart(signUpButton, false);
            PackStart(signInLink, false);

            // The first field has focus when the page opens.
            firstNameEntry.SetFocus();

            // The button reacts to Return only where the platform supports keyboard buttons;
            // elsewhere the link is taken out of the focus chain instead.
            if (Platform.SupportsKeyboardButtons) signUpButton.KeyReleased += async (sender, e) =>
            {
                if (e.Key.Equals(Key.Return))
                {
                    await SubmitAsync();
                }
            };
            else
            {
                signInLink.CanGetFocus = false;
            }
        }

        private static string DecodeText(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters. Keys that share those four characters produce the same output.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Character i is XORed with (seed + 7i) mod 255; for example, seed 100 at i = 2
                // gives a mask of 114. Because XOR undoes itself, applying the same key again
                // restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Called from the button and from Return key handlers; each trigger starts its own call.
        /// </summary>
        private async Task SubmitAsync()
        {
            // Invalid input leaves the form in place with the message that ValidateInput set.
            if (ValidateInput())
            {
                // Clears any earlier error before the busy page shows.
                dialog.StatusMessage = "";
                dialog.ShowPage<BusyPage>(Transition.Forward);
                // Holds the busy page for at least one second before the request starts.
                await Task.Delay(1000);
                // The checkbox states become plain booleans; ClientInfo.Identifier is sent with
                // the form data.
                SignUpResult user = await dialog.ApiClient.SignUpAsync(emailEntry.Text, passwordEntry.Password, firstNameEntry.Text, lastNameEntry.Text, userNameEntry.Text, primaryOptionCheckBox.State == CheckBoxState.On, secondaryOptionCheckBox.State == CheckBoxState.On, ClientInfo.Identifier);
                if (user.IsSuccess()) dialog.ShowPage<ConfirmationPage>(Transition.Forward);
                else
                {
                    // Only the first server error is shown; an empty error list gives an empty
                    // status.
                    dialog.StatusMessage = user.Errors.FirstOrDefault() ?? "";
                    dialog.ShowPage<SignUpPage>(Transition.Back);
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which sets the status message
        /// and returns false, so the user sees one problem at a time.
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(firstNameEntry.Text) == true)
            {
                dialog.StatusMessage = GetText(DecodeText("+\u001F\u001Cèäõ·ìÈÉÜÒí\u0087¸«¬\u008F\u0083\u0093½jxblQG@Q", "äýÇß÷±Õº\u007F"), 0, false); return false;
            }
            else
            if (string.IsNullOrWhiteSpace(lastNameEntry.Text) == true)
            {
                dialog.StatusMessage = GetText(DecodeText("ÿ«¨¼¸¹Ë\u00A0\u009C\u009Dkg>ZwV_ZT&\u0004.%)*\n\u001F\u001C", "¹ÅÅ£Å£É¼Æ\u0084"), 0, false); return false;
            }
            else
            if (string.IsNullOrWhiteSpace(emailEntry.Text) == true)
            {
                dialog.StatusMessage = GetText(DecodeText("\u007F¤\u0081£´[~±úàãßÚõÿúçãîöÞ«¿¿Ô}~D", "l\u0007'I\u00176mâ"), 0, false); return false;
            }
            else
            if (Validation.EmailValidator.IsValid(emailEntry.Text) == false)
            {
                dialog.StatusMessage = GetText(DecodeText("Ë¯¡ù®ÖÝybÔ§¢«ÔòQ\u0012.0W¡Â\u0093ó¦íÝ", "§\u001CZ<zÙ¤-\u000B"), 0, false); return false;
            }
            else
            if (string.IsNullOrWhiteSpace(userNameEntry.Text) == true)
            {
                dialog.StatusMessage = GetText(DecodeText("\\vGA[\\l\u0005?07\u000BB>\u0013òûæøúñØ×Ë®¦£°", "\u009CµTq\u000Fç«á1"), 0, false); return false;
            }
            else
            if (string.IsNullOrWhiteSpace(passwordEntry.Password) == true || passwordEntry.Password.Length < 8)
            {
                // A password must be at least 8 characters and not all whitespace: 7 characters
                // fails, 8 spaces fails, 8 letters passes.
                dialog.StatusMessage = GetText(DecodeText("+\u001F\u001Cèäõ·ìÈÉÜÒí\u0083¿®¾\u008A\u0084\u0090«bybopTI", "KMÄ\u0012ä5áÐ×¨\n"), 0, false); return false;
            }
            else
            if (passwordEntry.Password.Equals(confirmPasswordEntry.Password) == false)
            {
                // The confirmation must match exactly; a difference only in letter case fails.
                dialog.StatusMessage = GetText(DecodeText("\u0006 1;1\u0002B?\u0015æáá¸ÍÅØÁÎ¯µª¦\u0098\u008C¤\u009E\u008CMfzvt", "jH\u0094ú\u001D\tÝ"), 0, false); return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Password-reset form: one email field that submits to RequestPasswordResetAsync.
    /// </summary>
    public sealed class ForgotPasswordPage : VBox
    {
        private readonly AccountDialog dialog;
        private readonly TextEntry emailEntry = new StyledTextEntry() { HeightRequest = 28, PlaceholderText = GetText(DecodeText("QuBF^_\u0011\n\"32\u000CG%\u0004\u001B÷âò÷ÄçÝóÐ¥¢¾", "æ?¤J\u00A0Ç\r"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
        public ForgotPasswordPage(AccountDialog owner)
        {
            dialog = owner;
            HeightRequest = 110;
            WidthRequest = 260;
            // Both Return and the numeric-keypad Enter submit from the email field.
            emailEntry.KeyReleased += async (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    await SubmitAsync();
                }
            };

            Button sendButton = new StyledButton(GetText(DecodeText("òÄºý¥¢\u0096iÏÏÝÐ", "Ku¼ï4rb!ë\u0087"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            sendButton.Clicked += async (sender, e) =>
            {
                await SubmitAsync();
            };

            LinkLabel signInLink = new LinkLabel(GetText(DecodeText("ÝÉÆÂÚÛí\u0086¾¿¶\u0088Ã¸\u0094dc\u007F", "¢èZ³£÷"), 0, false)) { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            signInLink.NavigateToUrl += (sender, e) =>
            {
                owner.ShowPage<SignInPage>(Transition.Back);
            };
            PackStart(emailEntry, false);
            PackStart(sendButton, false);
            // Unlike the other rows, the link is packed with expand set, so it takes up the
            // leftover height.
            PackStart(signInLink, true);
            emailEntry.SetFocus();
            // The keyboard handler on the button is added only where the platform supports
            // keyboard buttons.
            if (Platform.SupportsKeyboardButtons) sendButton.KeyReleased += async (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    await SubmitAsync();
                }
            };
        }

        /// <summary>
        /// Sends the email as typed, without local checks; any rejection comes back as the first
        /// server error.
        /// </summary>
        private async Task SubmitAsync()
        {
            dialog.StatusMessage = "";
            dialog.ShowPage<BusyPage>(Transition.Forward);
            // Same one-second pause as the sign-up path, before the request starts.
            await Task.Delay(1000);
            PasswordResetResult user = await dialog.ApiClient.RequestPasswordResetAsync(emailEntry.Text);
            if (user.IsSuccess()) dialog.ShowPage<ConfirmationPage>(Transition.Forward);
            else
            {
                // On failure the dialog returns to this form with the error shown.
                dialog.StatusMessage = user.Errors.FirstOrDefault() ?? "";
                dialog.ShowPage<ForgotPasswordPage>(Transition.Back);
            }
        }

        /// <summary>
        /// Same routine as SignUpPage.DecodeText, copied so that this class's field initializers
        /// can call it statically.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
