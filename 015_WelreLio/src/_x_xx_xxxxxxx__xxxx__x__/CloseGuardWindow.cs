/*
 * A window that always asks to block the UI and refuses every close request until its owner sets
 * CanClose to true; the auto-property starts false, so the user cannot close it until then.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using WelreLio.Search._x_xxx_x_x_x_x___xx_xxxx_._x_x_xxxx_x__x_____x___xxx_;
using WelreLio.Search._x_xxx_x_x_x_x___xx_xxxx_._x_xxx_x__x________xxx_x;
using Xwt;
using WelreLio._x__xxx_______xxx_x_x_x_x;
using WelreLio._x_xx______xx_xx_x_x_x___;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class CloseGuardWindow : ___x__x_xx__xxx_x__x__
    {
        public bool CanClose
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

        protected override bool OnCloseRequested()
        {
            return this.CanClose;
        }
    }
}
