/*
 * Switches the media panel's player between playing and paused through one toggle call.
 */
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [Command("Media.PlayPause")]
    public class MediaPlayPauseCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.TogglePlayPause();
        }
    }
}
