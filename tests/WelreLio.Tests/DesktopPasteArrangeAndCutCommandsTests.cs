using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/Commands: desktop commands run by name through the command manager.
    [Collection("Chosen brain and desktop")] // the commands' brain, session and desktop are one shared store
    public class DesktopPasteArrangeAndCutCommandsTests
    {
        private sealed class Document : IPasteDocument
        {
            public bool HasAlternateContent { get; set; }
        }

        private sealed class Editor : TextEditorView
        {
            public bool Focused;
            public int Pasted;

            public override bool HasFocus => Focused;

            public override void PasteAlternate() => Pasted++;
        }

        private sealed class MapClipboard : IThoughtClipboard
        {
            public int Pasted;

            public void PasteAlternate() => Pasted++;
        }

        private sealed class Session : IBrainSessionState
        {
            public bool IsReadOnly { get; set; }
        }

        // Edit.PasteAlternate (Desktop/Commands/PasteAlternateCommand.2.cs) runs only while the document in front has
        // alternate content and the brain may be changed; it pastes into the focused text editor, else into the map.
        [Fact]
        public void PasteAlternate_GoesToTheFocusedEditorElseToTheMap()
        {
            var model = new WelreLio.Model.Brain { IsReadOnly = false };
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var brainSession = new WelreLio.Model.BrainSession();
            brainSession.Open(model, null, false);
            var document = new Document();
            var editor = new Editor { Focused = true };
            var map = new MapClipboard();
            try
            {
                AppCommand.ActiveSession = brainSession;
                AppCommand.Session = new Session();
                AppCommand.ActiveDocument = document;
                AppCommand.FocusedTextEditor = editor;
                DesktopApp.ThoughtClipboard = map;

                Assert.False(CommandManager.Execute("Edit.PasteAlternate", new CommandContext()));

                document.HasAlternateContent = true;
                Assert.True(CommandManager.Execute("Edit.PasteAlternate", new CommandContext()));
                Assert.Equal((1, 0), (editor.Pasted, map.Pasted));

                editor.Focused = false;
                Assert.True(CommandManager.Execute("Edit.PasteAlternate", new CommandContext()));
                Assert.Equal((1, 1), (editor.Pasted, map.Pasted));

                model.IsReadOnly = true;
                Assert.False(CommandManager.Execute("Edit.PasteAlternate", new CommandContext()));
                Assert.Equal((1, 1), (editor.Pasted, map.Pasted));
            }
            finally
            {
                AppCommand.ActiveSession = null;
                AppCommand.Session = null;
                AppCommand.ActiveDocument = null;
                AppCommand.FocusedTextEditor = null;
                DesktopApp.ThoughtClipboard = null;
            }
        }
            // View.Arrange.* (Desktop/Commands/control_8.cs on ArrangeCommand.cs) runs on an editable open brain: it keeps the
        // chosen child order in the brain's settings, asks the brain's view to lay the thoughts out again, and shows as
        // checked the command of the order in force.
        [Fact]
        public void ArrangeCommands_KeepTheChildOrderAndRearrangeTheView()
        {
            var brain = new WelreLio.Model.LocalBrain { IsReadOnly = false };
            brain.Info.Access = WelreLio.Model.BrainAccess.Owner;
            int rearranged = 0;
            brain.View.Rearranging += () => rearranged++;
            try
            {
                AppCommand.ActiveSession = null;
                WelreLio.Model.BrainContext.CurrentBrain = null;
                Assert.False(CommandManager.Execute("View.Arrange.NameReverse", new CommandContext()));

                WelreLio.Model.BrainContext.CurrentBrain = brain;
                var byName = CommandManager.Get("View.Arrange.NameReverse");
                Assert.False(byName.IsChecked(new CommandContext()));
                Assert.True(CommandManager.Execute("View.Arrange.NameReverse", new CommandContext()));
                Assert.Equal(WelreLio.Common.BrainSettings.ArrangeOrder.NameReverse, brain.Settings.ArrangeOrder);
                Assert.Equal(1, rearranged);
                Assert.True(byName.IsChecked(new CommandContext()));
                Assert.False(CommandManager.Get("View.Arrange.DateCreated").IsChecked(new CommandContext()));

                brain.IsReadOnly = true;
                Assert.False(CommandManager.Execute("View.Arrange.DateCreated", new CommandContext()));
                Assert.Equal(WelreLio.Common.BrainSettings.ArrangeOrder.NameReverse, brain.Settings.ArrangeOrder);
            }
            finally
            {
                WelreLio.Model.BrainContext.CurrentBrain = null;
            }
        }

        private sealed class MapBrain : IWorkspaceBrain
        {
            public NotesPermissions Permissions { get; } = new NotesPermissions();
        }

        private sealed class Plex : IWorkspacePlexView
        {
            public bool HasSelection { get; set; }

            public IWorkspaceBrain Brain { get; set; }
        }

        private sealed class NotesEditor : NotesEditorController
        {
            public int Cuts;

            public override bool TryCut()
            {
                Cuts++;
                return true;
            }

            public override void CopyAsText() { }

            public override void CopyAsMarkdown() { }

            public override void CopyAsHtmlSource() { }
        }

        private sealed class EditActions : IEditActions
        {
            public int Cuts;

            public void Cut() => Cuts++;
        }

        // Edit.Cut (Desktop/Commands/CutCommand.cs): outside a text it cuts the map's selection when the map's brain may be
        // changed; while the notes are being edited it follows the notes' rights, and the active notes pane cuts for itself.
        [Fact]
        public void Cut_FollowsTheMapOrTheNotesInFront()
        {
            var brain = new WelreLio.Model.Brain { IsReadOnly = false };
            brain.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var mapBrain = new MapBrain();
            var plex = new Plex { HasSelection = true, Brain = mapBrain };
            var notes = new NotesEditor();
            var edit = new EditActions();
            try
            {
                WelreLio.Model.BrainContext.CurrentBrain = brain;
                Workspace.PlexView = plex;
                Workspace.NotesEditor = notes;
                DesktopApp.EditActions = edit;

                Assert.False(CommandManager.Execute("Edit.Cut", new CommandContext()));
                mapBrain.Permissions.CanEdit = true;
                Assert.True(CommandManager.Execute("Edit.Cut", new CommandContext()));
                Assert.Equal((1, 0), (edit.Cuts, notes.Cuts));

                WelreLio.Desktop.Plugins.AttachmentCommand.IsEditing = true;
                FocusTracker.NotesHasFocus = true;
                notes.State.Permissions.CanEdit = true;
                notes.State.IsReadOnly = true;
                Assert.False(CommandManager.Execute("Edit.Cut", new CommandContext()));

                notes.State.IsReadOnly = false;
                Workspace.NotesActive = true;
                Assert.True(CommandManager.Execute("Edit.Cut", new CommandContext()));
                Assert.Equal((1, 1), (edit.Cuts, notes.Cuts));
            }
            finally
            {
                WelreLio.Model.BrainContext.CurrentBrain = null;
                WelreLio.Desktop.Plugins.AttachmentCommand.IsEditing = false;
                FocusTracker.NotesHasFocus = false;
                Workspace.PlexView = null;
                Workspace.NotesEditor = null;
                Workspace.NotesActive = false;
                DesktopApp.EditActions = null;
            }
        }
    }
}
