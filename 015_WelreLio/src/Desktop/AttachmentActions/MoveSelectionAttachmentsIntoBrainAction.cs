using WelreLio.Core.Data;

namespace WelreLio.Desktop.AttachmentActions;

[DisplayName("Attachment.MoveSelectionAttachmentsIntoBrain")]
public class MoveSelectionAttachmentsIntoBrainAction : SelectionAttachmentsIntoBrainActionBase
{
	public MoveSelectionAttachmentsIntoBrainAction()
	{
		createActionItemType = AttachmentTransferType.Move;
	}
}
