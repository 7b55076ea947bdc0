using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public sealed class ResetPasswordView : VBox
    {
        private readonly _x_xxxxx___x__xx_______ _controller;
        private readonly TextEntry _inputEntry;

        public ResetPasswordView(_x_xxxxx___x__xx_______ controller)
        {
            _controller = controller;

            HeightRequest = 110;

            WidthRequest = 260;

            _inputEntry = new __x__x_x___x_xx_xxxx___x()
            {
                HeightRequest = 28,

                PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("ÀâóõÏÀ\u0080ùÓ¤£¿ö\u008A\u0095\u0088\u0086\u0095bgtWmc@UR.", "ý\u0095Ê&,"), 0, false),

                HorizontalPlacement = WidgetPlacement.Center
            };

            _inputEntry.KeyReleased += async (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    await SubmitAsync();
                }
            };

            Button submitButton = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(Decode("^HICYZj\u0007=>\t\t@&\u0019íîÔõþÏÁ", "W\u0088\u00055ÎÀR"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center };

            submitButton.Clicked += async (sender, e) =>
            {
                await SubmitAsync();
            };

            LinkLabel link = new(______x_x__xxxx_x_xx__.GetText(Decode("´\u009E\u009Fjbs5nFW^Pk\0<=\u0008\u0006", ""), 0, false)) { HorizontalPlacement = WidgetPlacement.Start, MarginTop = 10 };

            link.NavigateToUrl += (sender, e) => controller.__xx_xx__x___xxxx___x_x_<___x_xxxx_xx_x_x_x__x___>(_x_xx____x__xxx______x_.__xx_xxx___x_x___x___xx_);

            PackStart(_inputEntry, false);
            PackStart(submitButton, false);
            PackStart(link, true);

            _inputEntry.SetFocus();

            if (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
                submitButton.KeyReleased += async (sender, e) =>
                {
                    if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    {
                        await SubmitAsync();
                    }
                };
        }

        private async System.Threading.Tasks.Task SubmitAsync()
        {
            _controller.__x_x__x___x__x__xxxx_x_ = "";

            _controller.__xx_xx__x___xxxx___x_x_<__xxxxxxxx__x____xx_x>(_x_xx____x__xxx______x_.____xxxx_x__xxxxx___xxxx);

            await System.Threading.Tasks.Task.Delay(1000);

            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx
                .___x_xxx___x___xx_x_x___ result = await _controller._____xxx_x_x_____x_x_xx.______x_x_x__xx_____xx_(_inputEntry.Text);

            if (result.___xxx_xxxxx___x_xxx_xxx())
                _controller.__xx_xx__x___xxxx___x_x_<__x__xxxx_x___x____x>(_x_xx____x__xxx______x_.____xxxx_x__xxxxx___xxxx);
            else
            {
                _controller.__x_x__x___x__x__xxxx_x_ = result.Errors.FirstOrDefault() ?? "";

                _controller.__xx_xx__x___xxxx___x_x_<ResetPasswordView>(_x_xx____x__xxx______x_.__xx_xxx___x_x___x___xx_);
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; ++index)
                chars[index] = (char)(chars[index] ^ (((seed + (index * 7))) % 255));

            return new string(chars);
        }
    }
}
