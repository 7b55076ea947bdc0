using Xwt.Drawing;
using Xwt;
using Core.Common.Sys.Extensions;
using System;
using CalsaVia._xx_____xx_xxxx_xx__xxx_._x__xxxx_xx_;
using WelreLio._x__x_xxxxxx____xxx_xx___;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    class FirstPanelButton : PanelButton
    {
        private Image leftImage;
        private Image topImage;

        public FirstPanelButton(_xx_x_x_______x_xxx_xxxx owner) :
            base(owner)
        {
            ButtonReleased += OnButtonReleased;
            leftImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô²\u0098\u0083\u009F\u0089qia4rXC_I0. \u000B\u000F\u0013\u000F\u0001\u0019\u00ADúÿÿ", ""), true);
            topImage = ___x_xx_xx_x__xx______xx.GetImage(Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò°\u009A\u009D\u0091tskg2pZ]QK2(&\t\r\u001D\u0011\u0003\u001B×éåÿÓÛÊ\u0098Íª¬", "LûR\u00A0g»\u0088T\u001F`"), true);
            TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            if (___x_xx_xx___xx____x_xx._x_x___x_x___xx____xx_ == TabPosition.Left)
            {
                ctx.DrawImage(leftImage,
                    Math.Round(Bounds.Left + ((Bounds.Width - leftImage.Width) / 2)),
                    Math.Round(Bounds.Top + ((Bounds.Height - leftImage.Height) / 2)),
                    1);
            }
            else
            {
                ctx.DrawImage(topImage,
                    Math.Round(Bounds.Left + ((Bounds.Width - leftImage.Width) / 2)),
                    Math.Round(Bounds.Top + ((Bounds.Height - leftImage.Height) / 2)),
                    1);
            }
        }

        private void OnButtonReleased(object sender, ButtonEventArgs e)
        {
            ___x_xx_xx___xx____x_xx._x_x___xxx_xx_xxxx_xx_x_();
            ___x_xx_xx___xx____x_xx.__xx__x_x_xx__xx_x_xx_();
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
