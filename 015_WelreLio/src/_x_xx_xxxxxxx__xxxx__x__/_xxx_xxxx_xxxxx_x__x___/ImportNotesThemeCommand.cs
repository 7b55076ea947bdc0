using System;
using System.IO;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTheme.Import")]
    public class ImportNotesThemeCommand : NotesThemeCommand
    {
        public override void ExecuteCommand()
        {
            Xwt.OpenFileDialog openDialog = new Xwt.OpenFileDialog(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____._xx__xxx__x___x__xxxx_x_(DecodeString("", ":v\u0089\u009FÝ04ÂD\u0012«CT$È"), 0, false));
            openDialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openDialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____._xx__xxx__x___x__xxxx_x_(DecodeString("", "\n¬åÃ \u0017b"), 0, false), new[] { NotesThemeCommand.ThemeFilePattern }));
            openDialog.ActiveFilter = openDialog.Filters[0];
            openDialog.Multiselect = false;

            if (openDialog.Run())
            {
                string fileName =openDialog.FileName;
                string ns = null;
                try
                {
                    ns = File.ReadAllText(fileName);
                }
                catch (Exception ex)
                {
                    dialogService._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____._xx__xxx__x___x__xxxx_x_(DecodeString("", "ÚÅ¿|ÇåíÝ\u0016I\u0013NÓ"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____._xx__xxx__x___x__xxxx_x_(DecodeString("", "Ä54,ÝÜ\t\u0001"), 1, new[] { fileName }));
                    NotesThemeCommand.Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("", "vtthI´\u0007»íW") + fileName + DecodeString("\u0098æ«¦´\u008FÉ\u0094\u009E\u008Dm-csGG\u0010CL<%==A\u001C\0V\u0014éûýëÔ\u0087ÀÚÈ¦¹ñ««\u009F\u0081\u0091Ûec}}%,", "") + $"{ex}"));
                }

                if (null != ns)
                {
                    _xxxx_x_xxxx____x_xx_x_x._x_x__xx_xx__xxxx_x_x__x._xxxx_xx_x_____x_x_x__x(ns);
                }
            }
        }

        private static string DecodeString(string cipherText, string key)
        {
            char value = (char) (key[0] + key[1] +
                                 key[2] + key[3]);
            char[] cipherChars = cipherText.ToCharArray();
            for (int index = 0; index < cipherChars.Length; index++)
            {
                cipherChars[index] = (char) (cipherChars[index] ^ ((value + index * 7) % 255));
            }

            return new string(cipherChars);
        }
    }
}
