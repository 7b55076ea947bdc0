// Gap: the value type of the items of this copy of the interaction info (_xxxx__x_x_xx_xx______), named in the namespace it
// imports (010's callers qualify it there); declared nowhere, and no caller here reads a member of it.
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_
{
    public enum _xxxx_x___xxxxxxx_xxx_xx
    {
    }
}
