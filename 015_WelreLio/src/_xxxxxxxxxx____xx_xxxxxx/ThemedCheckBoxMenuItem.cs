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

            _x_xxx_xx_xx_x_x___x__x_._x__xx___x_xx__x____x__x(item);

            return item;
        }
    }
}
