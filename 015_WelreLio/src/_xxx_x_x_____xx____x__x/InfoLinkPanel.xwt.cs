/*
 * Builds a fixed-size vertical panel with a centred, word-wrapped label above a centred link
 * label. Both texts are produced by DecodeString and then passed through
 * garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x with 0 and false. The link's
 * NavigateToUrl handler calls the host's generic __xx_x_xxx_x__xx_x_xx___ method.
 */
using Xwt;
using WelreLio._xxx_xxx___x__x_x_x_x__;
using WelreLio._xxxx_xx_x_xxx_______xx_x__x;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public class InfoLinkPanel : VBox
	{
		public InfoLinkPanel(_x_x__x____xx_xxxx_x_x_x host)
		{
			this.HeightRequest = 170;
			this.WidthRequest = 400;

            var infoLabel = new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("rT%'=>N+\u0001\u0012\u0015í¤ÆùöÒÄÚÜ\u0084¦¢\u0092³\u0084\u0085\u009F¹mgv~lHMGS.&", "-SÂò\u0085²^jë"), 0, false)) { Wrap = WrapMode.Word , TextAlignment = Alignment.Center };

            var actionLink = new Xwt.LinkLabel(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("âÄÕ×\u00AD®þ\u009B±\u0082\u0085\u009DÔNfw~p", "\u009F@lZ5ÝØù\u0002²!p"), 0, false));
            actionLink.HorizontalPlacement = WidgetPlacement.Center;
            actionLink.MarginTop = 10;
            actionLink.NavigateToUrl += (sender, args) => {
                host.__xx_x_xxx_x__xx_x_xx___<_xx_x____x_x_xx_xx_xxx_>(_xx_xx__x_xxxx_x_xx_xxx_._x_xxx__x__x__xxxx__x_x);
            };

            // Only the link is packed with expand set, so any extra height goes to it rather than
            // to the label.
            this.PackStart(infoLabel, false);
            this.PackStart(actionLink, true);
		}

        /// <summary>
        /// XORs each char with a mask built from the first four key chars only, and a key shorter
        /// than four chars throws. For example, seed 100 at i = 2 gives (114 % 255 + 256) % 256 =
        /// 114. Masks therefore stay in 0..254, and applying the same key twice restores the input.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255 + 256) % 256);
            }

            return new string(chars);
        }
	}
}
