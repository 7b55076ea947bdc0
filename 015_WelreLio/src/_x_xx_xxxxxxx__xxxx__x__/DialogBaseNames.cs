// Join: this folder's dialog base _xxx_x_xxxx___x___xx_x, declared nowhere. Its dialogs, set against the
// readable twins, pair it with the button dialog (_xxx___x_x___xx_xx_x_x_x.cs against Desktop/Attachments/
// AttachmentSearchDialog.cs: DialogWindow; against Windows/Diagnostics/DiagnosticsWindow.cs: WindowBase).
// It derives from DialogWindow.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class _xxx_x_xxxx___x___xx_x : WelreLio.Dialogs.DialogWindow
    {
    }
}
