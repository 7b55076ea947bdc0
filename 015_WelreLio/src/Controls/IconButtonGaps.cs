// Joins and gaps of the icon button (Controls/IconButton.cs), whose callers (the dialogs, popups and toolbars of Desktop/,
// Export/, History/, Views/ ...) name it bare, outside WelreLio.Controls.
// Join: the CustomButton IconButton builds on (and ThemeChooser.cs, OptionsDialog.cs, Ui/ExportPopup.cs create by label)
// is the one built in ___xxxxx___x____x_______/CustomButton.cs.
global using CustomButton = WelreLio.___xxxxx___x____x_______.CustomButton;
global using IconButton = WelreLio.Controls.IconButton;

using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
    // Gap: the members of CustomButton that IconButton (and its copy Widgets/CustomizedButton.cs, as CustomButtonBase
    // with ShowBackground) calls and CustomButton.cs does not hold.
    public partial class CustomButton
    {
        /// <summary>
        /// A button for the image of the given name, with the given label (none when null). The image itself is
        /// looked up by the subclass, which knows whether it follows the theme (IconButton).
        /// </summary>
        public CustomButton(String imageName, String label) : this()
        {
            if (label != null)
            {
                Label = label;
            }
        }

        /// <summary>The image the button shows.</summary>
        public Image ButtonImage
        {
            get { return Image; }
            set { Image = value; }
        }

        /// <summary>Whether the button draws its border; without it the button is never bordered.</summary>
        public bool DrawBorder
        {
            get { return Style != ButtonStyle.AlwaysBorderless; }
            set { Style = value ? ButtonStyle.Normal : ButtonStyle.AlwaysBorderless; }
        }
    }
}

namespace WelreLio.Controls
{
    // Join: the image by name, themed or not, as IconButton loads it (ImageLoader.LoadImage(name, themed)), is the
    // one that stands as DistribHelpers.GetImage (Widgets/Gaps.cs joins ImageLibrary.GetImage to it the same way).
    internal static class ImageLoader
    {
        public static Image LoadImage(string imageName, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(imageName, adaptToTheme);
    }
}

namespace WelreLio.Graphics
{
    // Gap: the colour helpers IconButton.cs names by an alias (using ColorUtil = Graphics.ColorUtil) and declared
    // nowhere; IconButton calls none of them yet.
    public static class ColorUtil
    {
    }
}
