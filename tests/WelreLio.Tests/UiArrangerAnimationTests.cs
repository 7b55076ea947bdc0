using System.Threading;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")]
    public class UiArrangerAnimationTests
    {
        // An animation of a widget's bounds ends with the widget at the target bounds in its canvas, reports that end
        // value, and then says it has completed.
        [Fact]
        public void Arranger_AnimatesAWidgetIntoItsTargetBoundsAndReportsCompletion()
        {
            Xwt.Application.Initialize();
            var canvas = new Xwt.Canvas();
            var child = new Xwt.Label("x");
            canvas.AddChild(child, new Xwt.Rectangle(0, 0, 10, 10));
            var target = new Xwt.Rectangle(40, 20, 100, 50);
            object last = null;
            var done = new ManualResetEventSlim();

            new WelreLio.Layout.Arranger().AddAnimation(child, new WelreLio.Layout.ArrangeInfo
            {
                ValueType = WelreLio.Layout.ArrangeInfo.ArrangeValueType.Rectangle,
                FromRect = new Xwt.Rectangle(0, 0, 10, 10),
                ToRect = target,
                Duration = 60,
                AnimationExecutionHandler = value => last = value,
                AnimationCompletedHandler = done.Set,
            });
            Xwt.Application.MainLoop();

            Assert.True(done.Wait(5000));
            Assert.Equal(target, canvas.GetChildBounds(child));
            Assert.Equal(target, last);
        }

        // A width animation ends with the widget asking for the end width, then says it has completed.
        [Fact]
        public void Arranger_AnimatesAWidgetToItsEndWidth()
        {
            Xwt.Application.Initialize();
            var widget = new Xwt.Label("x") { WidthRequest = 10 };
            var done = new ManualResetEventSlim();

            new WelreLio.Layout.Arranger().AddAnimation(widget, new WelreLio.Layout.ArrangeInfo
            {
                ValueType = WelreLio.Layout.ArrangeInfo.ArrangeValueType.Width,
                FromValue = 10,
                ToValue = 250,
                Duration = 60,
                AnimationCompletedHandler = done.Set,
            });
            Xwt.Application.MainLoop();

            Assert.True(done.Wait(5000));
            Assert.Equal(250, widget.WidthRequest);
        }

        // A completion handler may queue an animation of another widget: the running loop goes on and runs it too.
        [Fact]
        public void Arranger_RunsAnAnimationQueuedByAnotherOnesCompletion()
        {
            Xwt.Application.Initialize();
            var first = new Xwt.Label("a") { WidthRequest = 10 };
            var second = new Xwt.Label("b") { WidthRequest = 10 };
            var arranger = new WelreLio.Layout.Arranger();
            var done = new ManualResetEventSlim();

            arranger.AddAnimation(first, new WelreLio.Layout.ArrangeInfo
            {
                ValueType = WelreLio.Layout.ArrangeInfo.ArrangeValueType.Width,
                FromValue = 10,
                ToValue = 50,
                Duration = 30,
                AnimationCompletedHandler = () => arranger.AddAnimation(second, new WelreLio.Layout.ArrangeInfo
                {
                    ValueType = WelreLio.Layout.ArrangeInfo.ArrangeValueType.Width,
                    FromValue = 10,
                    ToValue = 80,
                    Duration = 30,
                    AnimationCompletedHandler = done.Set,
                }),
            });
            Xwt.Application.MainLoop();

            Assert.True(done.Wait(5000));
            Assert.Equal(80, second.WidthRequest);
        }
    }
}
