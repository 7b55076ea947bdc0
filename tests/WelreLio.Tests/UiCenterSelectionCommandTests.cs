using System.Collections.Generic;
using WelreLio.Desktop.Actions;
using Xunit;

namespace WelreLio.Tests
{
    public class UiCenterSelectionCommandTests
    {
        // Edit.CenterSelectionInVisibleArea (the scrambled copy) runs from the brain menu only while the map is ready and
        // something is selected, and then centres the selection in the height of the visible area.
        [Fact]
        public void CenterSelection_RunsOnlyWithAReadyMapAndASelection()
        {
            var action = new WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.CenterSelectionInVisibleAreaCommand();
            var item = new WelreLio.ViewModels.Menu.BrainMenuHierarchyItem();
            var control = new BrainControlDouble();
            var previous = ActionBase.ActiveBrainControl;
            try
            {
                ActionBase.ActiveBrainControl = null;
                Assert.False(action.Run(item));

                ActionBase.ActiveBrainControl = control;
                Assert.False(action.Run(item));          // ready, nothing selected
                Assert.Empty(control.Centered);

                control.HasItems = true;
                Assert.True(action.Run(item));
                Assert.Equal(new[] { 300.0 }, control.Centered);
            }
            finally
            {
                ActionBase.ActiveBrainControl = previous;
            }
        }

        private sealed class BrainControlDouble : IBrainControl, IBrainCanvas, IBrainLayout, IBrainSelection, IBrainViewport
        {
            public bool HasItems { get; set; }
            public List<double> Centered { get; } = new List<double>();
            public bool IsReady => true;
            public IBrainCanvas Canvas => this;
            public IBrainLayout Layout => this;
            public IBrainViewport Viewport => this;
            public IBrainSelection Selection => this;
            public void CenterSelection(double visibleHeight) => Centered.Add(visibleHeight);
            public Xwt.Rectangle GetVisibleArea() => new Xwt.Rectangle(0, 0, 400, 300);
        }
    }
}
