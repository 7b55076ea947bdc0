using System;
using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // The jobs whose dialogs and commands called their own decoder with a key too short (preferences, the theme files;
    // reports: UiErrorReportDialogTests), run through the program's own dialogs on the Xwt stand-in and the theme
    // commands through the command manager by name.
    [Collection("Xwt application")] // the dialogs register with the app's window manager; Workspace is one shared store
    public class DesktopOptionsDialogAndThemeFileCommandsTests
    {
        // Preferences: OK keeps the check boxes' states in the options; with the second option on, the option that
        // depends on it is unchecked.
        [Fact]
        public void OptionsDialog_OkKeepsTheCheckedOptions()
        {
            bool second = WelreLio.Dialogs.OptionsDialog.SecondOption, dependent = WelreLio.Dialogs.OptionsDialog.DependentOption;
            try
            {
                WelreLio.Dialogs.OptionsDialog.SecondOption = true;
                WelreLio.Dialogs.OptionsDialog.DependentOption = true;
                var dialog = new WelreLio.Dialogs.OptionsDialog(null);
                dialog.ShowModeless(null);

                dialog.OkButton.Click();
                Assert.True(WelreLio.Dialogs.OptionsDialog.SecondOption);
                Assert.False(WelreLio.Dialogs.OptionsDialog.DependentOption);
                Assert.False(dialog.Visible);
            }
            finally
            {
                WelreLio.Dialogs.OptionsDialog.SecondOption = second;
                WelreLio.Dialogs.OptionsDialog.DependentOption = dependent;
            }
        }

        // Themes: NotesTheme.Export, TableTheme.Export and TableTheme.Import, run by name from a menu, ask for a theme
        // file; the stand-in's file dialog is cancelled, so no theme is exported or imported.
        [Fact]
        public void ThemeFileCommands_AskForAFileAndDoNothingWhenCancelled()
        {
            var notes = new NotesDouble();
            var tables = new TableStylesDouble();
            var menu = new CommandContext(WelreLio.CommandSource.Menu);
            try
            {
                WelreLio.Desktop.Workspace.ActiveNotes = notes;
                WelreLio.Desktop.Workspace.Tables = tables;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTheme.Export", menu));
                Assert.True(WelreLio.Desktop.CommandManager.Execute("TableTheme.Export", menu));
                Assert.True(WelreLio.Desktop.CommandManager.Execute("TableTheme.Import", menu));
                Assert.Empty(notes.Calls);
                Assert.Empty(tables.Calls);
            }
            finally
            {
                WelreLio.Desktop.Workspace.ActiveNotes = null;
                WelreLio.Desktop.Workspace.Tables = null;
            }
        }

        private sealed class NotesDouble : WelreLio.Desktop.NotesController
        {
            public readonly List<string> Calls = new List<string>();
            public override void CopyTheme() => Calls.Add("Copy");
            public override object GetCopiedTheme() => null;
            public override void PasteTheme() => Calls.Add("Paste");
            public override void PasteThemeColors() => Calls.Add("PasteColors");
            public override void ImportTheme(string theme) => Calls.Add("Import");
            public override string ExportTheme() { Calls.Add("Export"); return ""; }
        }

        private sealed class TableStylesDouble : WelreLio.Desktop.TableStylesController
        {
            public readonly List<string> Calls = new List<string>();
            public override void ClearAttributes() => Calls.Add("Clear");
            public override string Export() { Calls.Add("Export"); return ""; }
            public override void ImportStyles(string styles) => Calls.Add("Import");
            public override void CopyTheme() => Calls.Add("Copy");
            public override object GetCopiedTheme() => null;
            public override void PasteTheme() => Calls.Add("Paste");
        }
    }
}
