// Gap: the colour and the mode that CreateBrainRequestResponse and UpdateBrainRequestResponse keep, declared nowhere.
namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
    public enum __xx_xxxxxxx___x__x_x__
    {
        ______xx__xx_x__x_x_xxx,
    }

    public class _xx_xx_x__x_x_xx_xx_xxx_
    {
    }
}

