// Gaps of ItemChangedEventArgs.cs (declared nowhere in the tree): the changed item and the details of the change that
// the event arguments carry. No caller reads a member of them.
namespace WelreLio.___x_xx_xx_xx_xx_x___x__.______xxx___xx___x_____
{
}

namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_
{
}
