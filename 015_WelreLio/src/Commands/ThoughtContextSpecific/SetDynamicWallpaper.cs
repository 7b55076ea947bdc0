/*
 * Lets the user pick a file and stores it as the active thought's dynamic wallpaper. Execute
 * captures the active thought and builds an open-file dialog that starts in the last used folder.
 * The dialog gets one preselected filter whose strings depend on Edition.IsPersonal, and it then
 * runs. When the user confirms a non-empty file name, the path is handed to the brain for that
 * thought and the file's parent folder is saved as the new last used folder. Cancelling changes
 * nothing.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Dialog to set as wallpaper any image or video file.
    /// </summary>
    [CommandId("Thought.SetDynamicWallpaper")]
    public class SetDynamicWallpaper : DynamicWallpaperCommand
    {
        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            //OPEN DIALOG
            Guid thoughtId = ActiveItem.Id;
            // The id is captured before the dialog opens, and the later SetDynamicWallpaper call
            // uses this lookup's Id rather than reading ActiveItem again.
            Thought? thought = Brain.GetThoughts().Find(thoughtId);

            OpenFileDialog dialogBox = new OpenFileDialog(Localizer.GetText(Decode("", ")ý!LA\u0004VÞ"), 0, false));
            Dialogs.PrepareModal();

            dialogBox.CurrentFolder = DesktopApp.Settings.LastUsedFolderPath;
            FileDialogFilter filter;

            // The two editions get different filters, each built from a name plus three further
            // strings.
            if (Edition.IsPersonal)
            {
                filter = new FileDialogFilter(Decode("ÛôÁÀËÆ", "\u0097&,¨IÝbH\u0005"),
                                                       Decode("%&:", ""), Decode("ÞË§®", ""), Decode("üýý", "\u0004AÓsy\u0084Poùæ:|"));
            }
            else
            {
                filter = new FileDialogFilter(Decode("ËäñðûÖ", ""), Decode("gz1\u0012\u000E", "â¬\u0016§±\u007F\u00A0"), Decode("\u009F\u0092©º´¿", ""), Decode(",#duE", "?ÅN²4E!\u001CAk¨\u008E1\u00AD¼"));
            }
            dialogBox.Filters.Add(filter);
            // Making the added filter active means it is the one preselected when the dialog
            // opens.
            dialogBox.ActiveFilter = filter;

            // ANALYZE THE DIALOG
            if (dialogBox.Run() && !string.IsNullOrEmpty(dialogBox.FileName))
            {

                //SET THE FILE AS THE BACKGROUND
                Brain.SetDynamicWallpaper(thought!.Id, dialogBox.FileName);

                // The folder is saved only after a successful pick, so the next dialog opens in
                // the folder this file came from.
                DesktopApp.Settings.LastUsedFolderPath = Directory.GetParent(dialogBox.FileName)!.FullName;
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 × position) % 255, where seed is the char sum of
        /// the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int position = 0; position < characters.Length; position++)
            {
                int mask = (seed + position * 7) % 255;
                characters[position] = (char)(characters[position] ^ mask);
            }
            return new string(characters);
        }
    }
}
