/*
 * Opens the sync settings popup for the brain shown in the main UI, placed directly below a
 * toolbar button found by name. The command is disabled when no brain is open or when that brain's
 * sync is paused.
 */
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.SyncSettings")]
    public class SyncSettingsCommand : CommandBase
    {
        protected override void Execute(CommandContext context)
        {
            // Other popups are closed before the button is looked up and the new popup is shown.
            MainUi.ClosePopups(false);
            ToolbarButton button = MainUi.Toolbar.Buttons.Find(Decode("Axpqq\u0008~MU!", ""));
            Xwt.Rectangle bounds = App.Screen.GetBounds(button.Widget);
            var syncSettingsPopup = new SyncSettingsPopup(button.Widget);
            syncSettingsPopup.SetBrain(MainUi.BrainView.Brain);
            // Lines the popup's left edge up with the button and its top with the button's bottom
            // edge, so a button at Y 40 with height 30 puts the popup at Y 70.
            syncSettingsPopup.X = bounds.X;
            syncSettingsPopup.Y = bounds.Y + bounds.Height;
            syncSettingsPopup.Show();
        }

        public override bool IsEnabled(CommandContext context)
        {
            return CommandBase.HasOpenBrain && !(CommandBase.BrainWindow.Brain.CollaborationMode == CollaborationMode.SyncPaused);
        }

        /// <summary>
        /// The key must have at least four characters, because the seed reads key[0] to key[3].
        /// </summary>
        private static string Decode(string text, string key)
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
