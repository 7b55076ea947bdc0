// Gap: this folder's main window, the type _x_x___x_x______x___.cs (the base of the menu conditions) hands its handlers; declared nowhere under this name, its fullest
// copy (_xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs) is not built yet. No member of it is called by this
// folder's built files yet, beside the brain view the BrainVisible and LinkFocused conditions read: its twin conditions
// (ValviDex/Keyboard) read the same chain (Brain.ActiveUser.ActiveHt.ActiveLink) on WelreLioContext.Brain.
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class ___x__xx_x____x___x_xxx_ : Xwt.Window
    {
        /// <summary>The brain shown in this window; null while none is open.</summary>
        public WelreLioContext.BrainContext __x__x_xx____xxx__x_x_xx { get; set; }
    }
}
