/*
 * Defines the copy variant of the import command, which brings the selected thoughts' external
 * file and folder attachments into the brain. It sets only the import mode; the inherited code
 * does all the work.
 */
using Xwt;
using WelreLio.Logic;
using WelreLio.Data;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopyAttachmentsIntoBrainCommand : ImportAttachmentsCommand
    {
        #region CopyAttachmentsIntoBrainCommand

        public CopyAttachmentsIntoBrainCommand()
        {
            // The base class reads importMode for its title keys and for the brain import call, so
            // this choice drives both.
            importMode = AttachmentImportMode.Copy;
        }

        #endregion
    }
}
