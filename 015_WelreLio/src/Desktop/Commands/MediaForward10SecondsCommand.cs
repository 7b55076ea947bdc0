/*
 * Seeks the current media forward ten seconds through the player's SkipSeconds.
 */
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [Command("Media.Forward10Seconds")]
    public class MediaForward10SecondsCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.SkipSeconds(10d);
        }
    }
}
