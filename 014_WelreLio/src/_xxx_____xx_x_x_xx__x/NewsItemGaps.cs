// Gap: the source of an image request (ImageRequest.Source in _x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x), declared
// nowhere: where the image lies, which the image cache keys its entries on (ImageCache: request.Source.Location), and
// whether the request names one at all (ImageRequest.IsValid); what kind of place that is and whether a dark image may be
// tinted, which the image manager (ImageManager.Load) reads. Readable names as the unbuilt readable image managers read
// them (Rendering/Images/ImageManagerBase.cs: Source.Location, Source.Kind; Rendering/Imaging: Resource.AllowTint).
// The kinds ImageManager tells apart (a file, an embedded resource, a named image), under the names it gives them.
namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public struct ImageSourceInfo
    {
        public string Location { get; set; }

        public __xxx_xx_x____x_xxxx__x_.ImageSourceKind Kind { get; set; }

        public bool AllowTint { get; set; }

        public bool IsValid => !string.IsNullOrEmpty(Location);
    }
}

namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_
{
    public enum ImageSourceKind
    {
        ____x__xxx_xx___xxx_,
        _xx__x_x_____x_xx__xx_,
        _____x_______xxx_x__x__x,
    }
}
