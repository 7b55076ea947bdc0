// Gap: the kind of a tag (TagDescriptor keeps it; 010's tag requests send it as an int), declared nowhere.
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum __x_x__x_x_xx___x_x
    {
    }
}
