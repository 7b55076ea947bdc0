/*
 * Renames the current brain through a menu command that is shown whenever a brain exists and
 * enabled only when that brain is writable and the user may manage it. Execute opens a modal text
 * dialog prefilled with the current name and collects the entered text through a callback. A
 * non-blank result goes to a rename operation from the factory, which receives the brain first and
 * the name second before it runs.
 */
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.RenameBrain")]
    public class RenameBrainCommand : BrainCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            return HasBrain && !Brain.IsReadOnly && CanManageBrain;
        }

        public override bool IsVisible(CommandContext context)
        {
            return HasBrain;
        }

        protected override void Execute(CommandContext context)
        {
            // Read into a local before the modal dialog opens, so the operation gets the brain
            // that was current when the command started.
            Brain brain = Brain;
            string newName = null;
            TextInputDialog dialog = new TextInputDialog(Localization.GetText(Decode("", "[¢\u0003\u0080ùÃö(5¾\u000Ef¢"), 0, false),
                Localization.GetText(Decode("", "@\u0017\u001EPû"), 0, false), Brain.Name, 1024, (string text) =>
                {
                    newName = text;
                }, false);
            dialog.ShowModal(CommandBase.ParentWindow);
            // newName stays null if the callback never runs, so cancelling, like a blank or
            // whitespace-only entry, leaves the brain unchanged.
            if (!string.IsNullOrWhiteSpace(newName))
            {
                RenameBrainOperation operation = App.Factory.Create<RenameBrainOperation>();
                operation.SetBrain(brain);
                operation.SetNewName(newName);
                operation.Run(false);
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters cut to 16 bits, so the key needs at least four characters.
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
