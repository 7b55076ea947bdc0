// Gap: this folder's main window, the type MenuStateHandler.cs (the base of the menu-state handlers) hands its handlers; declared nowhere under this name, its fullest
// copy (_xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) is not built yet. Only the brain view the ThoughtFocused
// and CursorInTable handlers read: their twins (ValviDex/Keyboard) read the same chains on WelreLioContext.Brain.
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class __x_xx_x_____xx_x_xxxx_x : Xwt.Window
    {
        /// <summary>The brain shown in this window; null while none is open.</summary>
        public WelreLioContext.BrainContext Brain { get; set; }
    }
}
