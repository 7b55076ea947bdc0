// Gap and join: the selector buttons of this folder (SelectorButton, SelectorButtonGroup) stand on three names declared
// nowhere. ___xxxx_xx_x__xx_xxx_x_x is the folder's button with an icon: built from a label or an image and a button style
// (SelectorButton, RemindersPopup, _xx_x__xxx__x___x_____x.cs; the readable twin Desktop/BrainSwitcherPopup.cs names it
// ImageButton at the same places; no ImageButton of the tree has these constructors), whose Icon the selector swaps per state. SelectorButtonState
// is the selector's state (selected, normal, alternate). ___x_xx_xx_x__xx______xx is the folder's desktop helper: its
// calls GetImage(name, adjustForTheme), StartTimer(1, callback), OpenLink(url, true), ToXwtColor(color) and
// IsImageFile(path) are those of TBUtility.cs here (a copy of drasaren/DesktopHelpers.cs, neither built); the built copy
// of that helper is _xx_x_xx___xxxx_xxxxxx_x/DistribHelpers.cs (GetImage, StartTimer, LaunchUrl ... in the same order),
// to which it hands them on (only the call the built files make is written).
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class ___xxxx_xx_x__xx_xxx_x_x : Button
    {
        public ___xxxx_xx_x__xx_xxx_x_x(string label, ButtonStyle style) : base(label)
        {
            Style = style;
        }

        public Image Icon
        {
            get => Image;
            set => Image = value;
        }
    }

    public enum SelectorButtonState
    {
        ____x_x_____xxx_xxx_x_xx,
        ___x__x__x_xx_xx_xx,
        __xxx_x_x_x__xx_____xxx_,
    }

    public static class ___x_xx_xx_x__xx______xx
    {
        public static Image GetImage(string resourceName, bool adjustForTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(resourceName, adjustForTheme);
    }
}
