// Gap: this folder's main window as API.PresentMainWindow and the menu conditions use it (the window in front); declared nowhere under
// this name, its fullest copy (_xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) is not built yet. Only the
// members this folder's built files call.

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class __x___x_x__xxxx_xx_x___x : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static __x___x_x__xxxx_xx_x___x Current { get; private set; }

        /// <summary>The brain shown in this window; null while none is open. The BrainVisible, ThoughtFocused and CursorInTable
        /// conditions read it as their twins (ValviDex/Keyboard) read WelreLioContext.Brain.</summary>
        public WelreLioContext.BrainContext Brain { get; set; }
    }
}
