/*
 * Calls a media player method, then gets a handler of a fixed type from AppController and runs it
 * with the same context. The player call always comes first.
 */
using WelreLio.__x___x__x__x___xxx_x._xx__x_x_____x_x_x_xx;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Media.Open")]
    public class OpenMediaAction : MediaPlayerAction
    {
		protected override void ExecuteMediaAction(_xx_xx___x_xxxxx_xx__x__ context)
        {
            MediaPlayer._xxxxx___xxx_x_x_xx_xxxx();

            var handler =
                AppController.
                __xx_x__xx__xxxx_xx_xxx_<_xxxx____xxx__x__x__xx__>();

            handler.__xx___x__x_x____x_xx_x_(context);
        }

    }


}
