using System;
using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/, Commands/, Actions/: the notes theme commands
    // run through their own classes.
    [Collection("Chosen brain and desktop")] // the brain list's chosen brain, the desktop and the PDF viewer are one shared store
    public class UiNotesThemeCommandsTests
    {
        // NotesTheme.Copy runs on the notes in front when started from somewhere (a menu), not from no source;
        // NotesTheme.Paste runs only once a theme was copied, and pastes it.
        [Fact]
        public void NotesThemeCommands_CopyFromAMenuThenPaste()
        {
            var notes = new NotesDouble();
            var copy = new WelreLio.Desktop.Options.CopyNotesCommand();
            var paste = new WelreLio.Desktop.Options.PasteNotesCommand();
            var menu = new CommandContext(WelreLio.CommandSource.Menu);
            try
            {
                WelreLio.Desktop.Workspace.ActiveNotes = notes;
                Assert.False(copy.Run(new CommandContext()));
                Assert.False(paste.Run(menu));
                Assert.True(copy.Run(menu));
                Assert.True(paste.Run(menu));
                Assert.Equal(new[] { "Copy", "Paste" }, notes.Calls);
            }
            finally
            {
                WelreLio.Desktop.Workspace.ActiveNotes = null;
            }
        }

        private sealed class NotesDouble : WelreLio.Desktop.NotesController
        {
            public readonly List<string> Calls = new List<string>();
            private object copied;
            public override void CopyTheme() { Calls.Add("Copy"); copied = new object(); }
            public override object GetCopiedTheme() => copied;
            public override void PasteTheme() => Calls.Add("Paste");
            public override void PasteThemeColors() => Calls.Add("PasteColors");
            public override void ImportTheme(string theme) => Calls.Add("Import");
            public override string ExportTheme() => "";
        }
    }
}
