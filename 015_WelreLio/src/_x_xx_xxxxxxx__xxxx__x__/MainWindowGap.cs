// Gap: this folder's main window as AppCommandHandler use it (the window in front, and a new one); declared nowhere under
// this name, its fullest copy (_xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs) is not built yet. Only the
// members this folder's built files call: beside the window in front, the brain it shows, which the menu conditions of
// ICursorInTable.cs read as their twins (_x_x_x_________xx_____x/CursorInTableCondition.cs, ThoughtFocusedCondition.cs) read
// WelreLioContext.Brain.
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class _xxxx__x__x___xx_xxx____ : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static _xxxx__x__x___xx_xxx____ _x_x__xxx_x_x_x_xx___xx_ { get; private set; }

        /// <summary>Opens a new main window; it becomes the one in front until it closes.</summary>
        public static _xxxx__x__x___xx_xxx____ _xx_xxx___x_x______xx_()
        {
            var window = new _xxxx__x__x___xx_xxx____();
            window.Closed += (sender, e) =>
            {
                if (_x_x__xxx_x_x_x_xx___xx_ == window)
                    _x_x__xxx_x_x_x_xx___xx_ = null;
            };
            _x_x__xxx_x_x_x_xx___xx_ = window;
            return window;
        }
    }
}
