/*
 * A command registered as "Attachment.LearnAboutBrainBox". When run, it ignores the context and
 * hands a single decoded string to a static helper call.
 */
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____xxxxx__x___x______xx_;
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____x_____x_x_x___xxxx;
using WelreLio._x___xx_x_xx___x_x_xxxx.___xxxx___x___x_x__xx;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.____x___x___x_x_____x_;
using WelreLio.___xx__xx_____x______x;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xx__xxx_xxx___xx_xx_x;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    [_xx__x_x_x___xx__x_x___("Attachment.LearnAboutBrainBox")]
    public class LearnAboutBrainBoxCommand : AttachmentCommandBase
    {
        protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
        {
            // The string is decoded again on every execution, with the key taken from the literal
            // next to it. The base class's DecodeString is private, so it cannot be used here.
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__x___x___xxxxx___xxx(DecodeString("uP_BJzha\"+\u0014D\u0005\u0010\u001AäÿõòÌ\u0087ÓØÓê¨¼¹\u0092Ç\u008D\u0084\u009ClbquY", ">á~~&XÍ"));
        }

        /// <summary>
        /// Same routine as the private copy in AttachmentCommandBase: an XOR with (sum of the first
        /// four key chars + 7 * index) % 255. The key needs at least four chars.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var num = (int)key[0] + (int)key[1] + (int)key[2] + (int)key[3];
            var chArray = text.ToCharArray();
            for (var index = 0; index < chArray.Length; ++index)
            {
                chArray[index] = (char)((int)chArray[index] ^ (num + index * 7) % (int)byte.MaxValue);
            }

            return new string(chArray);
        }
    }
}
