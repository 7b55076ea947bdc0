/*
 * Action registered as Media.PlayPause that calls a single media player method.
 */
namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Media.PlayPause")]
    public class PlayPauseMediaAction : MediaPlayerAction
    {
		protected override void ExecuteMediaAction(_xx_xx___x_xxxxx_xx__x__ context)
        {
            MediaPlayer.__x__xx__xx_xxxxxx_xx_x();
        }

    }


}
