using System.Linq;

using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public sealed class ResetPasswordView : global::Xwt.VBox
    {
        private readonly _x___xxx___x_xx_xxxx__x_ _host;

        private readonly global::Xwt.TextEntry _emailEntry;

        public ResetPasswordView(_x___xxx___x_xx_xxxx__x_ host)
        {
            _host = host;
            HeightRequest = 110;
            WidthRequest = 260;

            _emailEntry = new __x_x_x_xxxxx_____xxxxxx();
            _emailEntry.HeightRequest = 28;
            _emailEntry.PlaceholderText = _x_x_xx___xxx_x_x_x___.GetText(
                Decode(
                    "¾kh|xy\u000B`\\](&a\u0003.\u0001\u0019\u001C\u0018íâÁçÙÎËØÔ",
                    "³?\u0016ñ¾z8x·"));
            _emailEntry.HorizontalPlacement = global::Xwt.WidgetPlacement.Center;
            _emailEntry.KeyReleased += OnEmailKeyReleased;

            var submitButton = new _xx_x____x___xxx____x__x(
                _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "ëßÜ¨¤µ÷¬\u0088\u0089\u009C\u0092*XwwDbCTU/", ""))
            );
            submitButton.HeightRequest = 28;
            submitButton.HorizontalPlacement = global::Xwt.WidgetPlacement.Center;
            submitButton.Clicked += OnSubmitClicked;

            var backLink  = new global::Xwt.LinkLabel(
                _x_x_xx___xxx_x_x_x___.GetText(Decode(
                    "¼ifbz{\rf^_V(c\u00184\u0005\0\u001E", ",8JJÉÓ\u0098V")));

            backLink.HorizontalPlacement =  global::Xwt.WidgetPlacement.End;
            backLink.MarginTop = 10;
            backLink.NavigateToUrl += (sender, e) => host._____x_x_xxx____x_xx_xx_<______x__x____xxxx_x_x_x>(_xx_xx_x_xx_x__x_x_x_._____xx_xx___x_xx__xxxx);

            PackStart(_emailEntry);
            PackStart(submitButton);
            PackStart(backLink, true);

            _emailEntry.SetFocus();

            if (_xxx_x__xxx________xxx_x.IsMac)
            {
                submitButton.KeyReleased += OnSubmitButtonKeyReleased;
            }
        }

        private async void OnSubmitClicked(object sender, global::System.EventArgs e)
        {
            await SubmitAsync();
        }

        private async void OnEmailKeyReleased(object sender, global::Xwt.KeyEventArgs e)
        {
            if (e.Key == global::Xwt.Key.Return || e.Key == global::Xwt.Key.NumPadEnter)
            {
                await SubmitAsync();
            }
        }

        private async void OnSubmitButtonKeyReleased(object sender, global::Xwt.KeyEventArgs e)
        {
            if (e.Key == global::Xwt.Key.Return || e.Key == global::Xwt.Key.NumPadEnter)
            {
                await SubmitAsync();
            }
        }

        private async global::System.Threading.Tasks.Task SubmitAsync()
        {
            _host.__xx_xxxxx_xxx__xx___x_x = "";
            _host._____x_x_xxx____x_xx_xx_<_x__x_x_x_x_xx_x__xx____>(_xx_xx_x_xx_x__x_x_x_.____x_x___x_xx_x_xx____);

            await global::System.Threading.Tasks.Task.Delay(1000);

            ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx result =
                await _host.__x_xxx_x__x_xx__x___xxx._xxx________x_xx__x__(_emailEntry.Text);

            if (result.___x_x_x_______x_x_x_x__())
            {
                _host._____x_x_xxx____x_xx_xx_<____x___xx__xx___x______>(_xx_xx_x_xx_x__x_x_x_.____x_x___x_xx_x_xx____);
            }
            else
            {
                _host.__xx_xxxxx_xxx__xx___x_x = result.Errors.FirstOrDefault()??"";

                _host._____x_x_xxx____x_xx_xx_<ResetPasswordView>(_xx_xx_x_xx_x__x_x_x_._____xx_xx___x_xx__xxxx);
            }
        }

        private static string Decode(
            string encoded,
            string key)
        {
            var t = (char)(key[0] +
                    key[1] +
                    key[2] +
                    key[3]);

            var w = encoded.ToCharArray();

            for (var x = 0; x < w.Length; x++)
            {
                var d = (t + x * 7) % 255;
                w[x] = (char)(w[x] ^ d);
            }

            return new string(w);
        }
    }
}
