/*
 * Pastes onto the active attachment source as an item, inheriting visibility and title from the
 * plex command but disabled for plex-only actions such as note data.
 */
namespace WelreLio.Commands.Edit
{
    [Command("Edit.PasteOnItem")]
    public class PasteOnItemCommand : PasteOnPlexCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource);
            if (action != null)
            {
                return !action.PlexOnly;
            }

            return false;
        }

        protected override void OnExecute(CommandContext context)
        {
            // The action is rebuilt here, so it reflects the clipboard at execution time.
            PasteAction action = PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource);
            if (action != null)
            {
                action.Perform(PasteAction.PasteTarget.Item);
            }
        }

        public PasteOnItemCommand()
        {
        }
    }
}
