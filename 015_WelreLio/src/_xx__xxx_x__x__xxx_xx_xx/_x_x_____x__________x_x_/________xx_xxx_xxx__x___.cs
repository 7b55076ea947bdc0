using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;
using WelreLio.__xx__x___x_xxxx____x_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.MarkdownReference")]
    public class ________xx_xxx_xxx__x___ : _x_x__x__xx_x_x___xx____
    {
        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(Decode("HSZEOye~/(\u0011C\0\u0013çëâö÷Ë\u0082ÐÕ¬ç«¹¾\u0097Ä\u009F\u0098sckyjJ\u0006[W&(", ""), true);
        }

        private static string Decode(string text, string key) {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
