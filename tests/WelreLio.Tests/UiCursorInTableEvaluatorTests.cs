using Xunit;

namespace WelreLio.Tests
{
    public class UiCursorInTableEvaluatorTests
    {
        // "CursorInTable" holds when the caret stands in a table of the note or right beside one, and not
        // when no note editor is open.
        [Fact]
        public void CursorInTableEvaluator_AcceptsCaretInOrBesideATable()
        {
            var editor = new WelreLioContext.NotesEditorContext
            {
                KTable = new WelreLioContext.TextViewContext(),
                TableMap = new WelreLioContext.TableMap((20, 10)),
            };
            var context = new WelreLioContext
            {
                Brain = new WelreLioContext.BrainContext { NotesPanel = new WelreLioContext.NotesPanelContext { Editor = editor } },
            };
            var evaluator = new WelreLio.MenuEnablements.CursorInTableMenuEnablementEvaluator();

            editor.KTable.Selection.Start = 19;
            Assert.True(evaluator.Accepts(context));
            editor.KTable.Selection.Start = 30;
            Assert.True(evaluator.Accepts(context));
            editor.KTable.Selection.Start = 5;
            Assert.False(evaluator.Accepts(context));
            editor.KTable = null;
            Assert.False(evaluator.Accepts(context));
        }
    }
}
