/*
 * Always reports itself as modal, and answers a close request with the current CanClose value.
 */
using Xwt;

namespace WelreLio.Desktop.Dialogs;

public class ConfirmDialog : DialogBase
{
    public bool CanClose { get; set; }
    
    public override bool IsModal { get { return true; } }
    
    protected override bool OnCloseRequested()
    {
        return CanClose;
    }
}
