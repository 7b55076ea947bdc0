using System.Collections.Generic;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class DesktopCopyAsCommandsTests
    {
        // Edit.CopyAsMarkdown copies the notes' selection as markdown only while a brain is open, the notes have the focus, the
        // selection holds text, the note may be edited and nobody else holds its lock.
        [Fact]
        public void CopyAsMarkdown_RunsOnAnEditableUnlockedTextSelectionInFocusedNotes()
        {
            var model = new WelreLio.Model.Brain();
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            var editor = new EditorDouble();
            editor.State.Selection.HasText = true;
            editor.State.Permissions.CanEdit = true;
            try
            {
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                Workspace.NotesEditor = editor;

                Assert.False(CommandManager.Get<WelreLio.Desktop.Commands.CopyAsMarkdownCommand>().Run(new CommandContext()));

                FocusTracker.NotesHasFocus = true;
                editor.LockedBy = "someone@example.org";
                Assert.False(CommandManager.Get<WelreLio.Desktop.Commands.CopyAsMarkdownCommand>().Run(new CommandContext()));

                editor.LockedBy = null;
                Assert.True(CommandManager.Get<WelreLio.Desktop.Commands.CopyAsMarkdownCommand>().Run(new CommandContext()));
                Assert.Equal(new List<string> { "markdown" }, editor.Copies);
            }
            finally
            {
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
                Workspace.NotesEditor = null;
                FocusTracker.NotesHasFocus = false;
            }
        }

        class EditorDouble : NotesEditorController
        {
            public List<string> Copies { get; } = new List<string>();
            public override void CopyAsText() => Copies.Add("text");
            public override void CopyAsMarkdown() => Copies.Add("markdown");
            public override void CopyAsHtmlSource() => Copies.Add("html");
        }
    }
}
