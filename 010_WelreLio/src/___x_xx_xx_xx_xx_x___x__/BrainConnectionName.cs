// Gap: the brain connection this copy of the client hands to UpdateTabBrainStatusHandler (_x_x_xx__x_____xxx_xx_.10.cs)
// and lists per account; declared nowhere. The built callers only name it.
namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public class ___xx_xxxxx__x____xx_xx
    {
    }
}
