/*
 * Shows a fixed 300×170 window without a border, holding a centred message above a small busy
 * spinner. Its Close turns decoration back on before the base window closes.
 */
namespace WelreLio.Desktop.Windows
{
    public class ProgressWindow : BrainWindow
    {
        public ProgressWindow(string message)
        {
            Width = 300;
            Height = 170;
            Padding = 30;
            Decorated = false;
            Resizable = false;

            var box = new Xwt.VBox();
            Content = box;

            box.PackStart(new TextLabel(message)
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            });

            box.PackStart(new BusySpinner()
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                MarginTop = 20,
                WidthRequest = 30,
                HeightRequest = 30
            });
        }

        public void Close()
        {
            Decorated = true;
            base.Close();
        }
    }
}
