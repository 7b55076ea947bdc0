/*
 * Shows a fixed-size 300×170 undecorated window with the given text centred above a small centred
 * user image gallery.
 */
using Xwt;

namespace WelreLio.Xwt.UserControls;


public class SwitchUserControl : BaseWindow
{
    public SwitchUserControl(string text)
    {
        Width = 300;
        Height = 170;
        Padding = 30;
        Decorated = false;
        Resizable = false;
        var mainVBox = new VBox();
        Content = mainVBox;
        mainVBox.PackStart(new TextLabel(text)
        {
            HorizontalPlacement = WidgetPlacement.Center
        });

        mainVBox.PackStart(new UserImageGallery()
        {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 20,
            WidthRequest = 30,
            HeightRequest = 30
        });
    }

    /// <summary>
    /// Turns window decorations back on before closing through the base window.
    /// </summary>
    public void Close()
    {
        Decorated = true;
        base.Close();
    }
}
