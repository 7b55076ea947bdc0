/*
 * Seeks the current media back ten seconds by passing a negative offset to SkipSeconds.
 */
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [Command("Media.Back10Seconds")]
    public class MediaBack10SecondsCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.SkipSeconds(-10d);
        }
    }
}
