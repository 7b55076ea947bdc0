using System.Collections.Generic;
using AppKit;
using WelreLio.Design;
using Xunit;

namespace WelreLio.Tests
{
    public class FrontMacPointerViewTests
    {
        // The macOS pointer view (004 PointerEventView): a press and a release reach the callback with their kind, the
        // screen pointer's location and the button: button 0 is the left one, any other (the middle one too) the right.
        [Fact]
        public void PressAndReleaseReportKindScreenPointAndButton()
        {
            var events = new List<(EmbeddedMouseEventType, double, double, Xwt.PointerButton)>();
            var view = new LorroTo.PointerEventView((kind, x, y, button) => { events.Add((kind, x, y, button)); return true; });
            var saved = Xwt.Desktop.MouseLocation;
            Xwt.Desktop.MouseLocation = new Xwt.Point(12, 34);
            try
            {
                view.MouseDown(new NSEvent { ButtonNumber = 2 });
                view.MouseUp(new NSEvent { ButtonNumber = 0 });
            }
            finally
            {
                Xwt.Desktop.MouseLocation = saved;
            }
            Assert.Equal(new[]
            {
                (EmbeddedMouseEventType.ButtonPressed, 12.0, 34.0, Xwt.PointerButton.Right),
                (EmbeddedMouseEventType.ButtonReleased, 12.0, 34.0, Xwt.PointerButton.Left),
            }, events);
        }
    }
}
