// Join: this folder's dialog base __x_x_x_xxxx________x_xx, declared nowhere. Its dialogs, set against the
// readable twins, pair it with the window/button dialog base (_xx_xxx__xxx_xx_x_x_xx__.cs against
// Desktop/ConflictResolutionDialog.cs, _____xx_xx_x_x___x___x_.cs against Windows/Diagnostics/DiagnosticsWindow.cs:
// WindowBase, the base of the built button dialog DialogWindow) and its members with the default button and the
// result. It derives from DialogWindow and hands them on.
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class __x_x_x_xxxx________x_xx : WelreLio.Dialogs.DialogWindow
    {
    }
}
