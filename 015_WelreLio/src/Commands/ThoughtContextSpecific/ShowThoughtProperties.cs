/*
 * Opens a properties window for the selected plex item, or for the brains when nothing is
 * selected. Execute returns at once if a properties window is already current, so this command
 * never opens a second one. Otherwise it checks whether the selection is a tag and passes that
 * flag to the new window. It then fills the window, places it on the main window's screen and
 * shows it.
 */
using WelreLio.Client.Display;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Open thought properties/settings/details window.
    /// </summary>
    [CommandId("Thought.ShowThoughtProperties")]
    public class ShowThoughtProperties : AppCommand
    {
        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            return HasActiveThought;
        }

        /// <inheritdoc/>
        public override string Caption
        {
            // The caption is a fixed decoded string, not a Localizer lookup like the other
            // commands use.
            get { return Decode("ÓøóÈÍÝÞï\u008A½·´\u008AÅ¦\u0091n}h~itY]I%5:<9\u0010", "!+[èp½\u009B"); }
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            if (ThoughtPropertiesWindow.Current is not null)
            {
                return;
            }

            // isTag stays false when nothing is selected, because the kind can only be queried
            // through a selected item's key.
            bool isTag = false;
            PlexItem? thought = Plex.SelectedItem;
            if (thought is not null)
            {
                isTag = Plex.GetItemKind(thought.Key) == PlexItemKind.Tag;
            }

            ThoughtPropertiesWindow propertiesWindow = new ThoughtPropertiesWindow(Owner, Brain, Plex.CurrentBrain.Id, isTag);
            if (thought is not null)
            {
                propertiesWindow.ShowItem(Owner, thought);
            }
            else
            {
                propertiesWindow.ShowBrains();
            }
            propertiesWindow.PlaceOnScreen(MainWindow.Screen);
            propertiesWindow.Show();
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
