using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // A checked menu item style widget with only a Checked on/off property
    class CheckMenuItem : CheckBoxMenuItem
    {
        CheckMenuItem()
        {
            // Private constructor
        }

        public static CheckMenuItem Create(string label, bool isChecked = false)
        {
            CheckMenuItem item =
                new CheckMenuItem()
                {
                    Label = label,
                    Checked = isChecked
                };
            MenuTheme.Apply(item);
            return item;
        }
    }
}
