// Gap: what the callers of the colour name on it and it does not declare, as its copy
// src/Drawing/ArgbColor.2.cs (not built) has them: SkiaImageManager (007) asks for an opaque colour
// as FromRgb and answers Empty (no colour, all channels 0) for a missing bitmap.
namespace WelreLio.Graphics
{
    public partial struct ArgbColor
    {
        public static ArgbColor FromRgb(int red, int green, int blue) => FromArgb(red, green, blue);

        public static readonly ArgbColor Empty;
    }
}
