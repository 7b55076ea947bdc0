// Gaps of BrainFilePathResolverFactory.cs, declared nowhere: the factory interface it implements in this namespace
// (nothing calls the factory through it, so it has no member yet) and the folder layout it takes the attachment root from.
namespace WelreLio.Backup.FileManagement
{
    public interface IBrainFilePathResolverFactory
    {
    }

    public class BrainFolderLayout
    {
        public string AttachmentPayloadRoot { get; set; }
    }
}
