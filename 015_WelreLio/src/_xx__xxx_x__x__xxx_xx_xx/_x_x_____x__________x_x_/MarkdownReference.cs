using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;
using WelreLio.__xx__x___x_xxxx____x_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [WelreLio.Command("Notes.MarkdownReference")]
    public class MarkdownReference : WelreLio.CoreUi.TextAssistantCommandBase
    {
        public override void Run(WelreLio.CoreUi.TextAssistant editor)
        {
            WelreLio.Commands.Notes.LinkOpener.Open(Decode("HSZEOye~/(\u0011C\0\u0013çëâö÷Ë\u0082ÐÕ¬ç«¹¾\u0097Ä\u009F\u0098sckyjJ\u0006[W&(", ""), true);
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
