// Gap: the kind of a thought folder (ThoughtFolder keeps it; 015 reads one of its values under this namespace),
// declared nowhere.
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_
{
    public enum _x__xx___xxx___xx___xx__
    {
    }
}
