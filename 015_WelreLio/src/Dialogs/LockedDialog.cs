/*
 * Modal dialog that refuses every close request while CanClose is false, which is its default
 * until set.
 */
using Xwt;
using WelreLio.Client;
namespace WelreLio.Dialogs

{
    public class LockedDialog : AppDialog
    {
        public bool CanClose { get; set; }

        public override bool IsModal
        {
            get { return true; }
        }
        protected override bool OnCloseRequested()
        {
            return CanClose;
        }
    }
}
