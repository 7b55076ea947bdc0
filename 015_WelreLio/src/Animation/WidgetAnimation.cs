// Gap: Animation/WidgetAnimator.cs drives WidgetAnimation items (which property of a widget moves, from what to what,
// since when, for how long, and whom to tell) that are declared nowhere in the tree under these member names (the
// WelreLio.Ui.Components.WidgetAnimation that other folders use has another shape). Written from the animator's use.
using System;
using Xwt;

namespace WelreLio.Animation
{
    public class WidgetAnimation
    {
        public enum AnimatedProperty
        {
            Width,
            Height,
            Bounds,
        }

        public AnimatedProperty Property { get; set; }

        /// <summary>When the animation starts, on the clock of Environment.TickCount (the time it is made).</summary>
        public int StartTime { get; set; } = Environment.TickCount;

        /// <summary>Length of the animation in milliseconds.</summary>
        public int Duration { get; set; }

        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public Rectangle StartBounds { get; set; }

        public Rectangle EndBounds { get; set; }

        /// <summary>Called with each value the animation applies.</summary>
        public Action<object> Update { get; set; }

        /// <summary>Called once the animation has applied its end value.</summary>
        public Action Completed { get; set; }
    }
}
