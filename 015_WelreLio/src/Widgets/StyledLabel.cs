/*
 * A label that always takes the shared text colour, set after any text given to the constructor.
 */
using Styling;
using PlatformServices;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
    public class StyledLabel : Label
    {
        public StyledLabel()
        {
            Initialize();
        }

        public StyledLabel(string text)
        {
            base.Text = text;
            Initialize();
        }

        private void Initialize()
        {
            this.TextColor = UiColors.Text;
        }
    }
}
