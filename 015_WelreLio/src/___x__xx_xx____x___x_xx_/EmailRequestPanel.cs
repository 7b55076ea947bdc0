/*
 * Builds a fixed-size form with one text entry, a button and a link, and submits when the button
 * is clicked or Return or NumPadEnter is released in the entry. On macOS the same keys also submit
 * when released on the button. Submitting clears _host.__x__x__x_x_xx_x_x___x, calls
 * _host._x_xxx_______xx_xx__x___ with _xx___xxx_xx_xxx___x_x__, waits one second and then passes
 * the entry text to _host.____x__xx__x___xx_x._xxxx__x_x_xxxxxxx__x_xx. The result picks the next
 * type argument given to _x_xxx_______xx_xx__x___.
 */
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public sealed class EmailRequestPanel : VBox
    {
        /// <summary>
        /// Kept so SubmitAsync can write the host's __x__x__x_x_xx_x_x___x and call its
        /// _x_xxx_______xx_xx__x___; the link handler uses the constructor parameter, which is the
        /// same object.
        /// </summary>
        private readonly _xx_x__x__x____________ _host;

        private readonly TextEntry _emailEntry;


        public EmailRequestPanel(_xx_x__x__x____________ host)
        {
            _host = host;

            HeightRequest = 110;
            WidthRequest = 260;

            _emailEntry = new _x__xxx_x_xx_xx____xx_x()
            {
                HeightRequest = 28,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÅáîúòÃ\u0085þÖ§®\u00A0û\u0089\u0090\u008F\u0083\u0096ajkZnfGPQS", "¨º\u001Fþà¸"), 0, false),
                HorizontalPlacement = WidgetPlacement.Fill,
            };
            _emailEntry.KeyReleased += OnEmailKeyReleased;

            var submitButton = new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "I¹9´lc\"Ù\u009B"), 0, false))
            {
                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Fill
            };
            submitButton.Clicked += OnSubmitClicked;

            var backLink = new LinkLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("Ws@D@Q\u0013\u0008$50\u000EI\"\u001A\u001Bêä", "øj¼ò"), 0, false))
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10,
            };
            // The link never submits; it only calls the host with _xxxx__x_xx_xxxxxx_xx_xx.
            backLink.NavigateToUrl += (sender, args) =>
            {
                host._x_xxx_______xx_xx__x___<_xxxx__x_xx_xxxxxx_xx_xx>(_xx_x___xxx_xxx____xxx._x_x_xxxx____xxxxx_xx_xx);
            };

            this.PackStart(_emailEntry, false);
            this.PackStart(submitButton, false);
            // Only the link is packed with expand set to true, so it takes any height left over.
            this.PackStart(backLink, true);

            _emailEntry.SetFocus();
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                submitButton.KeyReleased += OnSubmitButtonKeyReleased;
            }
        }

        private async void OnSubmitClicked(object sender, System.EventArgs e)
        {
            await SubmitAsync();
        }

        private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await SubmitAsync();
            }
        }

        private async void OnSubmitButtonKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await SubmitAsync();
            }
        }

        private async Task SubmitAsync()
        {
            _host.__x__x__x_x_xx_x_x___x = "";
            _host._x_xxx_______xx_xx__x___<_xx___xxx_xx_xxx___x_x__>(_xx_x___xxx_xxx____xxx.__x__x_______xxxxx_);

            // The host call with _xx___xxx_xx_xxx___x_x__ comes first, then a fixed one-second
            // pause, and only then the request.
            await Task.Delay(1000);

            var result = await _host.____x__xx__x___xx_x._xxxx__x_x_xxxxxxx__x_xx(_emailEntry.Text);
            if (result._x___x_x__x___xxxxx_x())
            {
                _host._x_xxx_______xx_xx__x___<__xx_xxxx_x__x__xx_x_xxx>(_xx_x___xxx_xxx____xxx.__x__x_______xxxxx_);
            }
            else
            {
                // FirstOrDefault gives null when Errors is empty, so the host field then gets an
                // empty string.
                _host.__x__x__x_x_xx_x_x___x = result.Errors.FirstOrDefault() ?? "";
                // On failure the host is called with this panel's own type, after the error text
                // has been stored.
                _host._x_xxx_______xx_xx__x___<EmailRequestPanel>(_xx_x___xxx_xxx____xxx._x_x_xxxx____xxxxx_xx_xx);
            }
        }

        private static string DecodeText(string encoded, string key)
        {
            // Uses only the first four characters of key; their sum is cast to char to form the
            // seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds before ^, so each character is XORed with (seed + 7 * i) % 255; for
                // example a seed of 400 at i = 2 gives (400 + 14) % 255 = 159.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
