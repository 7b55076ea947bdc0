/*
 * Shows a fixed 300 by 170 window with no frame and no resizing, holding a centred message label
 * above a centred spinner. Closing it turns the frame back on, then runs the base close.
 */
using Xwt;

namespace WelreLio.DesktopUI
{
    public class BusyWindow: UIWindow
    {
        public BusyWindow(string message)
        {
            Width = 300;
            Height = 170;
            Padding = 30;
            Decorated = false;
            Resizable = false;
            var box = new VBox();
            Content = box;
            box.PackStart(new UILabel(message) { HorizontalPlacement = WidgetPlacement.Center });
            box.PackStart(new UISpinner() { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 20, WidthRequest = 30, HeightRequest = 30 });
        }

        public void Close()
        {
            Decorated = true;
            base.Close();
        }
    }
}
