// Gap: the brain connection this copy of the client hands to UpdateTabBrainStatusHandler (_x____x_xx_____xx_xx_x_.7.cs)
// and lists per server; declared nowhere. The built callers only name it.
namespace WelreLio.___x___________xx_x_xx
{
    public class _xxxx_x__xxx__xxx____xx_
    {
    }
}
