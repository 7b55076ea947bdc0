/*
 * Lets the user pick an image to use as the active thought's wallpaper. A file dialog opens in the
 * last image folder with a single filter, whose name and patterns differ on macOS. A confirmed,
 * non-empty choice is stored as the thought's wallpaper path, and its parent folder is saved for
 * next time.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    [Command("Thought.SetDynamicWallpaper")]
    public class SetDynamicWallpaperCommand : DynamicWallpaperCommandBase
    {
        protected override void ExecuteCore(CommandContext context)
        {
            // The thought is looked up before the dialog opens, and the path later goes to that
            // thought's id.
            System.Guid id = CommandBase.ActiveThought.Id;
            WelreLio.Core.Model.Thought thought = CommandBase.Brain.GetThoughts().Find(id);
            Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "SÁ7C%Ïí\u0004"), 0, false));
            FileDialogHelper.Prepare();
            dialog.CurrentFolder = AppSettings.Folders.LastImageFolder;
            // Exactly one filter is built, and it is also made the active filter, so the dialog
            // opens already filtered.
            Xwt.FileDialogFilter filter = (!WelreLio.Platform.IsMacOS) ? new Xwt.FileDialogFilter(Decode("ÍæóþÅÔ", "%l\u0092`Ê~bêÖî"), new string[]
            {
                Decode("rq\u000C\u001D\u0013", "¥³ó\u000B\u0095\u0001vG"),
                Decode("kf%&8\u0003", "&YqP²"),
                Decode("\u0098\u0097°©©", "")
            }) : new Xwt.FileDialogFilter(Decode("¹\u009A\u009Fahg", "0º\u0008ý¤NÀ "), new string[]
            {
                Decode("òïÁ", "2U!ïa\u001B¢"),
                Decode("", "7jµ\u0098DÇ\u00A0\u0092ßð"),
                Decode("", "µ#8ÙðÂ")
            });
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            // A cancelled dialog or an empty file name leaves both the wallpaper and the saved
            // folder untouched.
            if (dialog.Run() && !string.IsNullOrEmpty(dialog.FileName))
            {
                CommandBase.Brain.SetWallpaper(thought.Id, dialog.FileName);
                // GetParent returns the folder that holds the file; for example, a/b/c.png gives
                // a/b.
                AppSettings.Folders.LastImageFolder = Directory.GetParent(dialog.FileName).FullName;
            }
        }

        /// <summary>
        /// Returns the text unchanged when the key has fewer than four chars. Otherwise it XORs
        /// each char with the mask.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + (char)(i * 7)) % 255));
            }
            return new string(array);
        }

        public SetDynamicWallpaperCommand()
        {
        }
    }
}
