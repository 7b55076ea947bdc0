// Gap: this folder's main window as CommandHandler use it (the window in front, and a new one); declared nowhere under
// this name, its fullest copy (_xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs) is not built yet. Only the
// members this folder's built files call (and the brain the CursorInTable and ThoughtFocused conditions read).
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _xx_x___xxx__x_x_x_xx_x_ : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static _xx_x___xxx__x_x_x_xx_x_ _xx_xx__x__x_x_x___xx_x { get; private set; }

        /// <summary>Opens a new main window; it becomes the one in front until it closes.</summary>
        public static _xx_x___xxx__x_x_x_xx_x_ __xxx_xx_________x_x_xx_(Guid? userId)
        {
            var window = new _xx_x___xxx__x_x_x_xx_x_();
            window.Closed += (sender, e) =>
            {
                if (_xx_xx__x__x_x_x___xx_x == window)
                    _xx_xx__x__x_x_x___xx_x = null;
            };
            _xx_xx__x__x_x_x___xx_x = window;
            return window;
        }

        /// <summary>The brain shown in this window, as the conditions read it (CursorInTableCondition; its twin in
        /// ValviDex/Keyboard reads the same chain on WelreLioContext.Brain); null while none is open.</summary>
        public WelreLio.WelreLioContext.BrainContext __xx_x_xxxx_xx_x_xxx___x { get; set; }
    }
}
