// Gap: an attachment together with where its file was resolved to, as BrainContext hands them out
// (GetAttachmentsForDisplay, GetResolvedAttachments) and the notes view asks the icon for
// (Ixlerio.View.IIxlerioNotesEditor.GetLocalUrlToIconFile); declared nowhere. The built callers only name it.
namespace WelreLio.Client
{
    public class ResolvedAttachment
    {
    }
}
