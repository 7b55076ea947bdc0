// The window that ControllerWindowEventArgs carries; no file of the tree declares it and its
// callers only hand it on.

namespace WelreLio.IxlerioApp.Controllers
{
    public class ControllerWindow
    {
    }
}
