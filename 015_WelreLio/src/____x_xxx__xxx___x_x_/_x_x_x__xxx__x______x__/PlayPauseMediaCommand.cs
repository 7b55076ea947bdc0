/*
 * A command registered as "Media.PlayPause". It makes one parameterless player call, and its
 * availability check comes from MediaCommandBase.
 */
using WelreLio._xxx_x__xxxxx_xxx__x_x___x_.___xxxxx_x___x____x___x_;
using WelreLio._xxxxxx___xxx____xx_x__x.____x___x___x_x_____x_;
using WelreLio._x_x__x__x_xx_x_x______x;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xx__xxx_xxx___xx_xx_x;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    [_xx__x_x_x___xx__x_x___("Media.PlayPause")]
    public class PlayPauseMediaCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(__xx____x__xx___x______x context)
        {
            // No argument or player state is checked here, so what the call does depends entirely
            // on the player.
            MediaPlayer.______x_x_xxx_x____xx__();
        }
    }
}
