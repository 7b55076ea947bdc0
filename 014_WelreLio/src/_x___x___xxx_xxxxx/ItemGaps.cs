// Gap: the value type of InteractionInfo.Items, named by its full name, declared nowhere; no built file reads a
// member of it.
namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_
{
    public class _____xx___x_x__x_xxxxxx
    {
    }
}
