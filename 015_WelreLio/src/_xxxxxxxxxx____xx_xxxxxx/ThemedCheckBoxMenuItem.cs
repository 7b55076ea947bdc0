/*
 * Check-box menu item that can only be built through Create, which sets the label and checked
 * state and then applies the shared menu styling before returning it.
 */
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    internal class ThemedCheckBoxMenuItem : CheckBoxMenuItem
    {
        private ThemedCheckBoxMenuItem()
        {
        }

        public static ThemedCheckBoxMenuItem Create(string label, bool isChecked = false)
        {
            var item = new ThemedCheckBoxMenuItem
            {
                Label = label,
                Checked = isChecked
            };

            WelreLio.Widgets.MenuStyling.Apply(item);

            return item;
        }
    }
}
