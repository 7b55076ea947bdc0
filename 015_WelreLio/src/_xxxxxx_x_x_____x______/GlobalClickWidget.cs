/*
 * A widget that listens to a static, application-wide press event and raises ClickedInside when a
 * press lands within its own screen bounds. A press is ignored when the static check on the widget
 * fails, or when it falls inside any listed popup's screen bounds.
 */
namespace WelreLio._xxxxxx_x_x_____x______
{
    public class GlobalClickWidget : ____x_x_____xxx_xx_xx___
    {
        public event System.EventHandler<__xx_xxxx_x_xxxxx___xxx> ClickedInside;

        public GlobalClickWidget()
        {
            // Subscribing to a static event keeps this widget reachable until Dispose removes the
            // handler, so the two must stay paired.
            _xx__xx__x_xxx_xx__xxx._xxx_xx__x_xx_x_xx_____ += OnGlobalButtonPressed;
            BackgroundColor = _x_x_xx_x__xx___x_xxx_.PopupBackground;
            TextColor = _x_x_xx_x__xx___x_xxx_.Text;
        }

        public void OnGlobalButtonPressed(object sender, __xx_xxxx_x_xxxxx___xxx args)
        {
            if (!____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(this))
            {
                return;
            }

            foreach (__x_x_x_______xx_x_x_xxx popup in __x_x_x_______xx_x_x_xxx._xx_xx_xx_x_xx___xxxxx__())
            {
                if (popup.ScreenBounds.Contains(args._xx_x_xxx_xx_xx_x__xxxxx, args._xxxx_xx____xx___x_xx))
                {
                    return;
                }
            }

            var bounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(this);
            if (bounds.Contains(args._xx_x_xxx_xx_xx_x__xxxxx, args._xxxx_xx____xx___x_xx))
            {
                if (ClickedInside != null)
                {
                    // Raised with a null sender, so handlers get only the press args.
                    ClickedInside(null, args);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            _xx__xx__x_xxx_xx__xxx._xxx_xx__x_xx_x_xx_____ -= OnGlobalButtonPressed;
            base.Dispose(disposing);
        }
    }
}
