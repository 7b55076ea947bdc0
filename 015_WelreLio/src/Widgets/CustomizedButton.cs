/*
 * Builds a borderless-looking button from an image, given directly or looked up by name, with its
 * minimum size set to the image's size and no background.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio.Widgets
{
    public class CustomizedButton : CustomButtonBase
    {
        public CustomizedButton(Image image, ButtonStyle style = ButtonStyle.AlwaysBorderless) : base(image)
        {
            ButtonImage = image;
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            ShowBackground = false;
        }

        public CustomizedButton(string imageName, ButtonStyle style = ButtonStyle.AlwaysBorderless, bool themed = true) : base(imageName, null)
        {
            // The image passed to the base by name is replaced here by the ImageLibrary lookup,
            // which takes the themed flag.
            ButtonImage = ImageLibrary.GetImage(imageName, themed);
            MinWidth = ButtonImage.Width;
            MinHeight = ButtonImage.Height;
            ShowBackground = false;
        }
    }
}
