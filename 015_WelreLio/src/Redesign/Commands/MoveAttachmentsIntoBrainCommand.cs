/*
 * Defines the move variant of the import command, which brings the selected thoughts' external
 * attachments into the brain. It only sets the mode; the inherited code does the rest.
 */
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveAttachmentsIntoBrainCommand : ImportAttachmentsCommand
    {
        #region MoveAttachmentsIntoBrainCommand

        public MoveAttachmentsIntoBrainCommand()
        {
            // The mode is read by the base class when it builds title keys and when it calls
            // App.Brain.ImportAttachments.
            importMode = AttachmentImportMode.Move;
        }

        #endregion
    }
}
