/*
 * Check-box menu item that can only be built through Create, which sets the label and checked
 * state and passes the item to a helper before returning it.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    class AppCheckBoxMenuItem : CheckBoxMenuItem
    {
        #region Constructors
        /// <summary>
        /// Private, so every instance goes through Create.
        /// </summary>
        private AppCheckBoxMenuItem()
        {
        }
        #endregion

        #region Methods
        public static AppCheckBoxMenuItem Create(string label, bool isChecked = false)
        {
            var item = new AppCheckBoxMenuItem
            {
                Label = label,
                Checked = isChecked
            };

            __x___xxxxxxxxx___xxx_xx._xx_____x___xx___x___xx(item);

            return item;
        }
        #endregion
    }
}
