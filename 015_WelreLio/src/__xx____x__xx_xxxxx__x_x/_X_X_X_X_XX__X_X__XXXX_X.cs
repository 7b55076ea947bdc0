/*
 * Marks a UI-blocking window whose close requests get the value of its boolean property as their
 * answer.
 */
namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _x_x_x_x_xx__x_x__xxxx_x : ______x_xx___xx_x_xxxxx_
    {
        public bool _x_____xxxxx__xxx_x___x { get; set; }

        public override bool ShouldBlockUI
        {
            get { return true; }
        }

        protected override bool OnCloseRequested()
        {
            // A close request gets this flag as its answer.
            return _x_____xxxxx__xxx_x___x;
        }
    }
}
