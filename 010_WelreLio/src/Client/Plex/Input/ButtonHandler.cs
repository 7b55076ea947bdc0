/*
 * Holds the pressed state of six buttons and the last pointer position, and creates ButtonGesture
 * objects bound to this handler.
 */
using WelreLio.Client.Plex.Items;

namespace WelreLio.Client.Plex.Input;

public class ButtonHandler : InputHandler
{
    public bool[] PressedButtons;
    public CoreFx.System.Drawing.PointF LastPosition;

    public ButtonHandler(PlexView view) : base(view)
    {
        this.PressedButtons = new bool[6];
    }

    public bool IsPressed(int button)
    {
        // Out-of-range indices, including negatives, report not pressed instead of throwing.
        return button >= 0 && button < this.PressedButtons.Length && this.PressedButtons[button];
    }

    public ButtonGesture CreateGesture(LinkItem item, int button, CoreFx.System.Drawing.RectangleF bounds, CoreFx.System.Drawing.RectangleF hitArea, bool toggle)
    {
        return new(this, item, button, bounds, hitArea, toggle);
    }
}
