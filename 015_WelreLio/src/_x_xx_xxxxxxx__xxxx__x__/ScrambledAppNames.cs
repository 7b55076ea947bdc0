// Join: the app class __x___xxxxxxxxx___xxx_xx of this folder (partial, its two parts not built yet) is called by
// AppCheckBoxMenuItem.cs to style a new checked menu item with _xx_____x___xx___x___xx, declared in neither part. Token
// alignment with the readable twin Widgets/StyledCheckBoxMenuItem.cs (86%) pairs that call with MenuStyling.Apply; this
// part of the class hands it on.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class __x___xxxxxxxxx___xxx_xx
    {
        public static void _xx_____x___xx___x___xx(Xwt.MenuItem item) => WelreLio.Widgets.MenuStyling.Apply(item);
    }
}
