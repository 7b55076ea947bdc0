// Gap: the text entry that goes with this folder's CustomButton and CustomScrollView (MemoryTestWindow.cs, FileTextDialog.cs,
// SearchProvidersDialog.cs ... of _xxxx__x_xxx_x_x_x___x__ call it __x_xxx__x__x_x__xxxxx_x; Testing/MemoryTestWindow.cs,
// Widgets/DateEntry.cs and ValviDex-Gtk.cs call it CustomTextEntry); declared nowhere. Its callers create it and use
// TextEntry's own members only.
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomTextEntry : TextEntry
	{
	}
}
