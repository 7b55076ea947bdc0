using WelreLioCore;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    ////////////////////////////////////////////////////////////////////////////////////////////////
    //
    //	LockableWindow
    //
    ////////////////////////////////////////////////////////////////////////////////////////////////

    public class LockableWindow : _xxxxx_xxx_xxxx____x_x_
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
