using Xwt;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// Using this as a placeholder for a control, allows to specify a hardcoded size for the placeholder control even
    /// if the real control is supposed to scale.
    /// Without a placeholder with specified size, it can be nearly imposible to figure out every cell's actual size
    /// in a grid control without hard coding it.
    /// </summary>
    public class SizePlaceholder : Canvas
    {
        public SizePlaceholder(double size)
        {
            WidthRequest =
                HeightRequest =
                    size;
        }
    }
}
