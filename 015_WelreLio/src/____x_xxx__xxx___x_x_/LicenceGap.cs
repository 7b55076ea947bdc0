// Gap: this folder's application class declares IAllowProProvider (the core's licence queries, WelreLio.Core: this
// version's core namespace imported beside it) and no copy of it holds the three members. Written here, they answer
// unlicensed: no pro, no editing, expired (as Desktop/DesktopGaps.cs does for TabViewModelBase).
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class ___xx__x_x__x_______x
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;
    }
}
