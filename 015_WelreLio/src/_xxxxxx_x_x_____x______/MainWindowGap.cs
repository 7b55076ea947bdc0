// Gap: this folder's main window as the menu conditions take it (_x__xxx___x_x__x_x_x____: is the condition true for this
// window); declared nowhere under this name, as the main windows of the other scrambled folders (their MainWindowGap.cs files); its fullest copy
// (_xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) is not built. Only the members this folder's built files call.
// Its brain is the one the conditions' twins read (ValviDex/Keyboard: WelreLioContext.Brain), as in ___x____x_x__x_x_x__xxx_/MainWindowGap.cs.
namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class _x_xxx_xxx___xx___xxxxx_ : Xwt.Window
    {
        /// <summary>The brain shown in this window; null while none is open (BrainVisible tests that; LinkFocused, ThoughtFocused
        /// and CursorInTable read its user and notes editor as their twins read WelreLioContext.Brain).</summary>
        public WelreLioContext.BrainContext Brain { get; set; }
    }
}
