using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio.__xx_xx_xxxx___xxx_x_x__;

public partial class ___x______x__xx__x_x___x : ISearchResultAccessControlFilter
{
}
