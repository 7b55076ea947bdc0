// Gap: the base of the menu-state handlers that __xxx_x__xx_x_x__xx_xx__ (.3.cs) creates for every subclass carrying
// [___x_xx_x_xxx_x___x_xx__]; a menu entry (_xxx___xx_____xx) holds one and asks it about the window's state.
// Defined nowhere; members as the two handlers override them.
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public abstract class _xxx__x__x__x_xxx_x_x___
    {
        public abstract bool ____xxxx_x_xxx__x_x_xx_x { get; }

        public abstract bool _xx_xx____x_____x_xxx_x_(__x_xx_x_____xx_x_xxxx_x solutionPart);
    }
}
