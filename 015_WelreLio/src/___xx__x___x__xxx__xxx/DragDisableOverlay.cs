using Xwt.Drawing;
using Xwt;
using Core.Common.Sys.Extensions;
using System;
using CalsaVia._xx_____xx_xxxx_xx__xxx_._x__xxxx_xx_;
using WelreLio._x__x_xxxxxx____xxx_xx___;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    class DragDisableOverlay : PanelButton
    {
        private Image leftImage;
        private Image topImage;
        private bool toggled;

        public DragDisableOverlay(_xx_x_x_______x_xxx_xxxx owner, bool isToggled) :
            base(owner)
        {
            ButtonReleased += OnButtonReleased;
            toggled = isToggled;
            if (isToggled)
            {
                leftImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003gK. $#;\u0017B \níáûâøÖêÀË¯°\u009B¥ò\u0093\u0084\u0096", "¿?\u0010|/"), true);
                topImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\nxBU)3:0.M9\u0001\u0014\u0016òùñéãÛÂØÉ\u0089©µ®Ï\u0098\u0081\u0091", "\u008E½[ÚvîQ"), true);
            }
            else
            {
                leftImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("", "h\u009AMv\u000B\u0085ö0Îd"), true);
                topImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("äßÛ\u0087¾²³\u008FÆ«\u0093\u008Enx|j\u000FaBWZ!8|\n\u0010\u000B\u0007\u0001\u0008æø¿ËïÊÄÀÏ§»\u0091¥¬\u008A\u009B¡\u0093ead9nKK", "çì%¶°"), true);
            }
            TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(isToggled ?
                Decode("ÀåüõþÈÉ\u009Aì«§´¸©Ë¿\u0083\u0096k}drliI@I", "") : 
                Decode("sXS(-=>O?\u0006\u0018\u0019ëü¼ÊÐËÇÁÈ¦¸\u009C·\u00AD\u0083", ""), 0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            Image image = ___x_xx_xx___xx____x_xx._x_x___x_x___xx____xx_ == TabPosition.Left ? leftImage : topImage;
            ctx.DrawImage(image,
                Math.Round(Bounds.Left + ((Bounds.Width - image.Width) / 2)),
                Math.Round(Bounds.Top + ((Bounds.Height - image.Height) / 2)),
                1);
        }

        private void OnButtonReleased(object sender, ButtonEventArgs e)
        {
            ___x_xx_xx___xx____x_xx._x_x___xxx_xx_xxxx_xx_x_();
            if (toggled)
            {
                ___x_xx_xx___xx____x_xx._x_x___xx___x_x__x__xx_();
                return;
            }
            ___x_xx_xx___xx____x_xx._x__xx_x_____xx____xx__();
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
