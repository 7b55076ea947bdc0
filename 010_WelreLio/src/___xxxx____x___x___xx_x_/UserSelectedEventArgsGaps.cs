// Gap of UserSelectedEventArgs.cs (declared nowhere in this namespace): the user that the event arguments carry. No
// caller reads a member of it.
namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xxxx_x___xxx_x_
{
    public class _x____xxx__xx_x_x____
    {
    }
}
