/*
 * A CheckBoxMenuItem that can only be built through Create, which sets the label and checked state
 * and then passes the item to a helper.
 */
using System;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    class ThemedCheckBoxMenuItem : CheckBoxMenuItem
    {
        /// <summary>
        /// Private, so every instance goes through Create.
        /// </summary>
        private ThemedCheckBoxMenuItem()
        { }

        public static ThemedCheckBoxMenuItem Create( String label, bool isChecked = false )
        {
            ThemedCheckBoxMenuItem item = new ThemedCheckBoxMenuItem { Label = label, Checked = isChecked };
            _x_____x_x__x_xx_xxx_xx._x___x_xx_xx_x_xx__x__x_( item );
            return item;
        }
    }
}
