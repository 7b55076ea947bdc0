/*
 * Lets the user pick one file in an Xwt OpenFileDialog. On confirmation it passes the file path to
 * a shared class, calls a second member of that class and then a static method on
 * PreferencesShortcutsPanel.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ImportBindings")]
    public class ImportBindingsCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool ___x__xx_xxxx_x________x => false;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            OpenFileDialog dialog = new OpenFileDialog(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u000C&71\u000B\u000C\\0í÷áçèáÃßÜÖ¨ª§õ¶\u0080\u0084\u009B\u009B", "Ct\u001DsÐ±À\\t\u009B|"), 0, false));
            dialog.Multiselect = false;
            if (dialog.Run())
            {
                // The path-taking call runs first. The no-argument call that follows is the member
                // ExportBindingsCommand calls with a path, and the panel call comes last.
                __xxx___x_x_xxxxxxx_x_x_.____x_x___xxx_xxx___x(dialog.FileName);
                __xxx___x_x_xxxxxxx_x_x_.______x_____x____x_xxx__();
                PreferencesShortcutsPanel.___xx_xx_x__xxx___x_xx_x();
            }
        }

        private static string Unscramble(string text, string key)
        {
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
