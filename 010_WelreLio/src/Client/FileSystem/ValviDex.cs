using WelreLio.Sys;
using WelreLio.Sys.Attachments;

namespace WelreLio.Client.FileSystem;

public class AttachmentCallbackState()
{
    public List<Attachment> Attachments { get; set; }

    public SerializableThoughtNailArguments? Arguments { get; set; }
}

public sealed class AttachmentSourceDirectoryVerifier() : IAttachmentSourceDirectoryVerifier
{
    public void VerifySourceDirectory(Guid brainId,
        Attachment.IThoughtNail thoughtNail,
        IBrainAPISettingsService settingsService)
    {
    }
}
