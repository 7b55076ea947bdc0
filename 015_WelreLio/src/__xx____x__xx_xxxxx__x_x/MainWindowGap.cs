// Gap: this folder's main window as LaunchCommandHandler's PresentMainWindow use it (the window in front, and a new one); declared nowhere under
// this name, its fullest copy (_xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs) is not built yet. Only the
// members this folder's built files call.
using System;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x_x_xxxx__xx_______xx : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static _x_x_xxxx__xx_______xx __xx_xx_xx___xx___xxxx_ { get; private set; }

        /// <summary>Opens a new main window; it becomes the one in front until it closes.</summary>
        public static _x_x_xxxx__xx_______xx ____x_x____xx____xx_x__x()
        {
            var window = new _x_x_xxxx__xx_______xx();
            window.Closed += (sender, e) =>
            {
                if (__xx_xx_xx___xx___xxxx_ == window)
                    __xx_xx_xx___xx___xxxx_ = null;
            };
            __xx_xx_xx___xx___xxxx_ = window;
            return window;
        }
    }
}
