/*
 * Declares an attachment toolbar action that keeps the base enable rule but hides itself from both
 * menus and toolbars.
 */
namespace WelreLio.Desktop.AttachmentActions;
[DisplayName("Attachment.OpenAttachmentToolbar")]
public class OpenAttachmentToolbarAction : BaseActionWithMouseDragExclusion
{
	public override bool CheckEnabled(ActionEventArgs e) => base.CheckEnabled(e);

	public override bool CheckVisibleMenuItem => false;

	public override bool CheckVisibleToolbarItem => false;
}
