/*
 * Registered under "NotesTable.JustifyTableLeft", the command appends a Decode suffix to one base
 * string. When run, it passes the document's current node and Left to __x_x__x__xx_____xx___x_.
 */
using Ixlerio;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("NotesTable.JustifyTableLeft")]
    public class JustifyTableLeftCommand : _xxxx__xxxx__xxxxxxxx_xx
    {
        public override string _xx_xxx_xxxxxx_x__x___xx
        {
            get
            {
                return base._xx_xxx_xxxxxx_x__x___xx + Decode("ÃááòôÊÌ", "");
            }
        }

        public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ document, bool useContextTarget)
        {
            // useContextTarget is ignored, so the current node is always used and no context
            // target is consulted.
            document._xxxx_x_x__xx_x____x_x__.__x_x__x__xx_____xx___x_(document._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, Ixlerio._xxx_____x_xxxxx___xxx_x.Left);
        }

        private static string Decode(string text, string key)
        {
            // The seed is the char-truncated sum of the first four key characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
