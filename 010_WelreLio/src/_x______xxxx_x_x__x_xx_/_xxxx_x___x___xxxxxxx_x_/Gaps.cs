// Gaps of VisualStateManager.3.cs (declared nowhere in the tree): the thought and link items whose visual states the
// manager's state data keeps by item (the 015 canvas names both under this namespace), each with the enum of its
// states. No built file names a member of them; they are partial for the members their other callers name.
namespace WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_
{
    public partial class CanvasThoughtItem
    {
        public enum ThoughtVisualState
        {
        }
    }

    public partial class CanvasLinkItem
    {
        public enum LinkVisualState
        {
        }
    }
}
