/*
 * Provides a command that works on text read from a component of the current context. The same
 * trimmed text drives all three of its parts: whether the command is enabled, the title it shows,
 * and the value it writes when run. CanExecute checks several flags and a null reference before it
 * reads that text. OnExecute moves focus to a target control first and then places the text into
 * it. Each literal string is stored encoded and is turned back into text by DecodeString when
 * needed.
 */
using System;
using Ixlerio;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopXwt.CrossPlatform
{
    /// <summary>
    /// A command whose enabled state, title and action all rest on one text value. That value is
    /// fetched with a second argument of false and then trimmed.
    /// </summary>
    [_xx__xxx______x_____x_xx("Edit.SearchThis")]
    public class EditSearchThisCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// The conditions are evaluated left to right and stop at the first false one. This means
        /// the null check on the second member runs before that member's nested property is read.
        /// Text that is empty or only whitespace disables the command.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            if (____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ &&
                 ____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx != null &&
                 ____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x &&
                 !____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xx_x___________xxxx_xx_ &&
                 !string.IsNullOrWhiteSpace(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xx_____x__x___xx_xx_.__x_x__x__x__x__xxxx____(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_, false)))
            {
                return true;
            }
            return false;
        }
        public override string GetTitle(___________x_xxxxx_xx_x context)
        {
            // This read uses the same call as CanExecute and OnExecute, so the title always
            // matches the text the command would act on.
            string str = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xx_____x__x___xx_xx_.__x_x__x__x__x__xxxx____(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_, false);
            str = str.Trim();
            // Two cases fall back to a fixed title that has no text inserted: blank text, or the
            // same flag that CanExecute rejects.
            if (string.IsNullOrWhiteSpace(str) || ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xx_x___________xxxx_xx_)
            {
                return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ìÙÐ©ª¼½Î¢\u008A\u009C\u0088*XwxRDFaT*9", "Ð\u0014\u0014¶³²"), 1, false);
            }
            // The trimmed text is the single argument placed into the localized title template.
            return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("|) 9:\u000C\r^2\u001Aìø½ÉÄÉÝÕÕ\u0090£»ª", "ǷέӻͥΘ"), new string[]{str});
        }
        public override string GetToolTip(___________x_xxxxx_xx_x context)
        {
            return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString(".\u001B\u0016ïèþó°àÈÚÎï\u009Bª·¯\u0087\u0083¦\u0091h{", "8ã£\u00AD\u0016X¼"), 1, false);
        }
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Trimming here keeps any surrounding whitespace out of the value written to the
            // control below.
            string s = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xx_____x__x___xx_xx_.__x_x__x__x__x__xxxx____(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_, false);
            s = s.Trim();
            // Focus moves to the target control before its text is replaced.
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xx_xxx____x_xx_x_x__x_.SetFocus();
            ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xx_xxx____x_xx_x_x__x_.___xx_____xxxxxxx_xx_xx = s;
        }
        public override string Key
        {
            get
            {
                return base.Key + DecodeString("", "÷\u0094\u0006Cþ\u0082gU¯nÆÎ(.?");
            }
        }
        /// <summary>
        /// Sums the first four characters of key into one char, so key must have at least four
        /// characters. Each character at index i is then XORed with (pwd + 7*i) % 255. The % is
        /// applied before the ^, so the mask always lies in 0..254. Only the low eight bits of a
        /// character can change. For example, if pwd is 300, index 0 uses the mask 45 and index 1
        /// uses 52. Running the method again on its own output with the same key gives back the
        /// input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char pwd = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr = encoded.ToCharArray();
            for (int i = 0; i < arr.Length; ++i)
            {
                arr[i] = (char)(arr[i] ^ (pwd + (i * 7)) % 255);
            }
            return new string(arr);
        }
    }
}
