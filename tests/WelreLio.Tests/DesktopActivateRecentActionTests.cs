using System.Collections.Generic;
using WelreLio.Desktop.Actions;
using Xunit;

namespace WelreLio.Tests
{
    // Navigate.ActivateRecent (Desktop/Actions ActivateRecentAction), run through its own class: the recent list takes
    // the focus unless the main window's search popup is visible.
    public class DesktopActivateRecentActionTests
    {
        private sealed class PopupDouble : ISearchPopup
        {
            public bool IsVisible { get; set; }
        }

        [Fact]
        public void ActivateRecent_FocusesTheRecentList_UnlessTheSearchPopupIsVisible()
        {
            var targets = new List<FocusTargets>();
            var popup = new PopupDouble { IsVisible = true };
            try
            {
                WelreLio.Desktop.Actions.Shell.FocusHandler = targets.Add;
                MainWindowSearchPopup.Current = popup;
                new ActivateRecentAction().Run(new ActionContext());
                Assert.Empty(targets);

                popup.IsVisible = false;
                new ActivateRecentAction().Run(new ActionContext());
                Assert.Equal(new[] { FocusTargets.Recent }, targets);
            }
            finally
            {
                WelreLio.Desktop.Actions.Shell.FocusHandler = null;
                MainWindowSearchPopup.Current = null;
            }
        }
    }
}
