// Gap: this folder's application class declares the core's licence queries (WelreLio.Core.IAllowProProvider) and no
// built copy of it holds the three members. Written here, they answer unlicensed: no pro, no editing, expired (as
// LicenceGap.cs of _xxxxxxxxxx____xx_xxxxxx and ____x_xxx__xxx___x_x_ do).
namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class ___xxxx_x_x_xx__x_____x
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;
    }
}
