/*
 * Two image priority options; AtlasImages is 0, so it is the default of an unset ImagePriority.
 */
namespace WelreLio.Core.ImageManager
{
    public enum ImagePriority
    {
        AtlasImages = 0,
        HighResFirst = 1,
    }
}
