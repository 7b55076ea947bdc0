/*
 * Shows a single email entry, a button and a link, and sends the entered email to the host's
 * ___xx_x____xxxxx_x___._x_______xxxx___xxxxx_xx. Clicking the button, pressing Return or
 * NumPadEnter in the entry, or pressing either key on the focused button on macOS all run
 * ResetPasswordAsync. The email is sent as typed, with no local checks. Messages and the next step
 * go through the host's __x__xx_xxx__x__ property and its generic _xx_xxx_x_xx_xxxxxxxx___ method,
 * as in RegisterView.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    public sealed class ResetPasswordView : VBox {
        private readonly _xxx_x_xx_x__xxxx___x__x _host;

        private readonly TextEntry _emailEntry;

        public ResetPasswordView(_xxx_x_xx_x__xxxx___x__x host) {
            _host = host;
            HeightRequest = 110;
            WidthRequest = 260;
            _emailEntry = new _x_x_xxx_x_x_xx___x_x__() {
                HeightRequest = 28,
                PlaceholderText = _x___xx__x_____x__xxxxxx.GetText(Decode("êÜÝ¯¥¶ö\u0093\u0089\u008A\u009D\u0095-_b}mHLY^\r;\u0015:?\u000C\0", "eÙsû!1,ëJµX\u0097"),0,false),
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Enter in the email entry submits directly, so this one-field form needs no separate
            // confirm step.
            _emailEntry.KeyReleased += OnEmailKeyReleased;
            Button resetButton = new _x_x__xx_xxx_xx__x___x_(_x___xx__x_____x__xxxxxx.GetText(Decode("", "\u0005\u0006y]\u000C"),0,false)) {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center
            };
            resetButton.Clicked += OnResetClicked;
            LinkLabel loginLink = new LinkLabel(_x___xx__x_____x__xxxxxx.GetText(Decode("", "\u001AlÆ\u0095¨Rz"),0,false)) {
                HorizontalPlacement = WidgetPlacement.Start,
                MarginTop = 10
            };
            loginLink.NavigateToUrl += (sender, e) => {
                host._xx_xxx_x_xx_xxxxxxxx___<_xx____xx________xx___x>(__x_xxx__xxxxxxx__x_xxx.____x_x____xxxxxxx__x__x);
            };

            PackStart(_emailEntry);
            PackStart(resetButton);
            // The link is packed with expand set to true, so it takes whatever height is left
            // below the button within the fixed 110.
            PackStart(loginLink, true);
            _emailEntry.SetFocus();
            // Only macOS gets a key handler on the button. Unlike RegisterView, the link keeps its
            // default focus behaviour on the other platforms.
            if (WelreLio.Common.ClientInfo.IsMacOS) {
                resetButton.KeyReleased += OnResetButtonKeyReleased;
            }
        }
        private async void OnResetClicked(object sender, EventArgs e) {
            await ResetPasswordAsync();
        }

        private async void OnEmailKeyReleased(object sender, KeyEventArgs e) {
            // Both the main Return key and the keypad Enter key submit.
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                await ResetPasswordAsync();
            }
        }

        private async void OnResetButtonKeyReleased(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                await ResetPasswordAsync();
            }
        }

        /// <summary>
        /// Clears the host message, calls the host with type argument _x_xx__xxx_x_xxxxxx_xx__,
        /// waits one second, and then sends the raw entry text. Success calls the host with
        /// ____x_xxx__xx__xx__x__. Failure shows the first error, or an empty message when there is
        /// none, and calls the host with ResetPasswordView.
        /// </summary>
        private async Task ResetPasswordAsync() {
            _host.__x__xx_xxx__x__ = "";
            _host._xx_xxx_x_xx_xxxxxxxx___<_x_xx__xxx_x_xxxxxx_xx__>(__x_xxx__xxxxxxx__x_xxx._x_xxxxxx_x__x___x_xx__);
            await Task.Delay(1000);
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse result = await _host.___xx_x____xxxxx_x___._x_______xxxx___xxxxx_xx(_emailEntry.Text);
            if (result.Succeeded()) {
                _host._xx_xxx_x_xx_xxxxxxxx___<____x_xxx__xx__xx__x__>(__x_xxx__xxxxxxx__x_xxx._x_xxxxxx_x__x___x_xx__);
            } else {
                _host.__x__xx_xxx__x__ = result.Errors.FirstOrDefault() ?? "";
                _host._xx_xxx_x_xx_xxxxxxxx___<ResetPasswordView>(__x_xxx__xxxxxxx__x_xxx.____x_x____xxxxxxx__x__x);
            }
        }

        /// <summary>
        /// Same routine as RegisterView.Decode. Each character is XORed with (key + 7*i) % 255,
        /// where key is the sum of the first four salt characters cast to char.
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
    }
}
