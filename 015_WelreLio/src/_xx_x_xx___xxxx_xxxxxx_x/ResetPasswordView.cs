using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public sealed class ResetPasswordView : Xwt.VBox
    {
        private readonly __xxx__xx_x__x_x___xxxx _host;

        private readonly Xwt.TextEntry _emailEntry;

        public ResetPasswordView(__xxx__xx_x__x_x___xxxx host)
        {
            _host = host;

            HeightRequest = 110;

            WidthRequest = 260;

            _emailEntry = new ___xxxxx_x__x__x__xx__x_
            {
                HeightRequest = 28,
                PlaceholderText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("GcptpA\u0003xT% >y\u000B\u0016\t\u0001\u0014àåêÙïáÆÓÐ¬", "")),
                HorizontalPlacement = Xwt.WidgetPlacement.Fill
            };

            _emailEntry.KeyReleased += OnEmailKeyReleased;

            var startTrialButton = new ______x_xx____x__x__xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("@bsuO@\0yS$#?v\u000C\u0003\u0003\u0010>ïèùû", "")))
            {
                HeightRequest = 28,
                HorizontalPlacement = Xwt.WidgetPlacement.Fill,
            };
            startTrialButton.Clicked += OnStartTrialClicked;

            var switchLink = new Xwt.LinkLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¬X?#S")))
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                MarginTop = 10,
            };
            switchLink.NavigateToUrl += (sender, e) =>
            {
                host.__x_x___x_xx_x_x__xxxxx_<__x__x_x__xxx___x_x_x_>(___x_____x_xxx_xxxxx_xxx.____xxxxxx_xx_x_xx_xx);
            };

            PackStart(_emailEntry, false);
            PackStart(startTrialButton, false);
            PackStart(switchLink, true);

            _emailEntry.SetFocus();
            if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
            {
                startTrialButton.KeyReleased += OnStartTrialButtonKeyReleased;
            }
        }

        private async void OnStartTrialClicked(object sender, EventArgs e)
        {
            await StartTrialAsync();
        }

        private async void OnEmailKeyReleased(object sender, Xwt.KeyEventArgs e)
        {
            if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
            {
                await StartTrialAsync();
            }
        }

        private async void OnStartTrialButtonKeyReleased(object sender, Xwt.KeyEventArgs e)
        {
            if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
            {
                await StartTrialAsync();
            }
        }

        private async Task StartTrialAsync()
        {
            _host._x___xxx_xx______xxx__xx = "";
            _host.__x_x___x_xx_x_x__xxxxx_<____xxxx_x___xxxx__x_>(___x_____x_xxx_xxxxx_xxx._x__xx_xx_x__xx_xx_xx_x_);

            await Task.Delay(1000);

            var result = await _host._xx_xxx______xxxxxxx___x._x_xx___xxx____x_x__x_x(_emailEntry.Text);

            if (result._x_x__xx_____x__x__x_x__())
            {
                _host.__x_x___x_xx_x_x__xxxxx_<_xx______x_x_____xx___>(___x_____x_xxx_xxxxx_xxx._x__xx_xx_x__xx_xx_xx_x_);
            }
            else
            {
                _host._x___xxx_xx______xxx__xx = result.Errors.FirstOrDefault() ?? "";
                _host.__x_x___x_xx_x_x__xxxxx_<ResetPasswordView>(___x_____x_xxx_xxxxx_xxx.____xxxxxx_xx_x_xx_xx);
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }
    }
}
