// Gap: the base of the popups (Ui/MenuPopup.xwt.cs, Windows/FilterPanel.cs, Desktop/TransformAction.cs) and the
// widget helper and main window they place and track themselves with; declared nowhere in the tree. Their readable twin
// (Popups/PopupWindow.cs) shows what they do: one popup is open at a time, a new one closes the old one.
using System;
using Xwt;

namespace WelreLio.UI
{
    public class PopupBase : BaseWindow
    {
        static PopupBase openPopup;

        /// <summary>What closing the popup does once it is hidden (MenuPopup: dispose it).</summary>
        public Action DisposeAction { get; set; }

        /// <summary>While the popup is open, the action items' commands do not run (a menu popup lets them).</summary>
        public virtual bool ShouldPreventActionItemCommands => true;

        /// <summary>The popup that is open now, if it is another one.</summary>
        protected PopupBase FindOpenPopup() => openPopup != null && openPopup != this && !openPopup.IsDisposed ? openPopup : null;

        protected void SetAsOpenPopup() => openPopup = this;

        /// <summary>The popup is hidden: it is no longer the open one, and it is released on the UI thread.</summary>
        protected void ClosePopupAsync()
        {
            if (openPopup == this)
                openPopup = null;
            if (DisposeAction != null)
                Application.Invoke(DisposeAction);
        }
    }

    /// <summary>The main window as the popups of this folder name it (declared nowhere under this name): the one in
    /// front, as UrlHandling/Gaps.cs MainWindowManager takes it from that folder's main window type.</summary>
    public class MainWindow
    {
        public static Window Current => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;
    }

    public static class UIExtensions
    {
        public static class WidgetHelper
        {
            public static Rectangle GetScreenBounds(Widget widget) => PlatformServices.UiPlatform.Instance.GetScreenBounds(widget);

            public static void TrackPopup(Window popup) => App.Dialogs.Register(popup);

            /// <summary>The popup stays above the window of the widget it belongs to.</summary>
            public static void AnchorPopup(Window popup, Widget owner)
            {
                if (owner.ParentWindow != null)
                    popup.Topmost = owner.ParentWindow.Topmost;
            }

            public static void ActivatePopup(Window popup) => popup.Present();
        }
    }
}
