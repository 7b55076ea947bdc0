/*
 * Removes a thought's custom icon by deleting its icon attachment. Both methods prefer the thought
 * open in the icon editor over the selected thought. In the editor case, CanExecute also requires
 * an icon attachment to exist; otherwise it requires edit rights. After the deletion, an open
 * editor reloads its icon.
 */
using WelreLio.Core.Entities;
using WelreLio.Model;

namespace WelreLio.Desktop.Actions.Icons
{
	[ActionHandler("Icon.DeleteIcon")]
	public class DeleteIconAction : BrainAction
	{
		public override bool CanExecute(ActionArgs args)
		{
			if (IconEditor.Current != null)
			{
				return IconEditor.Current.Thought.Icon.Kind == IconKind.Custom && ((Brain)BrainAction.Brain).HasAttachments(AttachmentFilter.Icon, IconEditor.Current.Thought.Id);
			}
			return BrainAction.HasSelectedThought && BrainAction.SelectedThought.Icon.Kind == IconKind.Custom && BrainAction.CanEditThought;
		}

		protected override void Execute(ActionArgs args)
		{
			Thought thought = ((IconEditor.Current == null) ? BrainAction.SelectedThought : IconEditor.Current.Thought);
			if (thought.Icon.Kind == IconKind.Custom)
			{
				// The first attachment of type Icon in the thought's icon group is the one that
				// gets deleted.
				Attachment iconAttachment = ((Brain)BrainAction.Brain).GetAttachments(thought.Id, Attachment.Group.Icon, showError: true).Item.Find((Attachment attachment) => attachment.Type == AttachmentType.Icon);
				((Brain)BrainAction.Brain).DeleteAttachment(iconAttachment.Id, showError: true);
				if (IconEditor.Current != null)
				{
					IconEditor.Current.ReloadIcon();
				}
			}
		}
	}
}
