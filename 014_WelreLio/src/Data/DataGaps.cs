// Gap: ItemLayout and PaneLayout keep a colour setting and an alignment, by these
// names; no file declares them.
namespace WelreLio.Data
{
    public class ColorSetting
    {
    }

    // ItemLayout starts with the Default alignment.
    public enum LayoutAlignment
    {
        Default,
    }
}
