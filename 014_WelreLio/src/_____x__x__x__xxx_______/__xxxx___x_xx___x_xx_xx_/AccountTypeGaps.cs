// Gap: the value type of the interaction info copy's properties (_x__xx________xx___x___x/_x___xxx__x___x_x_x_x_x.cs),
// named by its full name and declared nowhere (015 keeps it as an enum, cast from numbers); no built file names a member.
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    public enum _x__x__x__x____x__xx__
    {
    }
}
