// Gap: the toolbar's popups (Toolbar/Popup.cs, Toolbar/PopupWindow.cs) belong to a TabView, which no file of
// WelreLio.Toolbar declares; they read none of its members.
namespace WelreLio.Toolbar
{
    /// <summary>The tab a toolbar popup belongs to.</summary>
    public class TabView
    {
    }
}
