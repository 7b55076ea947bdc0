// Gap: the kind and the tag type that NewsItem keeps, declared nowhere; kinds as NewsItem names them.
namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public enum _x___x_x__x_xx_x__xxx_
    {
        ___xx___x_xxx_xxx__xxx,
        __x___x____x_____xx,
        _x__x_x_xxxx______xxx,
        _x_x__xxx_xxx___x_x____x,
        _xx_xx_xx__xxx_xx_xxx__,
    }

    public enum _x__xx_xxxx___x_x_xx____
    {
    }
}


// Gap: the source of an image request (ImageRequest.Source in _x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x), declared
// nowhere: where the image lies, which the image cache keys its entries on (ImageCache: request.Source.Location), and
// whether the request names one at all (ImageRequest.IsValid).
namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public struct _x_x_x__x__xxxxxxx_____x
    {
        public string Location { get; set; }

        public bool IsValid => !string.IsNullOrEmpty(Location);
    }
}
