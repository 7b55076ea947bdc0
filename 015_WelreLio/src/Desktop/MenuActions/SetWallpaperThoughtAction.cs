/*
 * Lets the user pick an image file and sets it as the selected thought's wallpaper in the local
 * brain. The file dialog opens in the last folder used and uses a platform-specific filter. The
 * chosen file's folder is then saved back to settings for the next time.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Desktop.Data;
using WelreLio.Desktop.Helpers;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.SetDynamicWallpaper")]
    public class SetWallpaperThoughtAction : AbstractSetWallpaperThoughtAction
    {
        protected override void Execute(ActionContext context)
        {
            var id = MenuAction.SelectedThought.Id;
            // The thought is looked up before the dialog opens. The wallpaper is then set on this
            // thought's id.
            var thought = ((LocalBrain)MenuAction.Brain).GetThoughts().Find(id);

            var dialog = new OpenFileDialog(Localizer.GetText(Decode("Re", ""), 0, false));
            // Prepares for a modal dialog before the dialog runs.
            DialogHelper.PrepareModal();
            dialog.CurrentFolder = DesktopApp.Settings.LastWallpaperFolder;

            FileDialogFilter filter;
            // macOS and other systems get different filter names and extension lists.
            if (OperatingSystemInfo.IsMac)
            {
                filter = new FileDialogFilter(Decode("äÙÚ¥¬£", "ò\u0001Èð¢ÏE\n©"), new[]
                {
                    Decode("ÉÚÖ", "hÄ\u0099Üù^"),
                    Decode("->0;", "ø®§÷_\u0001\u0081ð\u00A0?ï[]"),
                    Decode("pii", "\u001E¬õ?w*âAá\u0086î"),
                });
            }
            else
            {
                filter = new FileDialogFilter(Decode("ÇøýÄÏÂ", ""), new[]
                {
                    Decode("·\u008AÁÂÞ", "ÑÂºN&Ðï£\u009DÛiÔ¥\u0092#"),
                    Decode("P¯âÿóú", "õØ8s\u0081"),
                    Decode("f}*\u000F\u000F", "\u0015æVùxÕ"),
                });
            }

            dialog.Filters.Add(filter);
            // The filter is both registered and made active, so the dialog opens already filtered.
            dialog.ActiveFilter = filter;

            // Cancelling, or confirming with an empty file name, leaves both the wallpaper and the
            // remembered folder unchanged.
            if (dialog.Run() && !string.IsNullOrEmpty(dialog.FileName))
            {
                ((LocalBrain)MenuAction.Brain).SetWallpaper(thought.Id, dialog.FileName);
                // Stores the parent directory of the chosen file, so the next dialog starts there.
                DesktopApp.Settings.LastWallpaperFolder = System.IO.Directory.GetParent(dialog.FileName).FullName;
            }
        }

        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
