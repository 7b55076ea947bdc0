/*
 * Stops the inline player first, then hands the command context to the ExternalMediaViewer
 * obtained from ServiceLocator.
 */
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [Command("Media.Open")]
    public class MediaOpenCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.Stop();
            ServiceLocator.Get<ExternalMediaViewer>().Open(context);
        }
    }
}
