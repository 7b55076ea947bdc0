using WelreLio.Desktop.Actions;
using Xunit;

namespace WelreLio.Tests
{
    // Navigate.ActivateTag (Desktop/Actions ActivateTagAction), run through its own class on the thought editor and
    // the thought panel in front; the editor's tags take the focus on the UI loop 100 ms later.
    [Collection("Xwt application")]
    public class DesktopActivateTagActionTests
    {
        private sealed class EditorDouble : ThoughtEditor
        {
            public int TagFocusCount;
            public override void FocusTags() => TagFocusCount++;
            public override void FocusTypes() { }
        }

        private sealed class PanelDouble : IThoughtPanel
        {
            public int TagActivations;
            public void ActivateTag() => TagActivations++;
            public void ActivateType() { }
        }

        // The editor in front comes first (kept open, its tags focused once after the delay), then the thought panel; with
        // neither and no main window holding the keyboard the action does not run.
        [Fact]
        public void ActivateTag_FocusesTheEditorsTagsLater_ElseThePanels_ElseDoesNotRun()
        {
            Xwt.Application.Initialize();
            var editor = new EditorDouble();
            var panel = new PanelDouble();
            try
            {
                Assert.False(new ActivateTagAction().Run(new ActionContext()));

                UiState.ActiveThoughtEditor = editor;
                UiState.ActiveThoughtPanel = panel;
                Assert.True(new ActivateTagAction().Run(new ActionContext()));
                Assert.True(editor.KeepOpen);
                Assert.Equal(0, editor.TagFocusCount);
                Xwt.Application.TimeoutInvoke(1500, () => { Xwt.Application.Exit(); return false; });
                Xwt.Application.Run();
                Assert.Equal(1, editor.TagFocusCount);
                Assert.Equal(0, panel.TagActivations);

                UiState.ActiveThoughtEditor = null;
                Assert.True(new ActivateTagAction().Run(new ActionContext()));
                Assert.Equal(1, panel.TagActivations);
            }
            finally
            {
                UiState.ActiveThoughtEditor = null;
                UiState.ActiveThoughtPanel = null;
            }
        }
    }
}
