// Gap: the platform as Attachment.LearnAboutBrainBox (LearnAboutBrainBoxCommand.cs) reaches it to open its help page:
// PlatformServices.Current.OpenUrl(url); declared nowhere (the global namespace PlatformServices holds no Current). The
// front end hands its platform in as Current; until one does, the address goes to the launcher the other commands open
// addresses with (WebLauncher.OpenUrl, in the system's browser).
namespace WelreLio.Desktop.Commands
{
    public static class PlatformServices
    {
        public static CommandPlatform Current { get; set; } = new CommandPlatform();
    }

    public class CommandPlatform
    {
        /// <summary>Opens the address in the system's browser; answers whether it could be handed on.</summary>
        public virtual bool OpenUrl(string url) => WebLauncher.OpenUrl(url, true);
    }
}
