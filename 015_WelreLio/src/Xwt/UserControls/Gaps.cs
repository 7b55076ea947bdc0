// Gap: SwitchUserControl shows a UserImageGallery (a widget it places and sizes) under its text; no file declares it.
using Xwt;

namespace WelreLio.XwtUi.UserControls
{
    /// <summary>The pictures of the users to switch between.</summary>
    public class UserImageGallery : Canvas
    {
    }
}
