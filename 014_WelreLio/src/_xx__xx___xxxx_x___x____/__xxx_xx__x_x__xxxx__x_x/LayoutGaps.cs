// Gap: the colour that _xx__xx_xxxxx_x_x_xx__x (listed out) kept and other files name, declared nowhere.
namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
{
    public class _xx__x_x_x_x___xx__
    {
    }
}

// Gap: the value type of InputGesture.Properties (__x__xxxxx_x_xx__x______), named by its full name and declared
// nowhere (its twins' values, InteractionInfo's and PointerGesture's, are written as empty types too); no built file
// reads a member of it.
namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
{
}
