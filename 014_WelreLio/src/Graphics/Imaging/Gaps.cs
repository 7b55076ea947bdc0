// Gap: the image handle IImageManager (and the platform graphics of GraphicsContracts) take, declared nowhere; no caller
// reads a member of it. The loaded-image event arguments are the built ones of WelreLio._x___x___xxx_xxxxx (a using alias
// in IImageManager).
namespace WelreLio.Graphics.Imaging
{
    public class ImageHandle
    {
    }
}
