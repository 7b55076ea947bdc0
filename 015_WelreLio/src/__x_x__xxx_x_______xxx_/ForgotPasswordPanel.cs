/*
 * A fixed-size vertical panel with an email entry, a send button and a link, where clicking the
 * button or pressing Return or numeric-pad Enter in the entry runs the same submit sequence.
 * Submitting clears the controller's ____xxxxx_xx__x__xxxx__x string and calls the controller's
 * generic method with one type. It then waits a second and passes the entry text to an awaited
 * call on the controller's __x_____xxx_xxx_x_xx__x member. On success the generic method is called
 * with a second type; otherwise the first returned error is stored and it is called with this
 * panel's type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public sealed class ForgotPasswordPanel : VBox
    {
        private readonly _x__xx__x_xxx_xx_xx_x _controller;
        private readonly TextEntry _emailEntry;

        public ForgotPasswordPanel(_x__xx__x_xxx_xx_xx_x controller)
        {
            _controller = controller;
            HeightRequest = 110;
            WidthRequest = 260;
            _emailEntry = new _xx_xx____x__xxxx_x__ { HeightRequest = 28, PlaceholderText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("¤\u008E\u008F\u0099\u0093c%^vGN@\u001Bi0/#6>\u000B\u0008;\tÇäñþò", "Y1(.þ½ò;$v'¬"), 0, false), HorizontalPlacement = WidgetPlacement.Fill};
            _emailEntry.KeyReleased += OnEmailKeyReleased;
            var sendButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "ñ\u0017I\u0001}"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            sendButton.Clicked += OnSendClicked;
            var loginLink = new LinkLabel(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u0086\u00A0±»±\u0082Â¿\u0095e`~9RJKZT", "r©ê»"), 0, false)) { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            // The lambda captures the constructor parameter rather than the field; both refer to
            // the same controller object.
            loginLink.NavigateToUrl += (sender, e) => { controller.__xx_xx_x_xx_xxxx_x__xx<_xxx__xx_x__x_x_xxx___>(__x_xxxx__xx_xx__x_x.___x_xx____x__xxxxxx____); };

            PackStart(_emailEntry, false);
            PackStart(sendButton, false);
            PackStart(loginLink, true);

            _emailEntry.SetFocus();
            // The Return handler is attached to the button only on Mac; on other platforms the
            // button reacts to clicks alone.
            if (global::WelreLio.Common.PlatformInfo.IsMac)
                sendButton.KeyReleased += OnSendButtonKeyReleased;
        }
        private async void OnSendClicked(object sender, EventArgs e) { await SubmitAsync(); }
        private async void OnEmailKeyReleased(object sender, KeyEventArgs e) { if (e.Key == Key.Return || e.Key == Key.NumPadEnter) { await SubmitAsync(); } }
        /// <summary>
        /// Each character is XORed with a mask taken from the sum of the key's first four
        /// characters. For example, if that sum were 300, character 0 would use 300 % 255 = 45 and
        /// character 1 would use 307 % 255 = 52. Applying the routine twice with the same key gives
        /// back the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) { chars[i] ^= (char)((seed + (i * 7)) % 255); }
            return new string(chars);
        }
        private async void OnSendButtonKeyReleased(object sender, KeyEventArgs e) { if (e.Key == Key.Return || e.Key == Key.NumPadEnter) { await SubmitAsync(); } }
        private async Task SubmitAsync()
        {
            _controller.____xxxxx_xx__x__xxxx__x = "";
            _controller.__xx_xx_x_xx_xxxx_x__xx<_x_x_xx___xxxxxx__x_x__x>(__x_xxxx__xx_xx__x_x._x_xx_xx__xx____xxxxx_);
            // The pause sits between the first generic call and the request, so every submission
            // takes at least one second.
            await Task.Delay(1000);
            var result = await _controller.__x_____xxx_xxx_x_xx__x.__x__x__x_xxx_x_x___x_x(_emailEntry.Text);
            if (result._x_x___xxxxx__xxxx___x__())
            {
                _controller.__xx_xx_x_xx_xxxx_x__xx<_x_x__x_xxxx__xxxxxx_xxx>(__x_xxxx__xx_xx__x_x._x_xx_xx__xx____xxxxx_);
                return;
            }

            // If Errors is empty, an empty string is stored instead of null.
            _controller.____xxxxx_xx__x__xxxx__x = result.Errors.FirstOrDefault() ?? "";
            _controller.__xx_xx_x_xx_xxxx_x__xx<ForgotPasswordPanel>(__x_xxxx__xx_xx__x_x.___x_xx____x__xxxxxx____);
        }
    }
}
