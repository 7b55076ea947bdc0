/*
 * Label that takes the shared text colour from either constructor, after any text has been
 * assigned.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppLabel : Label
    {
        #region Constructors
        public AppLabel()
        {
            Initialize();
        }

        public AppLabel(string label)
        {
            Text = label;

            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            TextColor = global::Styling.UiColors.Text;
        }
        #endregion
    }
}
