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

        // A tutorial box with round corners counts a click inside it but not one in a cut-off corner, which a box
        // without radius counts.
        [Fact]
        public void Box_IsHitInsideItsRoundedCornersOnly()
        {
            var rounded = new Box(new CoreFx.System.Drawing.Rectangle(0, 0, 100, 50), 10);
            var square = new Box(new CoreFx.System.Drawing.Rectangle(0, 0, 100, 50), 0);

            Assert.True(rounded.ContainsPoint(new Vector2(50, 25), MouseButtons.None, null));
            Assert.False(rounded.ContainsPoint(new Vector2(1, 1), MouseButtons.None, null));
            Assert.True(square.ContainsPoint(new Vector2(1, 1), MouseButtons.None, null));
            Assert.False(square.ContainsPoint(new Vector2(101, 1), MouseButtons.None, null));
        }

        // A tutorial polygon counts a click near its outline, not one in its middle.
        [Fact]
        public void Poly_IsHitNearItsOutlineOnly()
        {
            var poly = new Poly(new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(100, 100), new Vector2(0, 100) });

            Assert.True(poly.ContainsPoint(new Vector2(50, 2), MouseButtons.None, null));
            Assert.False(poly.ContainsPoint(new Vector2(50, 50), MouseButtons.None, null));
        }
    }
}
