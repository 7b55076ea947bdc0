/*
 * Marks the popup so that the next ClosePopup closes without calling SaveEvent.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x
    {
        public void Cancel() => skipSave = true;
    }
}
