/*
 * Stores four margins, pushes them to the content view and refreshes layout; construction prepares
 * the view before setting initial margins.
 */
using WelreLio.Ixlerio.IxlerioWrapper;

namespace Ixlerio.Wrappers;

public class MarginWrapperLayout : WrapperLayoutBase
{
    private int _left;
    private int _top;
    private int _right;
    private int _bottom;

    public MarginWrapperLayout(IIxlerioWrapperView view)
        : base(view)
    {
        WrapperSettings.ActiveStyle = WrapperSettings.DefaultStyle;
        view.PrepareView();
        SetMargins(5, 15, 0, 0);
    }

    public override void Resize(int width, int height)
    {
        base.Resize(width, height);
        // After every base resize, the content is stretched again and its offset reset to zero.
        ContentView.IsStretched = true;
        ContentView.SetOffset(0);
    }

    public override void SetMargins(int left, int top, int right, int bottom)
    {
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
        ApplyMargins();
    }

    private void ApplyMargins()
    {
        // With no content view the margins stay stored and only the layout refresh runs.
        ContentView?.SetMargins(_left, _top, _right, _bottom);
        RefreshLayout();
    }
}
