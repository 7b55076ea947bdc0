// Gap: this folder's application class declares WelreLio.Core.IAllowProProvider and no copy of it holds the three
// members. Written here, they answer unlicensed: no pro, no editing, expired (as Desktop/DesktopGaps.cs does for
// TabViewModelBase).
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class __x_x_xx____x____xx_x_x
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;
    }
}
