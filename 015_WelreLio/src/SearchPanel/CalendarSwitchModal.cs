/*
 * Shows a fixed 300 by 170 borderless, non-resizable window with a centered message over a
 * centered loading spinner. Its Close hides rather than overrides the base one, so decorations are
 * restored only when called through this type.
 */
using WelreLio.Desktop.Controls;
using Xwt;

namespace WelreLio.SearchPanel;

public class CalendarSwitchModal : BaseWindow {
    public CalendarSwitchModal(string message) {
        Width = 300;
        Height = 170;
        Padding = 30;
        Decorated = false;
        Resizable = false;
        VBox mainBox = new VBox();
        Content = mainBox;
        mainBox.PackStart(new ThemedLabel(message) {
            HorizontalPlacement = WidgetPlacement.Center,
        });
        mainBox.PackStart(new LoadingSpinner() {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 20,
            WidthRequest = 30,
            HeightRequest = 30,
        });
    }

    public void Close() {
        Decorated = true;
        base.Close();
    }
}
