/*
 * Loads a table theme from a file chosen in an open dialog that starts on the desktop and is
 * filtered by TableThemeCommand.FileFilterPattern. The whole file is read as text. If reading
 * throws, the user sees a message naming the file, the error is logged and the theme is left
 * unchanged. If the read succeeds, the text goes to the static member that TableTheme returns.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("TableTheme.Import")]
public class ImportTableThemeCommand : TableThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        var openFileDialog = new OpenFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÛÏÌØÔ¥ç\u0084¶¼\u0089\u0089§\u0092gdu9WH\\\\H5\u001C.41\u00018\u0006\0ìâÈüðÆ", "V\u0001'!ö5Ç\u0081BÌ"), 0, false))
        {
            CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
        };
        openFileDialog.Filters.Add(new FileDialogFilter(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÑõÂÆÞß\u0091\u0092¬¶·\u0087½\u0098\u0092\u0093c#@z@EUdJ< 6\u001C\u0008\u0004\n2\u0018÷èàðÐÓÇÚÒ", "ÄJ%aãl¼"), 0, false), new[] { TableThemeCommand.FileFilterPattern }));
        // The lone filter is selected so only matching files are listed at first.
        openFileDialog.ActiveFilter = openFileDialog.Filters[0];
        openFileDialog.Multiselect = false;
        // A cancelled dialog returns false and the method ends without touching the theme.
        if (openFileDialog.Run())
        {
            var fileName = openFileDialog.FileName;
            // text starting at null is what lets the check below tell a failed read from a
            // successful one.
            string text = null;
            try
            {
                text = System.IO.File.ReadAllText(fileName);
            }
            catch (Exception ex)
            {
                // The user-facing message gets a title and a body from the lookup, with fileName
                // as the one argument for the body.
                Messages._x__x_xxx__xx_x_x__xx_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("VpAKAR\u0012\u0017+34:2\u0005\u0011\u0016ç§ÙúîÊÞÇê³§\u00adº¸\u0089", "C\u0090YäîB"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "\u0013ì\u0002Ö'ÅáÓ"), 1, new[] { fileName }));
                // The log line puts the file name between two Decode strings and ends with the
                // full exception text.
                TableThemeCommand.Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "ó)uFãè") + fileName + Decode("\",uhNE\u000FRT7 r.\u0008\u0002\0U\u0008ñóøöø\u0086ÙÛ\u009B«¤\u00A0¸¬\u0091Ì\u009D\u0095vlc7mQU__a.&:8^a", "^5Å«") + $"{ex}"));
            }

            // Only a read failure leaves text null. An empty file passes "" on to the theme.
            if (text != null)
                __x___xx_x_xx_____xxx.___x__xx___xx__xxx__xxx_.______x__xxxxxxxx_x_(text);
        }
    }

    /// <summary>
    /// XOR with (s + 7*i) % 255, where s is the sum of key's first four characters as a char. For s
    /// = 510, index 0 uses a mask of 0 and keeps that character.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }
}
