/*
 * IconButton is a CustomButton that shows only an image and draws no border. The two main
 * constructors take either a ready Image or an icon name loaded through ImageLoader, and set the
 * button's minimum size to the image's size. The tooltip overloads chain to those constructors and
 * then set TooltipText.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
    using ColorUtil = Graphics.ColorUtil;
    using ThemeColors = WelreLio.ThemeColors; // Join: ThemeColors is built as WelreLio.ThemeColors (Widgets/ThemeColors.cs)

    public class IconButton : CustomButton
    {
        public IconButton(Image image, ButtonStyle style = ButtonStyle.AlwaysBorderless) : base(image)
        {
            ButtonImage = image;
            // The minimum size equals the image's size, so layout can never shrink the button
            // below its icon.
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            DrawBorder = false;
        }

        public IconButton(string iconName, ButtonStyle style = ButtonStyle.AlwaysBorderless, bool themed = true) : base(iconName, null)
        {
            // The themed flag is passed straight through to ImageLoader.LoadImage.
            ButtonImage = ImageLoader.LoadImage(iconName, themed);
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            DrawBorder = false;
        }

        // The callers pass a tooltip as the second argument (mostly null, then set TooltipText themselves).
        public IconButton(string iconName, string tooltipText) : this(iconName) { TooltipText = tooltipText; }

        public IconButton(Image image, string tooltipText) : this(image) { TooltipText = tooltipText; }
    }
}
