// Gap: PaneLayout keeps a colour setting and takes an alignment, by these
// names; no file declares them.
namespace WelreLio.Data
{
    public class ColorSetting
    {
    }

    public enum LayoutAlignment
    {
    }
}
