// Gap: the docked panel that PanelHost and DragPreviewWindow hold; declared nowhere under any name (the twin of
// PanelHost, Toolbar/Popup.cs, holds a TabView). Only what the built callers use: the type.
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class DockedPanel : Xwt.Canvas
    {
    }
}
