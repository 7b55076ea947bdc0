// Gap: Layout/Arranger.cs animates a widget's width, height or bounds from the ArrangeInfo it is given (declared nowhere
// in the tree; written from the Arranger's use of it), and places a widget in its parent canvas through
// CanvasHelper.SetBounds: the canvas helper of the tree is WelreLio.CanvasLayout (Widgets/CanvasLayout.cs), which the
// canvases of other folders also call CanvasHelper.
global using CanvasHelper = WelreLio.CanvasLayout;

using System;

namespace WelreLio.Layout
{
    /// <summary>One animation of a widget: which value moves, from where to where, over how many milliseconds.</summary>
    public class ArrangeInfo
    {
        public enum ArrangeValueType
        {
            Width,
            Height,
            Rectangle,
        }

        public ArrangeValueType ValueType { get; set; }

        /// <summary>When the animation starts, on the clock of Environment.TickCount (the time it is made).</summary>
        public int StartTime { get; set; } = Environment.TickCount;

        /// <summary>Length of the animation in milliseconds.</summary>
        public double Duration { get; set; }

        public double FromValue { get; set; }

        public double ToValue { get; set; }

        public Xwt.Rectangle FromRect { get; set; }

        public Xwt.Rectangle ToRect { get; set; }

        /// <summary>Called with each value the animation applies.</summary>
        public Action<object> AnimationExecutionHandler { get; set; }

        /// <summary>Called once the animation has applied its end value.</summary>
        public Action AnimationCompletedHandler { get; set; }
    }
}
