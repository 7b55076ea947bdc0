// Gap: the colour that CreateBrainRequestResponse and UpdateBrainRequestResponse (listed out) kept and other files name, declared nowhere.
namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
    public class _xx_xx_x__x_x_xx_xx_xxx_
    {
    }
}

