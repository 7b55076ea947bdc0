/*
 * Builds a popup whose two localized texts and the caller's callback are passed straight to the
 * base constructor. It then calls __x_xx_xx_xx____xxx_x_ with another localized text and an action
 * that closes the popup and passes a new _xxxx_xx_xx_xx___x_x to ___x_x__x_____x__xxx__x_. Each
 * text goes through Decode before lookup.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__x_xxx___.__x__x__x__x______x;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class CodeDescriptionPopup : __x_x__xxxx___x_x_x___x_
    {
        /// <summary>
        /// callback is only forwarded to the base constructor; nothing in this class invokes it.
        /// </summary>
        public CodeDescriptionPopup(Action<string> callback) : base(
            _xxx__x__x__x_x_xx_x_x__.GetText(
                Decode(
                    ")\u001D\u001Aîæ÷¹Ý×ÉÒÎ¤\u008A½·´\u008AÅ¦\u0090udj",
                    ""
                ),
                0,
                false
            ),
            _xxx__x__x__x_x_xx_x_x__.GetText(
                Decode(
                    "",
                    "¼ÁçÐÔ(!\u0084"
                ),
                0,
                false
            ),
            null, 140, callback, false)
        {
            __x_xx_xx_xx____xxx_x_(
                    _xxx__x__x__x_x_xx_x_x__.GetText(
                        Decode(
                            "I}zNFW\u0019}7)2.\u0004*\u001D\u0017\u0014ê¥ÛôÐÈÜÁ",
                            "K\u008B¦\u008FLY¥"
                        ),
                        0,
                        false
                    ),
                    new Action(() => {
                        // The popup is closed before the follow-up call runs, so that call starts
                        // with this popup already closing.
                        this.Close();
                        __x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._x____xx_xx____xx__x__x>().___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));
                    })
                );
        }

        private static string Decode(string text, string keySource)
        {
            // Needs at least four characters in keySource; the key is their sum, wrapped to 16
            // bits by the char cast.
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

            char[] arr = text.ToCharArray();

            for (int i = 0; i < arr.Length; i++)
            {
                // The mask (key + 7i) mod 255 lies in 0..254, so only the low eight bits change;
                // with key 300, index 0 uses 45 and index 1 uses 52.
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }

            return new string(arr);
        }
    }
}
