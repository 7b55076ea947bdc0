/*
 * Declares, inside the partial DrawingView, a nested Operation holding a kind, an index and a
 * count, plus private enums for input, operation, scroll and render states.
 */
namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class DrawingView
    {
        private partial class Operation
        {
            /// <summary>
            /// Stores the three arguments into fields exactly as given, with no range checks, so a
            /// negative index or count is kept unchanged.
            /// </summary>
            public Operation(OperationKind kind, int index, int count)
            {
                _x_x_x___x____xx_xx__ = kind;
                _xx____xxx_xx_xxxx_x_x = index;
                __xxx_x_x_x_x_x_xx___x_ = count;
            }
        }

        private enum InputState
        {
            Idle,
            Pressed,
            Dragging,
            Released,
            Cancelled
        }

        private enum OperationKind
        {
            None,
            Insert,
            Delete,
            Replace,
            Move,
            Indent
        }

        private enum ScrollDirection
        {
            None,
            Up,
            Down,
            Both
        }

        private enum RenderPass
        {
            None,
            Layout,
            Measure,
            Draw,
            Overlay
        }
    }
}
