/*
 * Menu command that opens the selected brain in the current tab. It shows only when no brain is
 * already open. Local and synced brains always qualify, and remote ones only when they are not
 * already open elsewhere. The new-brain placeholder skips the availability check and gets its own
 * decoded title.
 */
using WelreLio;
using WelreLio.BrainModel;
using ValviDex.Brains;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.OpenBrain")]
    public class OpenBrainEntry : BrainContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            // Only remote brains are checked against OpenBrains; local and synced brains are never
            // excluded by that check.
            return HasBrain && !ContextualMenuEntry.IsBrainOpen && (Brain.Location == BrainLocation.Local || Brain.Location == BrainLocation.Synced || (Brain.Location == BrainLocation.Remote && !Services.OpenBrains.IsOpen(Brain)));
        }
        /// <summary>
        /// For the new-brain placeholder it returns a fixed decoded text and ignores count and
        /// text; for any other brain it uses the base title.
        /// </summary>
        protected string GetTitle(int count, string text = null)
        {
            if (Brain.IsNewBrainPlaceholder)
            {
                return DecodeString("O|wLIAR\u0013\u0006930\u000EI*\u001A\u000BíæþùûäßÕÒ¬", "A\u0019#\u008EÒ%Þ]");
            }

            return base.GetTitle(count, text);
        }

        protected override void Execute(MenuEntryContext context)
        {
            // The placeholder opens directly. Any other brain opens only if EnsureBrainAvailable
            // returns true, and a false result leaves the tab unchanged.
            if (Brain.IsNewBrainPlaceholder || DesktopApp.EnsureBrainAvailable(Brain.AccessorId, Brain.BrainId, false))
            {
                DesktopApp.Tabs.OpenBrain(Brain);
            }
        }

        public override bool SupportsMultiSelection
        {
            get
            {
                return false;
            }
        }

        public override bool ShowsInToolbar
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same XOR scheme as the other entries and reads only the first four characters
        /// of key.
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
    }
}
