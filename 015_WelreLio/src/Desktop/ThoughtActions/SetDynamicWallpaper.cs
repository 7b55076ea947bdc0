/*
 * Lets the user pick an image file and set it as the wallpaper of the current thought. Execute
 * first resolves the thought record by id. It then opens a file dialog that starts in the
 * remembered image folder, with a filter chosen for Windows or for other platforms. On
 * confirmation it stores the file as the wallpaper and saves that file's folder for the next time.
 */
using System;
using System.IO;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Entities;

namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.SetDynamicWallpaper")]
    public class SetDynamicWallpaper : _BaseThoughtThoughtAction
    {
        protected override void Execute(ThoughtActionContext context)
        {
            // The id and the record are taken before the dialog runs, so the wallpaper goes to the
            // thought that was current when the action started.
            Guid id = BaseThoughtAction.CurrentThought.Id;
            var thought = BaseThoughtAction.Brain.GetThoughtTable().FindById(id);

            var dialog = new OpenFileDialog(LanguageDatabase.Translate(DecodeString("ÏûøÌÈÉ\u009Bï¦¾\u0095¡±\u0087\u0080\u009D\u0098Tk}toG]QIl\u001D9#2\0", ""), 0, false));
            ModalHelper.PrepareForModal();
            dialog.CurrentFolder = AppGlobals.Settings.LastImageFolder;

            FileDialogFilter filter;
            // The first argument labels the filter and the rest are file patterns; Windows and
            // other platforms get separate sets.
            if (SystemPlatform.IsWindows)
            {
                filter = new FileDialogFilter(DecodeString("\u0085¯ö¡\u0008½W9§Üë¶÷¼", "\u0006árð×BHþ[B\u001B"),
                    DecodeString("\u0089ñ&\u0005²2³è°Ñxé", "\u00AD7Ø-1q\u0016"),
                    DecodeString("c`ry", "¼ð\u0004W"),
                    DecodeString("\u0086\u0093b", "»Q>«\u0014ø\u008D"));
            }
            else
            {
                filter = new FileDialogFilter(DecodeString("ëÄÑÐÛ¶", "\ráÆìZ\u008C\u008E/Óã\u00AD"),
                    DecodeString("ex7\u0014\u000C", "Ã\u00ADÂóè×çÊ¥¡."),
                    DecodeString("/\"yjDO", "10YJ:eBá%Æ·"),
                    DecodeString("V\u00ADúÿÿ", "\u009B,0\u0084}GÚTs©"));
            }
            dialog.Filters.Add(filter);
            // Setting the filter as active as well as adding it makes it the one applied when the
            // dialog opens.
            dialog.ActiveFilter = filter;
            // Cancelling, or confirming with an empty file name, leaves both the wallpaper and the
            // saved folder unchanged.
            if (dialog.Run() && !string.IsNullOrEmpty(dialog.FileName))
            {
                BaseThoughtAction.Brain.SetWallpaper(thought.Id, dialog.FileName);
                // Only the parent directory is kept; choosing /a/b/pic.png stores /a/b.
                AppGlobals.Settings.LastImageFolder = Directory.GetParent(dialog.FileName).FullName;
            }
        }

        /// <summary>
        /// Each character is XORed with (sum of the first four key chars + 7i) % 255.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
