using Xwt.Drawing;
using Xwt;
using Core.Common.Sys.Extensions;
using System;
using CalsaVia._xx_____xx_xxxx_xx__xxx_._x__xxxx_xx_;
using WelreLio._x__x_xxxxxx____xxx_xx___;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    class SecondPanelButton : PanelButton
    {
        private Image topImage;
        private Image leftImage;

        public SecondPanelButton(_xx_x_x_______x_xxx_xxxx owner) :
            base(owner)
        {
            ButtonReleased += OnButtonReleased;
            topImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("", "\u008Bï_\u0004)\nÝ¯[ó·A"), true);
            leftImage = ___x_xx_xx_x__xx______xx.GetImage(Decode(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4rXC_I0. w3\u0017\u0002\u001C\u0008÷ïãËèÇÝâÞ°ç\u00A0¹¹", "¤¨ò8ÒÔºÄ"), true);
            TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("íÚÑ®«¿¼ñ±\u0084\u009A\u009Fl}?KoJD@O';\u0003 ?\u0015", "\nø&\u0085zx|Ý"), 0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            Image img = ___x_xx_xx___xx____x_xx._x_x___x_x___xx____xx_ == TabPosition.Left ? leftImage : topImage;
            ctx.DrawImage(img,
                Math.Round(Bounds.Left + ((Bounds.Width - img.Width) / 2)),
                Math.Round(Bounds.Top + ((Bounds.Height - img.Height) / 2)),
                1);
        }

        private void OnButtonReleased(object sender, ButtonEventArgs e)
        {
            ___x_xx_xx___xx____x_xx._x_x___xxx_xx_xxxx_xx_x_();
            ___x_xx_xx___xx____x_xx.____x_x___xx_xx_xx_xxx();
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
