using WelreLioCore;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    ////////////////////////////////////////////////////////////////////////////////////////////////
    //
    //	_x_x__x____x_x_x_xxx_xx_
    //
    ////////////////////////////////////////////////////////////////////////////////////////////////

    public class _x_x__x____x_x_x_xxx_xx_ : _xxxxx_xxx_xxxx____x_x_
    {
        public bool __x_x___________xxxx_xx { get; set; }

        public override bool ShouldBlockUI
        {
            get
            {
                return true;
            }
        }

        protected override bool OnCloseRequested()
        {
            return __x_x___________xxxx_xx;
        }

    }

}
