// Gap: the value type of the interaction info copy's properties (__xxxxxx_x_xxxxx_x_xxx_x/_____x__x_xxx_x___xxxxx_.cs),
// named by its full name and declared nowhere; 015 and 010 keep it as a setting and cast it from numbers, an enum. No
// built file names a member of it.
namespace WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_
{
    public enum _x__x__x_x_x_x__x_xxx_
    {
    }
}
