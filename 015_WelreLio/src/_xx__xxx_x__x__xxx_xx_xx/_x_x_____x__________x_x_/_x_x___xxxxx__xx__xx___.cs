/*
 * Registered as Thought.SetDynamicWallpaper, this command lets the user choose an image file and
 * stores its path against the current thought. The dialog starts in a stored folder and offers one
 * file filter chosen by platform. Only a confirmed, non-empty selection changes anything; it saves
 * the path and remembers that file's directory for the next time the dialog opens.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    using System.IO;
    using Xwt;

    [_xx_xxxx_x__x_x______xx_("Thought.SetDynamicWallpaper")]
    public class _x_x___xxxxx__xx__xx___ : _xxx__xx___x_xxxxxxx_xx
    {
        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            var thoughtId = ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id;
            // The thought is resolved from the active model by the current item's Id. Its Id is
            // what gets passed to the storing call below.
            var thought = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._x_xx_xx__x___x______()._x_xxx__xx_xxxxxx_xxxx_x(
                    thoughtId);
            OpenFileDialog dialog = new OpenFileDialog(
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
                    DecodeString("äÎÏÙÓ¤ä\u0082½«¢\u0094\u009A\u009AncrO~JADZ2,\"y\n\u000C\u0018\u001F\u001F", "îQG\u0019.Ø\u008D4"), 0, false));
            dialog.CurrentFolder = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_xxx__x__x___x_xx_;
            FileDialogFilter filter;
            // Each branch builds one filter from a display name and three patterns. Only the
            // strings differ between macOS and other platforms.
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                filter = new FileDialogFilter(DecodeString("xU^!('", "&\u001D\u007Fn5Íå"),
                    new[] { DecodeString("=öz3/¾", "³IT÷nÒ\u009AÆ"), DecodeString("\u008E<ôR`¬û", "¯\u008C\u0084¤èOåà¦"),
            DecodeString("èñÁ", "Dµ³êsPcý\u0005N") });
            else
                filter = new FileDialogFilter(DecodeString("$8)X}Ä", "îÛ§"), new[] {
                    DecodeString("\u0087\u009AÑ²®", "té9\u0016yÎ\u0097?ñ\u008A÷Ù¥"), DecodeString("ÜÓo|v}", "\u0084Ë/wXå\u008E"), DecodeString("´\u008BÜÝÝ", "v`øÎ\u0008À")});
            dialog.Filters.Add(filter);
            // The filter is added to the list and also made active, so the dialog opens already
            // filtering by it.
            dialog.ActiveFilter = filter;
            // Cancelling, or confirming without a file name, skips both updates, so the stored
            // path and the remembered folder stay unchanged.
            if (dialog.Run() && !string.IsNullOrEmpty(dialog.FileName))
            {
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.___xxx____x_x______xx(thought.Id, dialog.FileName);
                // Storing the parent directory makes the next dialog start beside the file just
                // chosen.
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_xxx__x__x___x_xx_ = Directory.GetParent(dialog.FileName).FullName;
            }
        }

        static string DecodeString(string encoded, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = encoded.ToCharArray();
            for (int i = 0; i < chArray.Length; i++) chArray[i] = (char)(chArray[i] ^ (chKey + i * 7) % 255);
            return new string(chArray);
        }
    }
}
