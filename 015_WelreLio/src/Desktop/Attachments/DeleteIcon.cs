/*
 * Menu command that removes a thought's attachment-sourced icon, acting on the details panel's
 * thought when one is open, otherwise on the menu's source thought.
 */
using WelreLio.Data.DataRows;
using WelreLio.Model;

namespace WelreLio.Desktop.Attachments
{
    [PluginDescription("Icon.DeleteIcon")]
    public class DeleteIcon : ThoughtMenuItem
    {
        public override bool IsVisible(ViewData viewData)
        {
            // With a details panel, an icon attachment must also exist for the thought; without
            // one, only file browser mode, icon source and importable data are checked.
            return DetailsPanel.Current != null ? DetailsPanel.Current.CurrentThought.Icon.Source == IconSource.Attachment && ((BrainModel)CurrentBrain).GetAttachment(AttachmentRole.Icon, ((EntityRow)DetailsPanel.Current.CurrentThought).Id) != null : FileBrowserMode && ((Thought)SourceOwnerElement).Icon.Source == IconSource.Attachment && ContainsImportableData;
        }

        protected override void ExecuteCommand(ViewData viewData)
        {
            Thought result = DetailsPanel.Current != null ? DetailsPanel.Current.CurrentThought : (Thought)SourceOwnerElement;
            if (result.Icon.Source == IconSource.Attachment)
            {
                // Loads the thought's internal attachments and takes the first one of icon type.
                Attachment attachment = ((BrainModel)CurrentBrain).GetAttachmentCache(((EntityRow)result).Id, Attachment.Location.Internal, true).Item.Find((Attachment a) => a.Type == AttachmentType.Icon);
                ((BrainModel)CurrentBrain).DeleteAttachmentCache(((EntityRow)attachment).Id, true);
                if (DetailsPanel.Current != null)
                {
                    // Refreshes the panel so it no longer shows the deleted icon.
                    DetailsPanel.Current.UpdateThought();
                }
            }
        }
    }
}
