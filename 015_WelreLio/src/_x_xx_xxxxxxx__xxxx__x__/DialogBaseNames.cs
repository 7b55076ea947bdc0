// Join: the button dialog base of MessageDetailsDialog and its fellows, declared nowhere under this name; token
// alignment of MessageDetailsDialog.cs with its twin _xx_x_xx___xxxx_xxxxxx_x/NoticeDialog.cs (89%) pairs it with the
// built ___xx_____xx_xx____x__ of that folder, and its button call __x_x____xxx_xxx_x__xx_ with that class's
// ___x____x___x_x_xxx_____ (the default button's label, then the others'). It derives from that class and hands the
// call on under the name these files use.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class _xx___xxx_xx____xx_x_xx : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
    {
        public void __x_x____xxx_xxx_x__xx_(string defaultLabel, params string[] otherLabels) => ___x____x___x_x_xxx_____(defaultLabel, otherLabels);
    }
}
// Join: this folder's dialog base _xxx_x_xxxx___x___xx_x, declared nowhere. Token alignment of its dialogs with the
// readable twins pairs it with the button dialog (_xxx___x_x___xx_xx_x_x_x.cs against Desktop/Attachments/
// AttachmentSearchDialog.cs 89%: DialogWindow; against Windows/Diagnostics/DiagnosticsWindow.cs 90%: WindowBase).
// It derives from DialogWindow.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class _xxx_x_xxxx___x___xx_x : WelreLio.Dialogs.DialogWindow
    {
    }
}
