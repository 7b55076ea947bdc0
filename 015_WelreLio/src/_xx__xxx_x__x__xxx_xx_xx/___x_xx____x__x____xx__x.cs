/*
 * Builds a 600-wide dialog with a localized title and a word-wrapped localized text that has the
 * caller's message substituted in. The closeOnly flag decides whether one or two localized button
 * captions are handed to the base class's button setup.
 */
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x_xx__xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ___x_xx____x__x____xx__x : _x___x_xx_x_xxxxx_xx_xx
    {
        public ___x_xx____x__x____xx__x(bool closeOnly, string message)
        {
            Build(closeOnly, message);
        }

        private void Build(bool closeOnly, string message)
        {
            Title = _x_xxxx____xxx_x__x_x__x.GetText(Scramble("áÙÀÖ²é\u009B»¹\u009B\u009A\u0094\u009BtbjPnQEC", "½üÕçþÎ©íÓÔ´¾¶¨ÎÀ¼¼´ÑÇ"), 0, false);
            Label messageLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("ÒÜÿðS^.=DPl", ""), 1, new[] { message }));
            messageLabel.Wrap = WrapMode.Word;
            if (closeOnly)
                ___x__x___x_x_xx__x__(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("°\u008Evd`7rB]A]1>", "\u008Aí¦ÖÙz"), 0, false));
            else
                ___x__x___x_x_xx__x__(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("_SZ@D\u0013\u0007$<-\t\t\u001B\u0010", "íCÙ\u000F=I¼r}\u001D"), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(Scramble("ø¶¹½«Îµ\u008B\u0086\u0088eyf", "¸®"), 0, false));
            Content = messageLabel;
            Width = 600.0;
        }

        /// <summary>
        /// Works as an XOR decoder. The mask at position i is (sum of the key's first four
        /// characters + 7*i) % 255, so a key summing to 300 XORs position 0 with 45 and position 1
        /// with 52. Applying it twice with the same key restores the input, and a key shorter than
        /// four characters makes the indexing throw.
        /// </summary>
        private static string Scramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char)(charArray[index] ^ (seed + index * 7) % 255);
            return new string(charArray);
        }
    }
}
