/*
 * Restores a forgotten thought. The command is shown only while the active thought carries a
 * forgotten timestamp, and it is enabled only when access rules allow editing that thought.
 * Executing it asks the brain to remember the thought, then refreshes the plex if one exists.
 */
namespace WelreLio.Desktop.Commands
{
    [Command("Thought.RememberThought")]
    public class RememberThoughtCommand : CommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return this.IsVisible(context) && DesktopApp.Access.CanEdit(CommandBase.ActiveThought.BrainId, CommandBase.ActiveThought.Id);
        }

        public override bool IsVisible(CommandContext context)
        {
            if (!CommandBase.HasActiveThought)
            {
                return false;
            }
            // The forgotten state is read from the brain's thought info for the active id, not
            // from the ActiveThought object.
            WelreLio.Core.Model.Thought thought = CommandBase.Brain.GetThoughtInfo(CommandBase.ActiveThought.Id).Thought;
            return thought != null && thought.ForgottenDateTime != null;
        }

        public override string GetText(CommandContext context)
        {
            // The lookup key is a decoded prefix plus the command name. The thought's display name
            // is its one argument, with an empty string used when no thought is active.
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Gd\u007FtAIJ\u001B", "") + CommandName, new string[]
            {
                CommandBase.ActiveThought == null ? "" : CommandBase.ActiveThought.DisplayName
            });
        }

        protected override void ExecuteCore(CommandContext context)
        {
            CommandBase.Brain.RememberThought(CommandBase.ActiveThought.Id);
            // With no plex there is nothing to refresh, so only the model changes.
            if (CommandBase.Brain.Plex != null)
            {
                CommandBase.Brain.Plex.Refresh();
            }
        }

        /// <summary>
        /// Keys shorter than four chars return the text unchanged. Otherwise each char is XORed
        /// with (s + 7*i) % 255.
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

        public RememberThoughtCommand()
        {
        }
    }
}
