/*
 * Media action registered as Media.Back10Seconds that passes -10 to one media player method.
 */
namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Media.Back10Seconds")]
    public class Back10SecondsMediaAction : MediaPlayerAction
    {
		protected override void ExecuteMediaAction(_xx_xx___x_xxxxx_xx__x__ context)
        {
            MediaPlayer._x___xxx__xxx____xxxx_xx(-10);
        }

    }


}
