using System;
using CoreFx.System.Drawing;
using Xunit;
using InputGesture = WelreLio.__x__xxxxx_x_xx__x______.InputGesture;

namespace WelreLio.Tests
{
    public class CoreInputGestureTests
    {
        // A gesture's offset is how far it moved from where it started, and a clone keeps where and when it started
        // and ended, and what it ended on.
        [Fact]
        public void Gesture_OffsetIsItsMove_AndACloneKeepsBothEnds()
        {
            var start = new DateTime(2024, 1, 1, 12, 0, 0);
            var gesture = new InputGesture
            {
                StartPosition = new PointF(10, 20),
                EndPosition = new PointF(25, 5),
                StartTime = start,
                EndTime = start.AddMilliseconds(250),
                EndTarget = "target",
            };

            Assert.Equal(new PointF(15, -15), gesture.Offset);
            Assert.Equal(250, gesture.DurationMilliseconds);

            InputGesture clone = InputGesture.Clone(gesture);
            Assert.Equal(gesture.StartPosition, clone.StartPosition);
            Assert.Equal(gesture.EndPosition, clone.CurrentPosition);
            Assert.Equal(gesture.EndTime, clone.EndTime);
            Assert.Equal("target", clone.EndTarget);
        }
    }
}
