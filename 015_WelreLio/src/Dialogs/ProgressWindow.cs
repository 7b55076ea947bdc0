/*
 * Shows a small fixed-size window without decorations, holding a centred message and a busy
 * spinner.
 */
using Xwt;

namespace WelreLio.Dialogs
{
	public class ProgressWindow : BaseWindow
    {
        public ProgressWindow(string message)
        {
            this.Width = 300;
            this.Height = 170;
            this.Padding = 30;
            this.Decorated = false;
            this.Resizable = false;

            var box = new VBox();

            this.Content = box;
            box.PackStart(new AppLabel(message) { HorizontalPlacement = WidgetPlacement.Center });
            box.PackStart(new BusySpinner() { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 20, WidthRequest = 30, HeightRequest = 30 });
        }

        public void Close()
        {
            // Decoration is switched back on before the base close.
            this.Decorated = true;
            base.Close();
        }
    }
}
