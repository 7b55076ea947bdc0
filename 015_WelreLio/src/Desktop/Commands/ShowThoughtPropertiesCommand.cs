/*
 * Opens the properties dialog for the active item. It passes whether the item's visual lies in the
 * pinned zone, and places the dialog near that visual or centers it when there is no visual. The
 * dialog is then fitted to the main window's screen.
 */
using WelreLio.Client.Plex;

namespace WelreLio.Desktop.Commands
{
    [Command("Thought.ShowThoughtProperties")]
    public class ShowThoughtPropertiesCommand : CommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return CommandBase.HasActiveThought;
        }

        /// <summary>
        /// The icon name is decoded again on every read.
        /// </summary>
        public override string IconName
        {
            get
            {
                return Decode("", "êý\thuG\u0008Fhï");
            }
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // Does nothing while a properties dialog is already open.
            if (ThoughtPropertiesDialog.Current != null)
            {
                return;
            }
            // Without a visual the item counts as not pinned. A visual whose bounds fall in
            // PlexZone.Pinned gives true.
            bool isPinned = false;
            WelreLio.Client.Plex.ThoughtVisual visual = CommandBase.BrainView.ActiveVisual;
            if (visual != null)
            {
                isPinned = (CommandBase.BrainView.GetZone(visual.Bounds) == WelreLio.Client.Plex.PlexZone.Pinned);
            }
            ThoughtPropertiesDialog dialog = new ThoughtPropertiesDialog(CommandBase.Host, CommandBase.Brain, CommandBase.BrainView.ActiveItem.Id, isPinned);
            if (visual != null)
            {
                dialog.PositionNear(CommandBase.Host, visual);
            }
            else
            {
                dialog.CenterOnOwner();
            }
            dialog.FitToScreen(CommandBase.MainWindow.Screen);
            dialog.Show();
        }

        /// <summary>
        /// Each char is XORed with (s + 7*i) % 255, where s is the sum of the key's first four
        /// chars.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + (char)(i * 7)) % 255));
            }
            return new string(array);
        }

        public ShowThoughtPropertiesCommand()
        {
        }
    }
}
