using System;
using System.Collections.Generic;
using Xwt;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______
{
    /// <summary>
    /// Event data for a pointer event: pointer position, child bounding boxes and Ctrl state, plus
    /// a Handled flag that handlers set once they have dealt with it.
    /// </summary>
    public class ChildRectsEventArgs : EventArgs
    {
        public Point Position;

        /// <summary>
        /// 所有的子元素rect
        /// x0,y0: left top position
        /// x1,y1: with height size
        /// </summary>
        public List<_xxxx_x_x_x___xxxx_xxx_x> ChildRects;

        /// <summary>
        /// Always false after construction.
        /// </summary>
        public bool Handled;

        /// <summary>
        /// Ctrl key has keep down
        /// </summary>
        public bool IsCtrlDown;

        public ChildRectsEventArgs(Point position, List<_xxxx_x_x_x___xxxx_xxx_x> childRects, bool isCtrlDown)
        {
            this.Position = position;

            // The list is stored, not copied, so later changes to it show here.
            this.ChildRects = childRects;

            this.IsCtrlDown = isCtrlDown;

            this.Handled = false;
        }
    }
}
