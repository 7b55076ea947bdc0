using System.Numerics;
using CoreFx.System.Windows.Forms;
using WelreLio.UI.Tutorial;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreTutorialHitAreaTests
    {
        // A tutorial line counts a click within its distance of the segment (also a vertical one), and not one
        // farther off or past an end.
        [Fact]
        public void Line_IsHitNearTheSegmentOnly()
        {
            var line = new Line(new Vector2(0, 0), new Vector2(100, 0), 5);
            var vertical = new Line(new Vector2(10, 0), new Vector2(10, 50), 2);

            Assert.True(line.ContainsPoint(new Vector2(50, 3), MouseButtons.None, null));
            Assert.False(line.ContainsPoint(new Vector2(50, 8), MouseButtons.None, null));
            Assert.False(line.ContainsPoint(new Vector2(104, 0), MouseButtons.None, null));
            Assert.True(vertical.ContainsPoint(new Vector2(11, 25), MouseButtons.None, null));
        }

        // A tutorial cross counts a click strictly inside its size around its centre.
        [Fact]
        public void Cross_IsHitStrictlyInsideItsSize()
        {
            var cross = new Cross(new Vector2(10, 10), 5);

            Assert.True(cross.ContainsPoint(new Vector2(13, 13), MouseButtons.None, null));
            Assert.False(cross.ContainsPoint(new Vector2(15, 10), MouseButtons.None, null));
        }
    }
}
