/*
 * Blocks the UI while shown and answers every close request with its public flag, which starts
 * false.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ___xxx____xx_xx_xx_xx_x_ : _x_x__x____x_x_xx_xx_x_
    {
        public bool __xxx_x___xx_xx_xx_x__x_ { get; set; } = false;

        public override bool ShouldBlockUI => true;

        protected override bool OnCloseRequested()
        {
            return __xxx_x___xx_xx_xx_x__x_;
        }
    }
}
