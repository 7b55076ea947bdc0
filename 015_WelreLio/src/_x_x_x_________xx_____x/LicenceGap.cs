// Gap: this folder's application class declares the core's licence queries (WelreLio.Core.IAllowProProvider; its
// other file __x_xxx_xx_x_xxxxxxxx_.cs, not built yet, holds the three under scrambled names) and no built copy of it
// holds the three members. Written here, they answer unlicensed: no pro, no editing, expired (as LicenceGap.cs of
// _xxxxxxxxxx____xx_xxxxxx and ____x_xxx__xxx___x_x_ do).
namespace WelreLio._x_x_x_________xx_____x
{
    public partial class __x_xxx_xx_x_xxxxxxxx_
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;
    }
}
