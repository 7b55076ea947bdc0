/*
 * Opens the import dialog for the active brain. The entry hides while AI note generation is
 * running or waiting for confirmation. It also hides when the brain cannot be edited and while a
 * window found by a decoded, localized name is already open.
 */
using WelreLio;
using WelreLio.BrainModel;
using WelreLio.Core;
using ValviDex.Brains;
using ValviDex.WelreLioWindows.ImportActivity;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.Import")]
    public class ImportEntry : ContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            // AI note generation is checked first, so import cannot start while notes are being
            // generated or are awaiting confirmation.
            if (AiNoteGeneration.IsNoteGenerationInProgress || AiNoteGeneration.IsNoteGenerationPendingConfirmation)
                return false;

            return Services.CanEditBrain && !Services.WindowManager.IsWindowOpen(Localizer.GetText(DecodeString("hE_YO0\u000F;8\u000C\u0008\t[(êþýý", "}\u0013j&¯ûÄ"), 0, false));
        }
        /// <summary>
        /// Uses the same scheme as the other entries: it sums the first four characters of key and
        /// XORs the character at index i with (sum + 7*i) % 255.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }
        protected override void Execute(MenuEntryContext context)
        {
            var dialog = new ImportDialog(ContextualMenuEntry.ActiveBrain);
            dialog.Run(ContextualMenuEntry.MainWindow);
        }
    }
}
