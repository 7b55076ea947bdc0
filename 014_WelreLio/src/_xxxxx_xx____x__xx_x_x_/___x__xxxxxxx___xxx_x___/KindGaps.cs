// Gap: the kind that TranscodeResult keeps (010's request sends it as an int under this namespace),
// declared nowhere.
namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___
{
    public enum __x_x__xxxx_x____x_x___
    {
    }
}
