/*
 * A one-field page in the account window asks the account service to send a password reset for the
 * email that was typed in. A click on the send button, Return or keypad Enter in the email field,
 * or the same keys on the button where the platform supports keyboard focus all lead to one async
 * request routine. That routine shows a progress page through the shared controller and calls the
 * account client. It then moves on to a completion page, or goes back to a page of this type with
 * the first server error stored on the controller. A link returns to the sign-in page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Utilities;
using Xwt;
namespace WelreLio.AccountViews {
    public sealed class ForgotPasswordView : VBox {
        public ForgotPasswordView(AccountWindowController controller) {
            _controller = controller;
            base.HeightRequest = 110.0;
            base.WidthRequest = 260.0;
            _emailEntry = new StyledTextEntry();
            _emailEntry.HeightRequest = 28.0;
            // The placeholder, button and link texts are decoded by Decrypt and then passed
            // through Localization.Translate before they are shown.
            _emailEntry.PlaceholderText = Localization.Translate(Decrypt("(\u001A\u001Bíçè¸ÑËÌÛ×î\u0092½°®\u008D\u008B\u009C\u009DOuKx}JF", ""), 0, false);
            _emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _emailEntry.KeyReleased += OnEmailKeyReleased;
            Button sendButton = new StyledButton(Localization.Translate(Decrypt(">èéãùú\u008AçÝÞ©©à\u0086¹\u008D\u008E´\u0095anb", ""), 0, false));
            sendButton.HeightRequest = 28.0;
            sendButton.HorizontalPlacement = WidgetPlacement.Fill;
            sendButton.Clicked += OnSendClicked;
            LinkLabel signInLink = new LinkLabel(Localization.Translate(Decrypt("\u00173\0\u0004\0\u0011SÈäõðÎ\u0089âÚÛª¤", "P\u0006Ê2`ª\u0018Ì·ðgh"), 0, false));
            signInLink.HorizontalPlacement = WidgetPlacement.Center;
            signInLink.MarginTop = 10.0;
            signInLink.NavigateToUrl += delegate (object sender, NavigateToUrlEventArgs e) {
                controller.ShowPage<SignInView>(PageTransition.Back);
            };
            PackStart(_emailEntry, false);
            PackStart(sendButton, false);
            PackStart(signInLink, true);
            _emailEntry.SetFocus();
            // The button's key handler is attached only when the platform reports keyboard focus
            // support; elsewhere only a click on the button sends the request.
            if (PlatformInfo.SupportsKeyboardFocus) {
                sendButton.KeyReleased += OnSendButtonKeyReleased;
            }
        }

        private async void OnSendClicked(object sender, EventArgs e) {
            await RequestResetAsync();
        }

        private async void OnEmailKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                await RequestResetAsync();
            }
        }

        private async void OnSendButtonKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                await RequestResetAsync();
            }
        }

        private async Task RequestResetAsync() {
            // The error is cleared first, so a message from an earlier failed attempt does not
            // remain when this attempt succeeds.
            _controller.ErrorMessage = "";
            _controller.ShowPage<ProgressView>(PageTransition.Forward);
            // A fixed one-second wait comes before the request, so the progress page stays visible
            // for at least that long.
            await Task.Delay(1000);
            AccountApi.PasswordResetResult result = await _controller.AccountClient.RequestPasswordResetAsync(_emailEntry.Text);
            if (result.IsSuccess()) {
                _controller.ShowPage<CompletedView>(PageTransition.Forward);
                return;
            }
            // Only the first error is kept; an empty error list leaves an empty message.
            _controller.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
            _controller.ShowPage<ForgotPasswordView>(PageTransition.Back);
        }

        /// <summary>
        /// Sums the first four key characters into one seed, then XORs each character with (seed +
        /// 7·index) mod 255. For example, with seed 100 the character at index 2 is XORed with 114.
        /// Because XOR undoes itself, the same routine both encodes and decodes.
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

        private readonly TextEntry _emailEntry;
    }
}
