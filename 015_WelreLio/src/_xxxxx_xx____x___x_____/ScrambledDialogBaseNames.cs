// Join: the window base of this folder's dialog base _xxx_x_x_xx_xxx__x______.cs, _xx____xx_xx_x_xxx__x___, declared nowhere
// under this name. Token alignment with its twin Dialogs/BaseDialog.cs (82%) pairs it with BaseWindow and the members the
// dialog base reaches through it with BaseWindow's: _x___xxxxxxxx__x_xx___xx is CloseAction, _xx_xx_x____xx_xx__xxx()
// GetBlockingDialog(), _xxxxx__x__xx_xxxx__xxxx() OnBeforeShow(), __xx___xx__xxx_xx_xx_x_(screen) EnsureOnScreen(screen) and
// __x___xx_x__xxxxx___x_x_() ReleaseResources().
// The dialogs of this folder (ChangeKindDialog, ShareWithUserDialog, WebSearchDialog, AboutThisSoftware ...) derive from
// _xx___xx____x_xxx__x__x, declared nowhere: they set and call the members the dialog base _xxx_x_x_xx_xxx__x______ declares
// under this folder's names (its result string _xx_x__x_x_xxxx__x_, default button __x__xxx_x__xx__x_x___, modal run
// _x_xxxxxxx__xxx__x_xx_(owner)); their readable twins name that base ButtonDialog. It is that dialog base.
global using _xx___xx____x_xxx__x__x = WelreLio._xxxxx_xx____x___x_____._xxx_x_x_xx_xxx__x______;
namespace WelreLio._xxxxx_xx____x___x_____
{
    public class _xx____xx_xx_x_xxx__x___ : WelreLio.BaseWindow
    {
        protected System.Action _x___xxxxxxxx__x_xx___xx { get => CloseAction; set => CloseAction = value; }

        protected Xwt.Window _xx_xx_x____xx_xx__xxx() => GetBlockingDialog();

        protected void _xxxxx__x__xx_xxxx__xxxx() => OnBeforeShow();

        protected void __xx___xx__xxx_xx_xx_x_(Xwt.Screen screen) => EnsureOnScreen(screen);

        protected void __x___xx_x__xxxxx___x_x_() => ReleaseResources();
    }
}
