/*
 * A toolbar command that keeps the inherited open behaviour and enabled state, but is hidden from
 * both the context menu and the main menu.
 */
namespace WelreLio.Desktop.Commands {
	[Command("Attachment.OpenAttachmentToolbar")]
	public class MainAttachementPanel : OpenAttachmentCommand
	{
		public override bool IsEnabled(Context vContext)
		{
			return base.IsEnabled(vContext);
		}

		public override bool ShowInContextMenu {
			get {
				return false;
			}
		}

		public override bool ShowInMainMenu {
			get {
				return false;
			}
		}
	}
}
