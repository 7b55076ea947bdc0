/*
 * Configures the shared selection-transfer base to copy, rather than move, selected external
 * attachments into the current brain.
 */
using WelreLio.Core.Data;

namespace WelreLio.Desktop.AttachmentActions;

[DisplayName("Attachment.CopySelectionAttachmentsIntoBrain")]
public class CopySelectionAttachmentsIntoBrainAction : SelectionAttachmentsIntoBrainActionBase
{
	public CopySelectionAttachmentsIntoBrainAction()
	{
		createActionItemType = AttachmentTransferType.Copy;
	}
}
