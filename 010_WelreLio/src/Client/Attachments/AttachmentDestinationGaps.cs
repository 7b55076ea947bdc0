// Gap: the summary of edits that IAttachmentDestination.ApplyChanges records an attachment's change in, declared
// nowhere; the interface only names it.
namespace WelreLio.Client.Attachments
{
}
