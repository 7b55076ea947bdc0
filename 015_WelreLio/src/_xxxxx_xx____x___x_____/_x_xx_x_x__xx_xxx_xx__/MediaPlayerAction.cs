/*
 * Base for media actions. It reaches the current media through a null-conditional chain from a
 * static app object's active panel. It enables the action only when that media exists and one of
 * its string properties is non-empty, and it hands execution to ExecuteMediaAction, which
 * subclasses implement.
 */
using WelreLio.__xx_x____x_xx__xxxx.__xxxx_x___xx__xxxxx.__x_xxxxx___x_x_x_x;
using WelreLio.___xx__xx___x______x__xx__x.___xx_x_xxx____x________x;
using static WelreLio.___xxxx____x___x___xx_x_.____xx_xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    public abstract class MediaPlayerAction : __xx_xxx___xx__xx_x___
    {
		protected abstract void ExecuteMediaAction(_xx_xx___x_xxxxx_xx__x__ context);

        /// <summary>
        /// Any null link gives null rather than throwing. The enable check tests CurrentMedia, not
        /// this final property.
        /// </summary>
        protected IMediaPlayer MediaPlayer => 
            __xx____xx_x_xxxx__xx__x._xx___x_xx__xxx_xxxxxx_x?.
            ActivePanel?.__xx_x___xx_x_xxxxxxx_x_?.
            __xx__x___xx____x_xxx___?._x_x_x_xxxxx___x__xx_x__;

        protected ____xxx__xxx_xx__xx__x_ CurrentMedia =>
            __xx____xx_x_xxxx__xx__x._xx___x_xx__xxx_xxxxxx_x?.
            ActivePanel?.__xx_x___xx_x_xxxxxxx_x_?.
            __xx__x___xx____x_xxx___;

        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) =>
            CurrentMedia != null &&
            !string.IsNullOrEmpty(CurrentMedia._xxxxx_xxx_x_xx_xx_x__);

        protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ context) =>
            ExecuteMediaAction(context);

    }


}
