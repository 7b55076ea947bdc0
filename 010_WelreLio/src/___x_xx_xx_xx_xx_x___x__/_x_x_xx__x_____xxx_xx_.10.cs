/*
 * Nests two callback delegates in the partial class, one taking a tab name string and one taking a
 * brain object.
 */
namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        public delegate void UpdateTabNameHandler(string tabName);

        public delegate void UpdateTabBrainStatusHandler(___xx_xxxxx__x____xx_xx brain);
    }
}
