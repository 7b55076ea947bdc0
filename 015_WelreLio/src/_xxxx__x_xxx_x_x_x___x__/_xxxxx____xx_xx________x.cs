/*
 * A dialog that blocks the UI and may close only while its boolean property is true.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xxxxx____xx_xx________x : _xx_xx_xx_x__x_x___x_xxx
    {
        public bool _xx____xxx__x_xxxxx_____
        {
            get;
            set;
        }

        public override bool ShouldBlockUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returning false refuses the close request.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return _xx____xxx__x_xxxxx_____;
        }
    }
}
