/*
 * Shows a fixed-size, borderless window with a centred message above a busy spinner, for use while
 * work is in progress.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Views
{
    public class ProgressWindow : DesktopWindow
    {
        public ProgressWindow(string message)
        {
            Width = 300;
            Height = 170;
            Padding = new WidgetSpacing(30, 30, 30, 30);
            Decorated = false;
            Resizable = false;

            var box = new VBox();
            Content = box;

            box.PackStart(new DesktopLabel
            (
                message
            )
            {
                HorizontalPlacement = WidgetPlacement.Center
            });


            box.PackStart(new BusySpinner()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 20,
                WidthRequest = 30,
                HeightRequest = 30
            });
        }

        /// <summary>
        /// Hides rather than overrides the base Close, so the decoration is restored only when this
        /// is called through a ProgressWindow reference.
        /// </summary>
        public void Close()
        {
            Decorated = true;
            base.Close();
        }
    }
}
