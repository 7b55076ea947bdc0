using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;

namespace WelreLio.Search;

public partial class SearchResultAccessControlFilter : ISearchResultAccessControlFilter
{
}
