/*
 * Toolbar form of the location editor command: it is always visible, enabled by the same test the
 * base class uses for visibility, kept out of the main and context menus, and uses the base
 * Execute.
 */
using WelreLio.Core;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.EditLocationToolbar")]
	public class CommandEditLocationToolbar : CommandEditLocation
	{
		public override bool IsVisible(CommandContext context)
		{
			return true;
		}

		public override bool IsEnabled(CommandContext context)
		{
			return CanEdit && SelectedAttachments.Count == 1 && SelectedAttachments[0].Type == AttachmentEntry.AttachmentType.Url;
		}

		public override bool ShowInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool ShowInContextMenu
		{
			get
			{
				return false;
			}
		}
	}
}
