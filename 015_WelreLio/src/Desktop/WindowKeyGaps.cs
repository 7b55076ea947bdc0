// Gaps of the key routers of Desktop/ (WindowKeyRouter, KeyAwareWindowStack, KeyRouter, KeyboardRouter and
// Common/KeyDispatcher: one pattern, "Escape or Command+Period closes the popup in front, else cancels the running
// operation, else the key goes to the window in front"). Each copy names the three things it needs differently
// (PopupManager / PopupStack / PopupMenus / OverlayManager, OperationTracker / ActiveOperation / EditSession /
// DragOperation / EditorFocus, WindowStyling / WindowTheme / WindowInitializer / WindowStyler / WindowDecorator);
// none stands in the tree. They are written once here and the copies' callers point at these names.
// PopupManager: the popup shown over the windows (a popup hands itself in with SetActivePopup, as
// UserFolderItemPopup does, and is let go when hidden, as the icon popup's tracker does).
// OperationTracker: the operation running now, which Escape cancels; the one running hands itself in.
// WindowStyling: the look a window gets from the host; stand-in for the front ends' native window chrome, which the
// headless toolkit does not draw, so it gives the window nothing.
using Xwt;

namespace WelreLio.Desktop
{
    public class PopupManager
    {
        public static PopupManager Current { get; } = new PopupManager();

        WindowFrame activePopup;

        /// <summary>The popup now shown; null: none is.</summary>
        public void SetActivePopup(WindowFrame popup)
        {
            activePopup = popup;
            if (popup != null)
                popup.Hidden += (sender, e) => { if (activePopup == popup) activePopup = null; };
        }

        /// <summary>Closes the popup in front; answers whether one was open.</summary>
        public static bool CloseTopmost()
        {
            WindowFrame popup = Current.activePopup;
            if (popup == null)
                return false;
            Current.activePopup = null;
            popup.Close();
            return true;
        }

        public static void CloseAll()
        {
            CloseTopmost();
        }
    }

    public class OperationTracker
    {
        /// <summary>The operation running now; null while none runs.</summary>
        public static OperationTracker Current { get; set; }

        public void Cancel()
        {
            if (Current == this)
                Current = null;
        }
    }

    // Stand-in for the front ends' native window look: the headless toolkit draws none.
    public class WindowStyling
    {
        public static WindowStyling Current { get; } = new WindowStyling();

        public void Apply(Window window)
        {
        }
    }
}
