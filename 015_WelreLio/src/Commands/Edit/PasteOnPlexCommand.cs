/*
 * Pastes clipboard content onto the plex: the command is visible and enabled only while a paste
 * action exists, shows that action's title, and runs it with the plex target. Each member rebuilds
 * the action from the clipboard, so each one matches the current content but repeats the
 * inspection on every call.
 */
using WelreLio.Core;

namespace WelreLio.Commands.Edit
{
    [Command("Edit.PasteOnPlex")]
    public class PasteOnPlexCommand : PasteCommandBase
    {
        public override bool IsVisible(CommandContext context) => PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource) != null;

        public override bool IsEnabled(CommandContext context) => PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource) != null;

        public override string GetTitle(CommandContext context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource);
            if (action != null)
            {
                return action.Title;
            }

            // Without an action, the title falls back to a localization key built from a fixed
            // prefix plus the command's id.
            return Localization.GetText(Decode("y.%\"73\0E", "") + CommandId);
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected override void OnExecute(CommandContext context)
        {
            // If the clipboard changed after enablement and no action remains, execution does
            // nothing.
            PasteAction action = PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource);
            if (action != null)
            {
                action.Perform(PasteAction.PasteTarget.Plex);
            }
        }

        public PasteOnPlexCommand()
        {
        }
    }
}
