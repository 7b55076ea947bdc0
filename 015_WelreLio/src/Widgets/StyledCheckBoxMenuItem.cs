/*
 * Check menu items are built through Create, which sets the label and checked state and then
 * applies the shared menu styling.
 */
using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    internal class StyledCheckBoxMenuItem : CheckBoxMenuItem
    {
        /// <summary>
        /// Private, so every instance comes from Create and gets styled.
        /// </summary>
        private StyledCheckBoxMenuItem()
        {

        }

        public static StyledCheckBoxMenuItem Create
            (string label, bool isChecked = false)
        {
            var item = new StyledCheckBoxMenuItem()
            {
                Label = label,
                Checked = isChecked
            };
            MenuStyling.Apply(item);
            return item;
        }
    }
}
