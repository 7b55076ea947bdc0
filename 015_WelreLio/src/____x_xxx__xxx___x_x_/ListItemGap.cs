// Gap: the base of this folder's list items (TextListItem draws itself on it, ItemEventArgs hands one to the list's
// handlers); declared nowhere under any name. Only what the built callers use: the type.
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class ListItemBase : Xwt.Canvas
    {
    }
}
