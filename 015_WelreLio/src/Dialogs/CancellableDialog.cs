// Gap: the popups that can be cancelled (Calendar/CalendarEventPopup.cs ...) implement CancellableDialog, and
// the window that closes open popups (UserPanels/ManagedDialog.cs) cancels each before closing it; defined nowhere.
namespace WelreLio
{
    public interface CancellableDialog
    {
        void Cancel();
    }
}
