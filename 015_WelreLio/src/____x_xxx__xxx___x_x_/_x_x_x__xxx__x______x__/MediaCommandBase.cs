/*
 * Base class for media commands. It finds the media view and player by following a
 * null-conditional chain from one shared holder. The availability check requires that view, and
 * execution is passed on unchanged to the subclass's ExecuteMediaCommand.
 */
using _xxxxx__xx__x_x__x___x;
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____xxxxx__x___x______xx_;
using WelreLio._x__x_xxxxx_xxx_x_x__xx.____xxx___x____xxx__x;
using WelreLio.___xx__xx_____x______x;
using WelreLio._xxxxxx___xxx____xx_x__x.____x___x___x_x_____x_;
using WelreLio._x_x__x__x_xx_x_x______x;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xx__xxx_xxx___xx_xx_x;
using WelreLio.Design;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    public abstract class MediaCommandBase : ______x_x___x_x___x_
    {
        protected abstract void ExecuteMediaCommand(__xx____x__xx___x______x context);

        protected IMediaPlayer MediaPlayer
        {
            get
            {
                // If any link in the chain is null, the result is null. The player sits one step
                // past MediaView, so it can be null even when the view exists.
                return _x__x_xx_xx_xx_xx___._x___xx__xx_xx___x___xxx?._xxxxxxxxxx____xx_____x?._x_x__x_xxxx__x__xx_?._x___x_x__xx_xxx_x___x_?._x_x____xxxxx_____x_x__x;
            }
        }

        protected __x_xxxxxx____xx____xx__ MediaView
        {
            get
            {
                return _x__x_xx_xx_xx_xx___._x___xx__xx_xx___x___xxx?._xxxxxxxxxx____xx_____x?._x_x__x_xxxx__x__xx_?._x___x_x__xx_xxx_x___x_;
            }
        }

        /// <summary>
        /// Returns false when the view is missing or its string member is null or empty. A true
        /// result does not guarantee that MediaPlayer is non-null.
        /// </summary>
        public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context)
        {
            return MediaView != null && !string.IsNullOrEmpty(MediaView._xx_x__xxx__x___x____);
        }

        protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
        {
            // Subclasses get the context only through this call and do not repeat the availability
            // check.
            ExecuteMediaCommand(context);
        }
    }
}
