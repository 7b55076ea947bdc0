// Join: the app class ___x_xx_xxx_x_x____x_x_x of this folder (partial, its two parts not built yet) is called by
// CustomMenuItem.cs to style a new checked menu item with ___xxx__xxxx_xxxx_x__x_x, declared in neither part. Token
// alignment with its twin _x_xx_xxxxxxx__xxxx__x__/AppCheckBoxMenuItem.cs (94%) pairs that call with the one the other
// folder's app class hands on to MenuStyling.Apply (as the readable twin Widgets/StyledCheckBoxMenuItem.cs calls it); this
// part of the class hands it on the same way.
namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ___x_xx_xxx_x_x____x_x_x
    {
        public static void ___xxx__xxxx_xxxx_x__x_x(Xwt.MenuItem item) => WelreLio.Widgets.MenuStyling.Apply(item);
    }
}
