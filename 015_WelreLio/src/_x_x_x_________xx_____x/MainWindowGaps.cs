// Gap: this folder's main window as its menu conditions take it (the condition base _x___x_xx__xx_x____x__ and the
// BrainVisible condition: window != null && window's shown brain != null); declared nowhere under this name. As in the
// twin folders' conditions (_x_x__xxx_x____xxx_x_xx/MainWindowGap.cs), only the member the built conditions read.
namespace WelreLio._x_x_x_________xx_____x
{
    public partial class __x_xx__xxxx_x___xxxx__ : Xwt.Window
    {
        /// <summary>The brain shown in this window; null while none is open.</summary>
        public object _x_xx__xx__x__x_x_xx_ { get; set; }
    }
}
