using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xxx_xxxx__xxx_x____;
using WelreLio._x_xx___xx_x__x_x___xxx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio.Sys;

namespace WelreLio.__x_xxx____x_xxx___xx__x
{
    public partial class SearchAccessControlFilter : ISearchResultAccessControlFilter
    {
    }

}
