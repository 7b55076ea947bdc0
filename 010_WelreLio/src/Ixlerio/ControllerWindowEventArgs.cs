/*
 * Event data carrying one ControllerWindow, set in the constructor and exposed read-only to
 * handlers.
 */
namespace WelreLio.IxlerioApp {
    public class ControllerWindowEventArgs : System.EventArgs {
        public WelreLio.IxlerioApp.Controllers.ControllerWindow
            Window { get; }

        public ControllerWindowEventArgs(
            WelreLio.IxlerioApp.Controllers.ControllerWindow
                window) {
            Window = window;
        }
    }
}
