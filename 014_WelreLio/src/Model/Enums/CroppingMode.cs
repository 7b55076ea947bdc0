// Gap: the mode Core/Imaging/SizeHelper.ScaleSize takes; members as called there.
namespace WelreLio.Model.Enums
{
    public enum CroppingMode
    {
        Fit,
        Fill,
    }
}
