// Join: the popups that can be cancelled (Calendar/CalendarEventPopup.cs, Desktop/NewThoughtDialog.cs ...) implement
// CancellableDialog, and the window that closes open popups (UserPanels/ManagedDialog.cs) cancels each before closing it.
// It is declared in Design/WidgetHelper.cs (WelreLio.Design, with its one member Cancel()), where the callers, in other
// namespaces, do not look; the name points them at it.
global using CancellableDialog = WelreLio.Design.CancellableDialog;
