namespace WelreLio.Ixlerio {
    public class ControllerWindowEventArgs : System.EventArgs {
        public WelreLio.Ixlerio.Controllers.ControllerWindow
            Window { get; }

        public ControllerWindowEventArgs(
            WelreLio.Ixlerio.Controllers.ControllerWindow
                window) {
            Window = window;
        }
    }
}
