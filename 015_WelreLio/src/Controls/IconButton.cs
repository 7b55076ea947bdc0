using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
    using ColorUtil = Graphics.ColorUtil;
    using ThemeColors = Styling.ThemeColors;

    /// <summary>
    /// Borderless button that takes its minimum size from its image, so it never shrinks below the
    /// icon.
    /// </summary>
    public class IconButton : CustomButton
    {
        public IconButton(Image image, ButtonStyle style = ButtonStyle.AlwaysBorderless) : base(image)
        {
            ButtonImage = image;
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            DrawBorder = false;
        }

        /// <summary>
        /// Loads the icon by name; the style argument is not used by either constructor.
        /// </summary>
        public IconButton(string iconName, ButtonStyle style = ButtonStyle.AlwaysBorderless) : base(iconName, null)
        {
            ButtonImage = ImageLoader.LoadImage(iconName, true);
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            DrawBorder = false;
        }
    }
}
